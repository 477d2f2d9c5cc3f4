// Stand-in for the phone: sets up the platform services, starts the app as a phone does, answers its
// alerts and action sheets, shows the current screen as text and takes the user's taps as commands.
// Tests use the same class to drive the app's pages.
using System.Globalization;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace PhoneHost;

public static partial class Phone
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    static UiThread ui;
    static IMauiContext context;
    static TextWriter output = Console.Out;
    static readonly List<Question> questions = new();
    static List<object> targets = new();
    static List<Element> menu = new();

    /// <summary>Everything the phone did outside the app's screen (browser, dialer, vibration, ...).</summary>
    public static List<string> Notices { get; } = new();

    /// <summary>The app's window, once started.</summary>
    public static Window Window { get; private set; }

    /// <summary>How long a command may keep the app busy before the screen is shown anyway.</summary>
    public static TimeSpan CommandTimeout { get; set; } = TimeSpan.FromSeconds(20);

    /// <summary>
    /// Makes the calling thread the phone's UI thread and installs the platform services.
    /// </summary>
    /// <param name="preferencesFile">JSON file holding the app's preferences (created when missing).</param>
    /// <param name="seedFile">The server's seed data; its "places" answer geocoding.</param>
    /// <param name="notices">Where notices are also written as they happen (null: only kept in <see cref="Notices"/>).</param>
    public static void Setup(string preferencesFile, string seedFile, TextWriter notices)
    {
        output = notices;
        Notices.Clear();
        questions.Clear();
        targets = new();
        menu = new();
        Window = null;

        // The phone's language: German, the app's main language.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-DE");

        ui = new UiThread();
        SynchronizationContext.SetSynchronizationContext(ui);
        DispatcherProvider.SetCurrent(ui);
        Call(typeof(MainThread), "SetCustomImplementation", new Func<bool>(() => ui.OnUiThread), new Action<Action>(a => ui.Dispatch(a)));

        var preferences = new FilePreferences(preferencesFile);
        Call(typeof(Preferences), "SetDefault", preferences);
        Call(typeof(SecureStorage), "SetDefault", new HostSecureStorage(preferences));
        Call(typeof(Browser), "SetDefault", new HostBrowser());
        Call(typeof(Launcher), "SetDefault", new HostLauncher());
        Call(typeof(PhoneDialer), "SetDefault", new HostPhoneDialer());
        Call(typeof(Sms), "SetDefault", new HostSms());
        Call(typeof(Email), "SetDefault", new HostEmail());
        Call(typeof(Vibration), "SetDefault", new HostVibration());
        Call(typeof(Geocoding), "SetCurrent", new HostGeocoding(seedFile));
        Call(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new HostFontNamedSizes());
    }

    static object Call(Type type, string method, params object[] args) =>
        type.GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);

    /// <summary>
    /// Starts the app as a phone does: builds the MauiApp, asks its IApplication for a window and lets
    /// the window be created and activated. Returns once the app is quiet.
    /// </summary>
    public static Window Start(Func<MauiApp> createMauiApp)
    {
        var mauiApp = createMauiApp();
        context = new MauiContext(new HostServices(mauiApp.Services, ShowAlert, ShowActionSheet));
        var app = (Application)mauiApp.Services.GetRequiredService<IApplication>();
        // A content page needs a handler to show alerts; navigation and shell pages get none, else
        // their navigation would wait for a platform that never answers.
        app.PageAppearing += (s, page) => GiveHandler(page);

        // What IApplication.CreateWindow does, in the phone's order: headless, a page's Loaded runs as soon as
        // the app's CreateWindow attaches it to the window, and may already set Application.MainPage; on a phone
        // Loaded comes after the window is shown, so that page then replaces the window's page.
        Window = (Window)typeof(Application).GetMethod("CreateWindow", Any, new[] { typeof(IActivationState) })
            .Invoke(app, new object[] { new ActivationState(context) });
        typeof(Application).GetMethod("AddWindow", Any).Invoke(app, new object[] { Window });
        if (typeof(Application).GetField("_singleWindowMainPage", Any).GetValue(app) is Page mainPage && mainPage != Window.Page)
            Window.Page = mainPage;
        Window.Handler = new HeadlessHandler(context);
        SubscribeAlerts();
        Window.PropertyChanged += (s, e) =>
        {
            // The window drops its alert subscription after this event; subscribe again after it.
            if (e.PropertyName == nameof(Window.Page))
                ui.Dispatch(SubscribeAlerts);
        };
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
        Settle();
        return Window;
    }

    static void GiveHandler(Page page)
    {
        if (page is ContentPage && page.Handler == null)
            page.Handler = new HeadlessHandler(context);
    }

    static void SubscribeAlerts()
    {
        var alertManager = typeof(Window).GetProperty("AlertManager", Any).GetValue(Window);
        alertManager.GetType().GetMethod("Subscribe", Any).Invoke(alertManager, null);
    }

    /// <summary>Runs the app's queued work until it is quiet or waits for an answer.</summary>
    public static void Settle()
    {
        do
        {
            if (!ui.RunUntilIdle(() => questions.Count > 0, CommandTimeout))
                Notice($"the app is still busy after {CommandTimeout.TotalSeconds:0} s");
        }
        while (ShowShellContent());
    }

    /// <summary>
    /// A shell's platform handler makes the page of the shown content; here the host does, then
    /// lets the app run again. False when there was nothing to make.
    /// </summary>
    static bool ShowShellContent()
    {
        if ((Window?.Page as Shell)?.CurrentItem?.CurrentItem?.CurrentItem is not IShellContentController content || content.Page != null)
            return false;
        content.GetOrCreateContent();
        return true;
    }

    /// <summary>Reports something the phone did outside the app's screen.</summary>
    public static void Notice(string text)
    {
        lock (Notices)
            Notices.Add(text);
        output?.WriteLine("(phone) " + text);
    }

    /// <summary>The page the user sees: the top modal page, else the window's page down through
    /// shell and navigation pages.</summary>
    public static Page CurrentPage
    {
        get
        {
            if (Window == null)
                return null;
            var page = Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page;
            while (true)
            {
                var inner = page switch
                {
                    Shell shell => shell.CurrentPage,
                    NavigationPage nav => nav.CurrentPage,
                    TabbedPage tabs => tabs.CurrentPage,
                    FlyoutPage flyout => flyout.Detail,
                    _ => null,
                };
                if (inner == null || inner == page)
                    return page;
                page = inner;
            }
        }
    }

    /// <summary>An alert or action sheet waiting for the user's answer.</summary>
    class Question
    {
        public string Kind;
        public string Title;
        public string Message;
        public List<string> Buttons;
        public Action<string> Answer;
    }

    static Task<bool> ShowAlert(Page page, AlertArguments args)
    {
        var done = new TaskCompletionSource<bool>();
        questions.Add(new Question
        {
            Kind = "alert",
            Title = args.Title,
            Message = args.Message,
            Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
            Answer = a => done.SetResult(a == args.Accept),
        });
        return done.Task;
    }

    static Task<string> ShowActionSheet(Page page, ActionSheetArguments args)
    {
        var done = new TaskCompletionSource<string>();
        questions.Add(new Question
        {
            Kind = "choose",
            Title = args.Title,
            Buttons = (args.Buttons ?? Enumerable.Empty<string>()).Append(args.Destruction).Append(args.Cancel).Where(b => b != null).ToList(),
            Answer = a => done.SetResult(a),
        });
        return done.Task;
    }

    /// <summary>
    /// Runs one user command (see the README / Program for the list) and returns the screen after
    /// it, or a line starting with "!" when the command could not be done.
    /// </summary>
    public static string Execute(string command)
    {
        var parts = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return "";
        string verb = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            // An alert is modal: until it is answered only the back button (= its cancel button) reaches the app.
            if (questions.Count > 0 && verb is "tap" or "type" or "toggle" or "swipe" or "refresh" or "tab" or "menu")
                throw new PhoneException("answer first: " + string.Join(" | ", questions[0].Buttons));
            switch (verb)
            {
                case "show":
                    break;
                case "tap":
                    Tap(Target(rest));
                    break;
                case "type":
                {
                    var arg = rest.Split(' ', 2);
                    if (Target(arg[0]) is not InputView input)
                        throw new PhoneException($"{arg[0]} is no text field");
                    input.Text = arg.Length > 1 ? arg[1] : "";
                    break;
                }
                case "toggle":
                    Toggle(Target(rest));
                    break;
                case "swipe":
                {
                    var arg = rest.Split(' ', 2);
                    if (arg.Length < 2 || !Enum.TryParse<SwipeDirection>(arg[1], true, out var direction))
                        throw new PhoneException("swipe N left|right");
                    Swipe(Target(arg[0]), direction);
                    break;
                }
                case "back" when questions.Count > 0:
                    Answer(questions[0].Buttons.Last());
                    break;
                case "back":
                    if (!((IWindow)Window).BackButtonClicked())
                        Notice("back leaves the app");
                    break;
                case "refresh":
                    var refresh = Find<RefreshView>(CurrentPage).FirstOrDefault() ?? throw new PhoneException("nothing to refresh here");
                    refresh.IsRefreshing = true;
                    break;
                case "tab":
                    SelectTab(rest);
                    break;
                case "menu":
                    if (!int.TryParse(rest, out int m) || m < 1 || m > menu.Count)
                        throw new PhoneException($"no menu item {rest}");
                    ((IShellController)Window.Page).OnFlyoutItemSelected(menu[m - 1]);
                    break;
                case "answer":
                    Answer(rest);
                    break;
                default:
                    if (!AppCommand(verb, rest))
                        throw new PhoneException($"unknown command '{verb}'");
                    break;
            }
        }
        catch (PhoneException e)
        {
            return "! " + e.Message + Environment.NewLine;
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            Notice("the app threw: " + e);
        }
        Settle();
        return Screen();
    }

    /// <summary>Runs a command that needs the app or a stand-in (push, scan); false when unknown.</summary>
    private static partial bool AppCommand(string verb, string rest);

    class PhoneException : Exception
    {
        public PhoneException(string message) : base(message) { }
    }

    static object Target(string number)
    {
        if (!int.TryParse(number, out int n) || n < 1 || n > targets.Count)
            throw new PhoneException($"no element {number} on the screen");
        return targets[n - 1];
    }

    static void Tap(object target)
    {
        switch (target)
        {
            case Button button:
                button.SendClicked();
                break;
            case ImageButton imageButton:
                imageButton.SendClicked();
                break;
            case IMenuItemController item:
                item.Activate();
                break;
            case ListItem item:
                item.List.SelectedItem = item.Item;
                break;
            case Switch or CheckBox:
                Toggle(target);
                break;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                var sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", Any);
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    sendTapped.Invoke(tap, new object[] { view, null });
                break;
            case InputView:
                throw new PhoneException("a text field: use 'type N text'");
            default:
                throw new PhoneException("that element takes no tap");
        }
    }

    static void Toggle(object target)
    {
        switch (target)
        {
            case Switch s:
                s.IsToggled = !s.IsToggled;
                break;
            case CheckBox c:
                c.IsChecked = !c.IsChecked;
                break;
            default:
                throw new PhoneException("that element is no switch");
        }
    }

    static void Swipe(object target, SwipeDirection direction)
    {
        if (target is SwipeView swipeView)
        {
            // Swiping right reveals the left items, swiping left the right ones; the first one runs.
            var items = direction == SwipeDirection.Right ? swipeView.LeftItems : direction == SwipeDirection.Left ? swipeView.RightItems : null;
            var item = items?.OfType<Microsoft.Maui.ISwipeItem>().FirstOrDefault() ?? throw new PhoneException($"nothing to swipe {direction}");
            item.OnInvoked();
            return;
        }
        var swipes = (target as View)?.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction.HasFlag(direction)).ToList();
        if (swipes == null || swipes.Count == 0)
            throw new PhoneException($"that element takes no swipe {direction}");
        foreach (var swipe in swipes)
            swipe.SendSwiped((View)target, direction);
    }

    static void SelectTab(string route)
    {
        if (Window.Page is not Shell shell)
            throw new PhoneException("no tabs here");
        var section = shell.CurrentItem?.Items.FirstOrDefault(s => s.IsVisible && Matches(s, route)) ?? throw new PhoneException($"no tab {route}");
        if (section == shell.CurrentItem.CurrentItem)
            section.Navigation.PopToRootAsync(); // tapping the open tab again goes back to its first page
        else
            ((IShellItemController)shell.CurrentItem).ProposeSection(section, true);
    }

    static bool Matches(ShellSection section, string route) =>
        string.Equals(section.Route, route, StringComparison.OrdinalIgnoreCase) ||
        section.Items.Any(c => string.Equals(c.Route, route, StringComparison.OrdinalIgnoreCase));

    static void Answer(string text)
    {
        var question = questions.FirstOrDefault() ?? throw new PhoneException("no question is waiting");
        var button = question.Buttons.FirstOrDefault(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase));
        if (button == null && int.TryParse(text, out int n) && n >= 1 && n <= question.Buttons.Count)
            button = question.Buttons[n - 1];
        if (button == null)
            throw new PhoneException($"answer one of: {string.Join(" | ", question.Buttons)}");
        questions.Remove(question);
        question.Answer(button);
    }

    /// <summary>All visible elements of type T under the element, in tree order.</summary>
    static IEnumerable<T> Find<T>(Element element) where T : Element
    {
        if (element is VisualElement { IsVisible: false })
            yield break;
        if (element is T t)
            yield return t;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            foreach (var found in Find<T>(child))
                yield return found;
    }
}
