// Stand-in for Telerik UI for .NET MAUI: RadCollectionView, a list that shows one view per item (made from
// ItemTemplate) in a VerticalStackLayout; each item view has a TapGestureRecognizer that raises ItemTapped and
// selects the item.
using System.Collections;
using System.Collections.Specialized;
using Telerik.Maui;

namespace Telerik.Maui.Controls;

public class RadCollectionView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(RadCollectionView),
        propertyChanged: (b, o, n) =>
        {
            var view = (RadCollectionView)b;
            ItemViews.Rewatch(o, n, view.OnCollectionChanged);
            view.Rebuild();
        });

    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
        nameof(ItemTemplate), typeof(DataTemplate), typeof(RadCollectionView),
        propertyChanged: (b, o, n) => ((RadCollectionView)b).Rebuild());

    public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(
        nameof(SelectionMode), typeof(SelectionMode), typeof(RadCollectionView), SelectionMode.Single);

    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
        nameof(SelectedItem), typeof(object), typeof(RadCollectionView), null, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((RadCollectionView)b).SelectionChanged?.Invoke(b, new RadSelectionChangedEventArgs()));

    private readonly VerticalStackLayout items = new VerticalStackLayout();

    public RadCollectionView()
    {
        Content = items;
    }

    public event EventHandler<RadTappedEventArgs<object>> ItemTapped;

    public event EventHandler<RadSelectionChangedEventArgs> SelectionChanged;

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate ItemTemplate
    {
        get => (DataTemplate)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public SelectionMode SelectionMode
    {
        get => (SelectionMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

    private void Rebuild()
    {
        // Every change of ItemsSource, ItemTemplate or the bound collection clears and recreates
        // all item views in this stub, in a plain VerticalStackLayout that neither scrolls nor
        // virtualizes; Telerik's RadCollectionView scrolls and creates item views as they come
        // into view.
        items.Clear();
        if (ItemsSource == null || ItemTemplate == null)
            return;
        foreach (var item in ItemsSource)
        {
            var view = ItemViews.Create(ItemTemplate, item, this);
            if (view == null)
                continue;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (_, _) => OnItemTapped(item);
            view.GestureRecognizers.Add(tap);
            items.Add(view);
        }
    }

    private void OnItemTapped(object item)
    {
        ItemTapped?.Invoke(this, new RadTappedEventArgs<object>(item));
        if (SelectionMode != SelectionMode.None)
            SelectedItem = item;
    }
}
