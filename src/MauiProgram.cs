/*
 * Builds the MAUI app. It turns on Telerik controls, the ZXing barcode reader and four fonts, and
 * exposes the backend address and a factory for HttpClients that keep cookies.
 */
using Telerik.Maui;
using Telerik.Maui.Controls.Compatibility;
using ZXing.Net.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public static class MauiProgram
{
    /// <summary>
    /// Address of the backend; the environment variable VOLUNTEERS_API overrides the default.
    /// </summary>
    public static string ApiBaseUrl { get; set; } =
        (Environment.GetEnvironmentVariable("VOLUNTEERS_API") ?? "http://localhost:5080").TrimEnd('/');

    /// <summary>
    /// An HttpClient that keeps the server's cookies between calls.
    /// </summary>
    public static HttpClient CreateClientWithCookies()
    {
        // Each call creates a new handler and cookie container, so cookies are shared only among
        // requests sent through the same client.
        return new HttpClient(new HttpClientHandler { CookieContainer = new System.Net.CookieContainer(), UseCookies = true });
    }

    public static MauiApp CreateMauiApp()
    {
        // Set before the builder runs, so that every Telerik control created afterwards uses the
        // override.
        TelerikLocalizationManager.Manager = new CustomTelerikLocalizationManager();
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseTelerik()
            .UseBarcodeReader()
            .ConfigureFonts(fonts =>
            {
                // The second argument is the alias that XAML uses as FontFamily.
                fonts.AddFont("fontawesome_regular.otf", "Fa-Regular");
                fonts.AddFont("fontawesome_solid.otf", "Fa-Solid");
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
            });

        return builder.Build();
    }
}
