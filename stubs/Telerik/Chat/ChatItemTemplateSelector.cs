// Stand-in for Telerik UI for .NET MAUI: ChatItemTemplateSelector. A TimeBreak gets TimeBreakTemplate; a message
// is outgoing when its author is the chat's Author, else incoming, and single / first / middle / last by whether
// the items before and after it in the chat are messages of the same author.
namespace Telerik.Maui.Controls.Chat;

public class ChatItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate IncomingFirstTextMessageTemplate { get; set; }
    public DataTemplate IncomingMiddleTextMessageTemplate { get; set; }
    public DataTemplate IncomingSingleTextMessageTemplate { get; set; }
    public DataTemplate IncomingLastTextMessageTemplate { get; set; }
    public DataTemplate OutgoingFirstTextMessageTemplate { get; set; }
    public DataTemplate OutgoingMiddleTextMessageTemplate { get; set; }
    public DataTemplate OutgoingSingleTextMessageTemplate { get; set; }
    public DataTemplate OutgoingLastTextMessageTemplate { get; set; }
    public DataTemplate TimeBreakTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is TimeBreak)
            return TimeBreakTemplate;

        var chat = container as RadChat;
        var author = (item as TextMessage)?.Author;
        var items = chat?.ShownItems ?? new List<object>();
        int index = items.IndexOf(item);
        bool sameBefore = index > 0 && items[index - 1] is TextMessage before && SameAuthor(before.Author, author);
        bool sameAfter = index >= 0 && index < items.Count - 1 && items[index + 1] is TextMessage after && SameAuthor(after.Author, author);

        if (SameAuthor(author, chat?.Author))
        {
            if (sameBefore)
                return sameAfter ? OutgoingMiddleTextMessageTemplate : OutgoingLastTextMessageTemplate;
            return sameAfter ? OutgoingFirstTextMessageTemplate : OutgoingSingleTextMessageTemplate;
        }
        if (sameBefore)
            return sameAfter ? IncomingMiddleTextMessageTemplate : IncomingLastTextMessageTemplate;
        return sameAfter ? IncomingFirstTextMessageTemplate : IncomingSingleTextMessageTemplate;
    }

    /// <summary>The same Author object, or two authors with the same name (AdminChatPage makes one per message).</summary>
    private static bool SameAuthor(Author a, Author b)
    {
        return a != null && b != null && (ReferenceEquals(a, b) || (a.Name != null && a.Name == b.Name));
    }
}
