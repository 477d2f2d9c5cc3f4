using Telerik.Maui.Controls.Compatibility;
using ZXing.Net.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        // UseTelerik and UseBarcodeReader register the handlers for the Telerik controls and the
        // ZXing camera view.
        builder
            .UseMauiApp<App>()
            .UseTelerik()
            .UseBarcodeReader()
            .ConfigureFonts(fonts =>
            {
                // The aliases are the FontFamily names used by views, so renaming one breaks every
                // reference to it.
                fonts.AddFont("fontawesome_regular.otf", "Fa-Regular");
                fonts.AddFont("fontawesome_solid.otf", "Fa-Solid");
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
            });

        return builder.Build();
    }
}
