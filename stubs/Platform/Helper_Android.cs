// Device stand-in for the app's Android platform code (Platforms/Android, Helper_Android):
// instead of clearing the launcher badge it reports the reset to the host.
namespace Cyronex.Volunteers.Phone;

public static class Helper_Android
{
    /// <summary>Raised on each badge reset; the host may hook it.</summary>
    public static event Action BadgeReset;

    public static void ResetBadgeNumber()
    {
        Console.WriteLine("[badge] reset");
        BadgeReset?.Invoke();
    }
}
