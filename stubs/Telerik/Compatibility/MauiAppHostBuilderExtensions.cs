// Stand-in for Telerik UI for .NET MAUI: UseTelerik. The stand-in controls are plain MAUI controls, so there
// is nothing to register.
namespace Telerik.Maui.Controls.Compatibility;

public static class MauiAppHostBuilderExtensions
{
    public static MauiAppBuilder UseTelerik(this MauiAppBuilder builder) => builder;
}
