// Stand-in for Telerik UI for .NET MAUI: the items a RadChat shows and their author.
namespace Telerik.Maui.Controls.Chat;

/// <summary>Base of everything a RadChat lists.</summary>
public class ChatItem
{
}

/// <summary>A message of an author; Data carries whatever the app attaches (AdminChatPage: the time stamp).</summary>
public class TextMessage : ChatItem
{
    public Author Author { get; set; }

    public string Text { get; set; }

    public object Data { get; set; }
}

/// <summary>A separator between messages, e.g. the start of a day; shown with TimeBreakTemplate.</summary>
public class TimeBreak : ChatItem
{
    public string Text { get; set; }
}

public class Author
{
    public string Name { get; set; }

    public ImageSource Avatar { get; set; }
}

/// <summary>The entry in RadChat's input area (styles for ChatEntry apply to it).</summary>
public class ChatEntry : RadEntry
{
}
