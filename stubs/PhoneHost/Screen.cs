// Stand-in for the phone's display: writes the current page as text, numbering what can be tapped.
using System.Text;

namespace PhoneHost;

public static partial class Phone
{
    /// <summary>An item of a CollectionView, shown through its template.</summary>
    record ListItem(CollectionView List, object Item);

    // The views made from a CollectionView's template, kept per item so they stay the same between screens.
    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<CollectionView, Dictionary<object, View>> itemViews = new();

    /// <summary>The current page as text; tappable elements are numbered for the commands.</summary>
    public static string Screen()
    {
        var screen = new ScreenWriter();
        var page = CurrentPage;
        if (page == null)
            return "(no window)" + Environment.NewLine;
        bool canGoBack = page.Navigation.NavigationStack.Count > 1 || Window.Navigation.ModalStack.Count > 0;
        screen.Line($"=== {page.GetType().Name}: {page.Title}{(canGoBack ? "   (back)" : "")} ===");

        // Disabled toolbar items are left off this screen entirely, while a phone still shows
        // them, greyed out.
        var toolbar = page.ToolbarItems.Where(t => t.IsEnabled).Select(t => $"[{screen.Add(t)}] {Clean(t.Text) ?? Describe(t.IconImageSource)}").ToList();
        if (toolbar.Count > 0)
            screen.Line("toolbar: " + string.Join("  ", toolbar));

        menu = new();
        if (Window.Page is Shell shell)
        {
            var sections = shell.CurrentItem?.Items.Where(s => s.IsVisible).ToList() ?? new();
            if (sections.Count > 1)
                screen.Line("tabs: " + string.Join("  ", sections.Select(s =>
                    (s == shell.CurrentItem.CurrentItem ? "*" : "") + (s.CurrentItem?.Route ?? s.Route) + (Clean(s.Title) is string t ? $" ({t})" : ""))));
            if (((IFlyoutView)shell).FlyoutBehavior != FlyoutBehavior.Disabled)
                menu.AddRange(((IShellController)shell).GenerateFlyoutGrouping().SelectMany(g => g));
            if (menu.Count > 0)
                screen.Line("menu: " + string.Join("  ", menu.Select((e, i) => $"{i + 1} {(e is MenuItem mi ? mi.Text : ((BaseShellItem)e).Title)}")));
        }
        screen.Line("---");

        WriteChildren(screen, page);

        var question = questions.FirstOrDefault();
        if (question != null)
        {
            screen.Line($"--- {question.Kind}: {question.Title} ---");
            if (question.Message != null)
                screen.Line(question.Message);
            screen.Line("answer: " + string.Join(" | ", question.Buttons));
        }
        targets = screen.Targets;
        return screen.ToString();
    }

    class ScreenWriter
    {
        readonly StringBuilder text = new();
        public List<object> Targets { get; } = new();
        public int Depth;

        public int Add(object target)
        {
            Targets.Add(target);
            return Targets.Count;
        }

        public void Line(string line) => text.Append(' ', 2 * Depth).AppendLine(line);

        /// <summary>Writes what the action writes, with the first line starting "[N] ".</summary>
        public void Numbered(object target, string fallback, Action body)
        {
            int n = Add(target);
            int start = text.Length;
            Depth++;
            body();
            Depth--;
            if (text.Length == start)
            {
                Line($"[{n}] {fallback}");
                return;
            }
            // Put the number in front of the first line written by the body.
            int indent = 2 * (Depth + 1);
            text.Remove(start, indent).Insert(start, new string(' ', 2 * Depth) + $"[{n}] ");
        }

        public override string ToString() => text.ToString();
    }

    static void Write(ScreenWriter screen, Element element)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        if (element is View view && WriteStandIn(screen, view))
            return;
        switch (element)
        {
            case Label label:
                var text = Clean(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                if (text != null)
                    screen.Line(text);
                return;
            case Button button:
                screen.Line($"[{screen.Add(button)}] button: {Clean(button.Text) ?? Describe(button.ImageSource)}");
                return;
            case ImageButton imageButton:
                screen.Line($"[{screen.Add(imageButton)}] button: {Describe(imageButton.Source)}");
                return;
            case InputView input:
                string shown = string.IsNullOrEmpty(input.Text) ? "_" : input is Entry { IsPassword: true } ? new string('*', input.Text.Length) : input.Text;
                screen.Line($"[{screen.Add(input)}] entry ({input.Placeholder}): {shown}");
                return;
            case Switch s:
                screen.Line($"[{screen.Add(s)}] switch: {(s.IsToggled ? "on" : "off")}");
                return;
            case CheckBox c:
                screen.Line($"[{screen.Add(c)}] checkbox: {(c.IsChecked ? "on" : "off")}");
                return;
            case Image image:
                if (Describe(image.Source) is string source)
                    screen.Line("image: " + source);
                return;
            case ActivityIndicator busy:
                if (busy.IsRunning)
                    screen.Line("(busy)");
                return;
            case CollectionView list:
                WriteItems(screen, list);
                return;
            case SwipeView swipe:
                screen.Numbered(swipe, "(swipe)", () => WriteChildren(screen, swipe));
                return;
            case View v when v.GestureRecognizers.Any(g => g is TapGestureRecognizer or SwipeGestureRecognizer):
                screen.Numbered(v, "(tap area)", () => WriteChildren(screen, v));
                return;
        }
        WriteChildren(screen, element);
    }

    static void WriteChildren(ScreenWriter screen, Element element)
    {
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Write(screen, child);
    }

    /// <summary>Writes a control of a stand-in library (Telerik, ZXing.Net.Maui, Maps) the app uses; false for others.</summary>
    private static partial bool WriteStandIn(ScreenWriter screen, View view);

    /// <summary>A CollectionView draws its items on the platform; here each is made from its template.</summary>
    static void WriteItems(ScreenWriter screen, CollectionView list)
    {
        // Every item of ItemsSource is written, with no scrolling, unlike the platform's list,
        // which only realizes the items in view.
        var items = list.ItemsSource?.Cast<object>().ToList() ?? new();
        if (items.Count == 0)
        {
            if (list.EmptyView is View empty)
                Write(screen, empty);
            else if (list.EmptyView is string emptyText)
                screen.Line(emptyText);
            return;
        }
        // Each item's view is made once from its template and kept while the item stays in
        // ItemsSource, where the platform's list recycles its views as it scrolls.
        var views = itemViews.GetOrCreateValue(list);
        foreach (var stale in views.Keys.Where(k => !items.Contains(k)).ToList())
            views.Remove(stale);
        foreach (var item in items)
        {
            if (!views.TryGetValue(item, out var view))
            {
                var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
                view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                view.Parent = list;
                views[item] = view;
            }
            if (list.SelectionMode == SelectionMode.None)
                Write(screen, view);
            else
                screen.Numbered(new ListItem(list, item), item?.ToString(), () => Write(screen, view));
        }
    }

    static string Describe(ImageSource source) => source switch
    {
        null => null,
        FileImageSource file => file.File,
        UriImageSource uri => uri.Uri?.ToString(),
        FontImageSource => "icon",
        _ => source.GetType().Name,
    };

    /// <summary>The text without font-icon glyphs (private use characters); null when nothing is left.</summary>
    static string Clean(string text)
    {
        if (text == null)
            return null;
        var cleaned = new string(text.Where(c => c < '\uE000' || c > '\uF8FF').ToArray()).Trim();
        return cleaned.Length == 0 ? null : cleaned;
    }
}
