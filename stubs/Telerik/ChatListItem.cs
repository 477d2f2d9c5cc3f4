// Stand-in for the chat list row that the app's MessengerPage.xaml uses as telerik:ChatListItem (not a Telerik UI
// control, but the app takes it from that XAML namespace): image, title and time stamp, description below,
// and a dot while the chat is unread.
namespace Telerik.Maui.Controls;

public class ChatListItem : ContentView
{
    public static readonly BindableProperty IsReadProperty = BindableProperty.Create(
        nameof(IsRead), typeof(bool), typeof(ChatListItem), false,
        propertyChanged: (b, o, n) => ((ChatListItem)b).unread.IsVisible = !(bool)n);

    public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
        nameof(IsSelected), typeof(bool), typeof(ChatListItem), false);

    public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(
        nameof(ImageSource), typeof(ImageSource), typeof(ChatListItem),
        propertyChanged: (b, o, n) => ((ChatListItem)b).image.Source = (ImageSource)n);

    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title), typeof(View), typeof(ChatListItem),
        propertyChanged: (b, o, n) => ((ChatListItem)b).title.Content = (View)n);

    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(
        nameof(Description), typeof(View), typeof(ChatListItem),
        propertyChanged: (b, o, n) => ((ChatListItem)b).description.Content = (View)n);

    public static readonly BindableProperty TimeStampProperty = BindableProperty.Create(
        nameof(TimeStamp), typeof(View), typeof(ChatListItem),
        propertyChanged: (b, o, n) => ((ChatListItem)b).timeStamp.Content = (View)n);

    private readonly Image image = new Image { WidthRequest = 40, HeightRequest = 40 };
    private readonly ContentView title = new ContentView();
    private readonly ContentView description = new ContentView();
    private readonly ContentView timeStamp = new ContentView();
    private readonly Label unread = new Label { Text = "●" };

    public ChatListItem()
    {
        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto)
            },
            RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) },
            ColumnSpacing = 10
        };
        grid.Add(image, 0, 0);
        Grid.SetRowSpan(image, 2);
        grid.Add(title, 1, 0);
        grid.Add(timeStamp, 2, 0);
        grid.Add(unread, 3, 0);
        grid.Add(description, 1, 1);
        Grid.SetColumnSpan(description, 3);
        Content = grid;
    }

    public bool IsRead
    {
        get => (bool)GetValue(IsReadProperty);
        set => SetValue(IsReadProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public View Title
    {
        get => (View)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public View Description
    {
        get => (View)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public View TimeStamp
    {
        get => (View)GetValue(TimeStampProperty);
        set => SetValue(TimeStampProperty, value);
    }
}
