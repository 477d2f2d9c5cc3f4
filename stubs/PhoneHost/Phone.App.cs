// Stand-in for the phone: the parts that know the app and the stand-in libraries it uses (the push service,
// the camera, the QR code and map renderers).
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using Cyronex.Volunteers.Phone;
using Map = Microsoft.Maui.Controls.Maps.Map;
using Telerik.Maui.Controls;
using ZXing.Net.Maui.Controls;

namespace PhoneHost;

public static partial class Phone
{
    private static partial bool WriteStandIn(ScreenWriter screen, View view)
    {
        switch (view)
        {
            case RadBarcode barcode:
                WriteModules(screen, barcode.Modules);
                return true;
            case Map map:
                screen.Line("map:");
                foreach (var pin in map.Pins)
                    screen.Line(FormattableString.Invariant($"  pin: {pin.Label} {pin.Address} ({pin.Location?.Latitude:0.0000}, {pin.Location?.Longitude:0.0000})"));
                return true;
            case CameraBarcodeReaderView camera:
                screen.Line(camera.IsDetecting ? "camera: reading (scan TEXT)" : "camera: off");
                return true;
        }
        return false;
    }

    /// <summary>Draws a QR code with block characters, two module rows per line.</summary>
    static void WriteModules(ScreenWriter screen, bool[,] modules)
    {
        if (modules == null)
            return;
        for (int row = 0; row < modules.GetLength(0); row += 2)
        {
            var line = new StringBuilder();
            for (int column = 0; column < modules.GetLength(1); column++)
            {
                bool top = modules[row, column], bottom = row + 1 < modules.GetLength(0) && modules[row + 1, column];
                line.Append(top ? (bottom ? '█' : '▀') : (bottom ? '▄' : ' '));
            }
            screen.Line(line.ToString());
        }
    }

    private static partial bool AppCommand(string verb, string rest)
    {
        switch (verb)
        {
            case "scan":
                var camera = Find<CameraBarcodeReaderView>(CurrentPage).FirstOrDefault() ?? throw new PhoneException("no camera on this screen");
                camera.Detect(rest);
                return true;
            case "push":
                // push CTX ARG: the context may have spaces ("Check-In Storniert"), the argument is the last word.
                int split = rest.LastIndexOf(' ');
                if (split < 0)
                    throw new PhoneException("push CTX ARG");
                WeakReferenceMessenger.Default.Send(new NotificationData { ctx = rest[..split].Trim(), arg = rest[(split + 1)..], body = rest });
                return true;
        }
        return false;
    }
}
