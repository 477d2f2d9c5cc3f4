// Stand-in for Telerik UI for .NET MAUI: the localization manager the controls ask for their texts.
namespace Telerik.Maui;

public class TelerikLocalizationManager
{
    /// <summary>The manager every control reads its texts from; an app may install its own subclass.</summary>
    public static TelerikLocalizationManager Manager { get; set; } = new TelerikLocalizationManager();

    /// <summary>English default text for a key; unknown keys come back as they are.</summary>
    public virtual string GetString(string key)
    {
        return key == "Chat_EntryPlaceholder" ? "Type a message..." : key;
    }
}
