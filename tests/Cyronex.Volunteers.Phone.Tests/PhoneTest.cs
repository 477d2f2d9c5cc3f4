// Base of the tests: a fresh backend stand-in per test on a free loopback port, the phone set up as the
// host does, and helpers that find an element on the screen by its text and tap it as a user would.
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Host = PhoneHost.Phone;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyronex.Volunteers.Phone.Tests;

public abstract class PhoneTest : IDisposable
{
    public const string Stadtfest = "10000000-0000-0000-0000-000000000001", Winterlauf = "10000000-0000-0000-0000-000000000002";
    public const string Anna = "50000000-0000-0000-0000-000000000001", Ben = "50000000-0000-0000-0000-000000000002",
        Carla = "50000000-0000-0000-0000-000000000003", David = "50000000-0000-0000-0000-000000000004", Erik = "50000000-0000-0000-0000-000000000005";

    readonly WebApplication server;
    readonly string prefs = Path.Combine(Path.GetTempPath(), $"phone-tests-{Guid.NewGuid():N}.json");

    protected PhoneTest()
    {
        server = global::Volunteers.Server.Program.Start("http://127.0.0.1:0");
        Online();
        App.LoginInfo = null;
    }

    /// <summary>The backend's data, to see what the app stored there.</summary>
    protected global::Volunteers.Server.Data Data => server.Services.GetRequiredService<global::Volunteers.Server.Data>();

    /// <summary>Sets the phone up as the host does (in the test method: xunit gives it a synchronization context of its own).</summary>
    protected void Setup() => Host.Setup(prefs, Path.Combine(AppContext.BaseDirectory, "seed.json"), null);

    /// <summary>Starts the app as the phone does, with this login stored from an earlier session (none: the login form).</summary>
    protected string Start(string user = null, string veranstaltungId = Stadtfest, string access = "Volunteer", string language = null)
    {
        Setup();
        if (user != null)
        {
            Preferences.Set("Email", $"{user}@example.org");
            SecureStorage.Default.SetAsync("Password", $"{user}123").Wait();
            Preferences.Set("VeranstaltungId", veranstaltungId);
            Preferences.Set("Access", access);
        }
        if (language != null)
            Preferences.Set("Language", language);
        Host.Start(MauiProgram.CreateMauiApp);
        return Host.Screen();
    }

    /// <summary>Runs an app call as the app's own code would, on the phone's UI thread, and returns its result.</summary>
    protected static T Run<T>(Func<Task<T>> call)
    {
        var task = call();
        // The phone counts HTTP requests only once they have started on another thread, so settle until done.
        for (var end = DateTime.UtcNow.AddSeconds(20); !task.IsCompleted && DateTime.UtcNow < end;)
            Host.Settle();
        Assert.True(task.IsCompleted, "the app's call did not finish");
        return task.GetAwaiter().GetResult();
    }

    /// <summary>Runs a phone command; fails when the phone refuses it or the app throws.</summary>
    protected static string Do(string command)
    {
        int notices = Host.Notices.Count;
        var screen = Host.Execute(command);
        Assert.False(screen.StartsWith('!'), $"'{command}': {screen}");
        var thrown = Host.Notices.Skip(notices).FirstOrDefault(n => n.Contains("threw") || n.Contains("unhandled exception"));
        Assert.True(thrown == null, thrown);
        return screen;
    }

    protected static Guid Id(string id) => Guid.Parse(id);

    /// <summary>Points the app at a port where no server listens, as when the phone is offline.</summary>
    protected static void Offline() => MauiProgram.ApiBaseUrl = "http://127.0.0.1:1";

    /// <summary>Points the app at this test's backend again.</summary>
    protected void Online() => MauiProgram.ApiBaseUrl = server.Urls.First().TrimEnd('/');

    protected static string Screen => Host.Screen();

    protected static Page Current => Host.CurrentPage;

    /// <summary>What the phone did last outside the app's screen (browser, dialer, vibration, ...).</summary>
    protected static string LastNotice => Host.Notices.LastOrDefault();

    /// <summary>The number of the tappable element showing the text (a line of it, or a toolbar item).</summary>
    protected static int Number(string text)
    {
        var lines = Screen.Split(Environment.NewLine);
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].Contains(text))
                continue;
            var item = Regex.Matches(lines[i], @"\[(\d+)\] ([^\[]*)").FirstOrDefault(m => m.Groups[2].Value.Contains(text));
            if (item != null)
                return int.Parse(item.Groups[1].Value);
            // Within a tappable block: its first line is numbered and less indented than the rest.
            int indent = lines[i].Length - lines[i].TrimStart().Length;
            for (int j = i - 1; j >= 0 && indent > 0; j--)
            {
                int own = lines[j].Length - lines[j].TrimStart().Length;
                if (own < indent && Regex.Match(lines[j], @"^\s*\[(\d+)\]") is { Success: true } m)
                    return int.Parse(m.Groups[1].Value);
                if (own < indent)
                    break;
            }
        }
        throw new Xunit.Sdk.XunitException($"nothing tappable shows '{text}':{Environment.NewLine}{Screen}");
    }

    protected static string Tap(string text) => Do($"tap {Number(text)}");

    /// <summary>Types into the entry with this placeholder.</summary>
    protected static string Type(string placeholder, string text) => Do($"type {Number($"entry ({placeholder})")} {text}");

    protected static string Menu(string text)
    {
        var menu = Screen.Split(Environment.NewLine).First(l => l.StartsWith("menu: "));
        var item = Regex.Match(menu, $@"(\d+) {Regex.Escape(text)}");
        Assert.True(item.Success, menu);
        return Do($"menu {item.Groups[1].Value}");
    }

    /// <summary>The first element of type T on the current page.</summary>
    protected static T Find<T>() where T : Element => Current.GetVisualTreeDescendants().OfType<T>().FirstOrDefault();

    public void Dispose()
    {
        server.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)server).Dispose();
        File.Delete(prefs);
    }
}
