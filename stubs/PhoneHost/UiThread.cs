// Stand-in for the phone's UI thread: a single-threaded synchronization context and MAUI dispatcher,
// so awaits resume in order on the one thread that runs the app.
using System.Collections.Concurrent;
using System.Diagnostics.Metrics;
using Microsoft.Maui.Dispatching;

namespace PhoneHost;

class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread = Thread.CurrentThread;
    int runningAsyncVoids;
    int activeRequests;
    readonly MeterListener requests = new();

    public UiThread()
    {
        // Counts the app's HTTP requests in flight, so a command is finished only after their answers.
        requests.InstrumentPublished = (instrument, listener) =>
        {
            if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                listener.EnableMeasurementEvents(instrument);
        };
        requests.SetMeasurementEventCallback<long>((i, value, tags, state) => Interlocked.Add(ref activeRequests, (int)value));
        requests.Start();
    }

    public bool OnUiThread => Thread.CurrentThread == thread;

    public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object state)
    {
        if (OnUiThread)
        {
            d(state);
            return;
        }
        using var done = new ManualResetEventSlim();
        queue.Add(() => { try { d(state); } finally { done.Set(); } });
        done.Wait();
    }

    public override SynchronizationContext CreateCopy() => this;

    // async void methods (event handlers) report here while they run.
    public override void OperationStarted() => Interlocked.Increment(ref runningAsyncVoids);

    public override void OperationCompleted() => Interlocked.Decrement(ref runningAsyncVoids);

    /// <summary>
    /// Runs queued work until the app is quiet: nothing queued, no async handler or HTTP request
    /// running (a handler that waits for an answer to an alert counts as quiet), for a short while.
    /// False when the app is still busy after the limit.
    /// </summary>
    public bool RunUntilIdle(Func<bool> waitingForUser, TimeSpan limit)
    {
        var end = DateTime.UtcNow + limit;
        var quietSince = DateTime.MaxValue;
        while (DateTime.UtcNow < end)
        {
            if (queue.TryTake(out var work, 5))
            {
                Run(work);
                quietSince = DateTime.MaxValue;
                continue;
            }
            bool busy = Volatile.Read(ref activeRequests) > 0 || (Volatile.Read(ref runningAsyncVoids) > 0 && !waitingForUser());
            if (busy)
            {
                quietSince = DateTime.MaxValue;
                continue;
            }
            if (quietSince == DateTime.MaxValue)
                quietSince = DateTime.UtcNow;
            else if (DateTime.UtcNow - quietSince > TimeSpan.FromMilliseconds(40))
                return true;
        }
        return false;
    }

    static void Run(Action work)
    {
        try
        {
            work();
        }
        catch (Exception e)
        {
            // An exception that reaches the UI thread's loop would end the app on a phone.
            Phone.Notice("unhandled exception in the app: " + e);
        }
    }

    // IDispatcherProvider
    public IDispatcher GetForCurrentThread() => this;

    // IDispatcher
    public bool IsDispatchRequired => !OnUiThread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => queue.Add(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new Timer(this);

    class Timer : IDispatcherTimer
    {
        readonly UiThread ui;
        System.Threading.Timer timer;

        public Timer(UiThread ui) => this.ui = ui;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new System.Threading.Timer(_ => ui.Dispatch(() =>
            {
                if (!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
