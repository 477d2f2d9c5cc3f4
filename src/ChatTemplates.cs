using Telerik.Maui.Controls;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// The chat item views of ChatPage and AdminChatPage, written once: message bubbles (the item's Text; the
    /// author's name above the first or single incoming one) and the day separator. They use the styles both pages
    /// keep in their resources (IncomingBorderStyle, OutgoingLabelStyle, AuthorLabelStyle, ...).
    /// RadBorder.CornerRadius runs top left, top right, bottom right, bottom left.
    /// </summary>
    public static class ChatTemplates
    {
        public static View OutgoingSingle(ResourceDictionary resources) => Message(resources, false, new Thickness(12));
        public static View OutgoingFirst(ResourceDictionary resources) => Message(resources, false, new Thickness(12, 12, 3, 12));
        public static View OutgoingMiddle(ResourceDictionary resources) => Message(resources, false, new Thickness(12, 3, 3, 12));
        public static View OutgoingLast(ResourceDictionary resources) => Message(resources, false, new Thickness(12, 3, 12, 12));
        public static View IncomingSingle(ResourceDictionary resources) => Message(resources, true, new Thickness(12), true);
        public static View IncomingFirst(ResourceDictionary resources) => Message(resources, true, new Thickness(12, 12, 12, 3), true);
        public static View IncomingMiddle(ResourceDictionary resources) => Message(resources, true, new Thickness(3, 12, 12, 3));
        public static View IncomingLast(ResourceDictionary resources) => Message(resources, true, new Thickness(3, 12, 12, 12));

        public static View TimeBreak()
        {
            var label = new Label { HorizontalOptions = LayoutOptions.Center, FontSize = 12, Margin = new Thickness(0, 10) };
            label.SetBinding(Label.TextProperty, "Text");
            return label;
        }

        private static View Message(ResourceDictionary resources, bool incoming, Thickness cornerRadius, bool showAuthor = false)
        {
            var text = new Label { Style = (Style)resources[incoming ? "IncomingLabelStyle" : "OutgoingLabelStyle"] };
            text.SetBinding(Label.TextProperty, "Text");
            var border = new RadBorder
            {
                Style = (Style)resources[incoming ? "IncomingBorderStyle" : "OutgoingBorderStyle"],
                CornerRadius = cornerRadius,
                Content = text
            };
            if (!showAuthor)
                return border;

            var author = new Label { Style = (Style)resources["AuthorLabelStyle"] };
            author.SetBinding(Label.TextProperty, "Author.Name");
            return new VerticalStackLayout { Children = { author, border } };
        }
    }
}
