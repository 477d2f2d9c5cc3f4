// Stand-in for Telerik UI for .NET MAUI: RadTabView, a row of header buttons (one per visible TabViewItem,
// showing its HeaderText) above the selected item's Content; clicking a header selects its item.
using System.Collections.ObjectModel;

namespace Telerik.Maui.Controls;

[ContentProperty(nameof(Items))]
public class RadTabView : ContentView
{
    public static readonly BindableProperty HeaderItemStyleProperty = BindableProperty.Create(
        nameof(HeaderItemStyle), typeof(Style), typeof(RadTabView));

    private readonly HorizontalStackLayout headers = new HorizontalStackLayout();
    private readonly ContentView selectedContent = new ContentView();
    private TabViewItem selected;

    public RadTabView()
    {
        var items = new ObservableCollection<TabViewItem>();
        items.CollectionChanged += (_, e) =>
        {
            foreach (TabViewItem item in e.NewItems ?? Array.Empty<TabViewItem>())
            {
                item.Parent = this;
                SetInheritedBindingContext(item, BindingContext);
            }
            Refresh();
        };
        Items = items;
        Content = new VerticalStackLayout { headers, selectedContent };
    }

    public IList<TabViewItem> Items { get; }

    public Style HeaderItemStyle
    {
        get => (Style)GetValue(HeaderItemStyleProperty);
        set => SetValue(HeaderItemStyleProperty, value);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The items are no visual children, so their bindings (IsVisible) get the context here.
        foreach (var item in Items)
            SetInheritedBindingContext(item, BindingContext);
    }

    internal void Refresh()
    {
        headers.Clear();
        var visible = Items.Where(i => i.IsVisible).ToList();
        if (!visible.Contains(selected))
            selected = visible.FirstOrDefault();
        foreach (var item in visible)
        {
            // Headers here are plain Buttons showing HeaderText, and HeaderItemStyle is never
            // applied to them, whereas Telerik's RadTabView creates TabViewHeaderItem headers and
            // styles them with HeaderItemStyle.
            var header = new Button { Text = item.HeaderText };
            header.Clicked += (_, _) =>
            {
                selected = item;
                Refresh();
            };
            headers.Add(header);
        }
        selectedContent.Content = selected?.Content;
    }
}

/// <summary>One tab of a RadTabView.</summary>
[ContentProperty(nameof(Content))]
public class TabViewItem : Element
{
    public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(
        nameof(HeaderText), typeof(string), typeof(TabViewItem), propertyChanged: OnChanged);

    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(
        nameof(IsVisible), typeof(bool), typeof(TabViewItem), true, propertyChanged: OnChanged);

    public static readonly BindableProperty ContentProperty = BindableProperty.Create(
        nameof(Content), typeof(View), typeof(TabViewItem), propertyChanged: OnChanged);

    public string HeaderText
    {
        get => (string)GetValue(HeaderTextProperty);
        set => SetValue(HeaderTextProperty, value);
    }

    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    public View Content
    {
        get => (View)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((bindable as Element)?.Parent as RadTabView)?.Refresh();
    }
}

/// <summary>Target type of RadTabView.HeaderItemStyle; the stand-in's headers are plain buttons.</summary>
public class TabViewHeaderItem : View
{
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
        nameof(TextColor), typeof(Color), typeof(TabViewHeaderItem));

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
        nameof(BorderColor), typeof(Color), typeof(TabViewHeaderItem));

    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
        nameof(FontAttributes), typeof(FontAttributes), typeof(TabViewHeaderItem), FontAttributes.None);

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public FontAttributes FontAttributes
    {
        get => (FontAttributes)GetValue(FontAttributesProperty);
        set => SetValue(FontAttributesProperty, value);
    }
}
