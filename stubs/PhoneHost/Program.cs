// Stand-in for the phone: the console program. Starts the backend stand-in (unless --api names a running one),
// then the app, prints its screen and reads commands from stdin or a --script file.
using Cyronex.Volunteers.Phone;

namespace PhoneHost;

static class Program
{
    const string Usage = """
        PhoneHost [--api URL] [--prefs FILE] [--script FILE]
          --api URL      use the backend running at URL (default: start the stand-in server on http://localhost:5080)
          --prefs FILE   the phone's stored preferences (default: phonehost-preferences.json in the temp folder)
          --script FILE  read the commands from FILE instead of the keyboard
        Commands (N = number shown on the screen):
          tap N | type N TEXT | toggle N | swipe N left|right | back | refresh | tab ROUTE | menu N
          scan TEXT | push CTX ARG | answer TEXT | show | quit
        """;

    static int Main(string[] args)
    {
        string api = null, prefs = Path.Combine(Path.GetTempPath(), "phonehost-preferences.json"), script = null;
        for (int i = 0; i < args.Length; i++)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--api" when value != null: api = value; i++; break;
                case "--prefs" when value != null: prefs = value; i++; break;
                case "--script" when value != null: script = value; i++; break;
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
        }

        if (api == null)
        {
            api = "http://localhost:5080";
            Volunteers.Server.Program.Start(api);
        }
        Environment.SetEnvironmentVariable("VOLUNTEERS_API", api);
        MauiProgram.ApiBaseUrl = api.TrimEnd('/');

        string seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
        Phone.Setup(prefs, seed, Console.Out);
        Phone.Start(MauiProgram.CreateMauiApp);
        Console.Write(Phone.Screen());

        using var input = script != null ? new StreamReader(script) : Console.In;
        bool echo = script != null || Console.IsInputRedirected;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith('#'))
                continue;
            if (echo)
                Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            Console.Write(Phone.Execute(line));
        }
        return 0;
    }
}
