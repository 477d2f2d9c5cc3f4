// Stand-in for Telerik UI for .NET MAUI: RadChat. It lists its items (ItemsSource, or else Items) as views made
// through ItemTemplateSelector, above an input area with a ChatEntry (placeholder from
// TelerikLocalizationManager.Manager, "Chat_EntryPlaceholder", read when the chat is loaded) and a send button.
// Send: Message = the typed text, SendMessage is raised, then entry and Message are cleared; the chat adds no item
// itself (the app's handler does).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Telerik.Maui;
using Telerik.Maui.Controls.Chat;

namespace Telerik.Maui.Controls;

public class RadChat : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(RadChat),
        propertyChanged: (b, o, n) =>
        {
            var chat = (RadChat)b;
            ItemViews.Rewatch(o, n, chat.OnCollectionChanged);
            chat.Rebuild();
        });

    public static readonly BindableProperty AuthorProperty = BindableProperty.Create(
        nameof(Author), typeof(Author), typeof(RadChat),
        propertyChanged: (b, o, n) => ((RadChat)b).Rebuild());

    public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(
        nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(RadChat),
        propertyChanged: (b, o, n) => ((RadChat)b).Rebuild());

    public static readonly BindableProperty MessageProperty = BindableProperty.Create(
        nameof(Message), typeof(object), typeof(RadChat), null, BindingMode.TwoWay);

    public static readonly BindableProperty InputAreaBackgroundColorProperty = BindableProperty.Create(
        nameof(InputAreaBackgroundColor), typeof(Color), typeof(RadChat));

    private readonly VerticalStackLayout list = new VerticalStackLayout();
    private readonly ChatEntry entry = new ChatEntry();

    public RadChat()
    {
        Items.CollectionChanged += OnCollectionChanged;

        var send = new Button { Text = "➤" };
        send.Clicked += (_, _) =>
        {
            Message = entry.Text;
            SendMessage?.Invoke(this, EventArgs.Empty);
            entry.Text = string.Empty;
            Message = null;
        };

        var input = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) } };
        input.SetBinding(BackgroundColorProperty, new Binding(nameof(InputAreaBackgroundColor), source: this));
        input.Add(entry, 0);
        input.Add(send, 1);

        var layout = new Grid { RowDefinitions = { new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto) } };
        layout.Add(new ScrollView { Content = list }, 0, 0);
        layout.Add(input, 0, 1);
        Content = layout;

        // Read when shown, so a language chosen after the chat was made is respected.
        Loaded += (_, _) => entry.Placeholder = TelerikLocalizationManager.Manager.GetString("Chat_EntryPlaceholder");
    }

    public event EventHandler SendMessage;

    public ObservableCollection<ChatItem> Items { get; } = new ObservableCollection<ChatItem>();

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>The user of this chat: their messages are outgoing.</summary>
    public Author Author
    {
        get => (Author)GetValue(AuthorProperty);
        set => SetValue(AuthorProperty, value);
    }

    public DataTemplateSelector ItemTemplateSelector
    {
        get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
        set => SetValue(ItemTemplateSelectorProperty, value);
    }

    /// <summary>The text being sent, while SendMessage is raised.</summary>
    public object Message
    {
        get => GetValue(MessageProperty);
        set => SetValue(MessageProperty, value);
    }

    public Color InputAreaBackgroundColor
    {
        get => (Color)GetValue(InputAreaBackgroundColorProperty);
        set => SetValue(InputAreaBackgroundColorProperty, value);
    }

    /// <summary>The items as shown, in order (ChatItemTemplateSelector looks at the neighbours).</summary>
    internal List<object> ShownItems { get; private set; } = new List<object>();

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

    private void Rebuild()
    {
        list.Clear();
        ShownItems = (ItemsSource ?? Items).Cast<object>().ToList();
        if (ItemTemplateSelector == null)
            return;
        foreach (var item in ShownItems)
        {
            var view = ItemViews.Create(ItemTemplateSelector, item, this);
            if (view != null)
                list.Add(view);
        }
    }
}
