// Stand-in for Telerik UI for .NET MAUI: RadListView (compatibility data controls), a list that shows one view
// per item in a VerticalStackLayout; the item template's root is a ListViewTemplateCell whose View is shown.
using System.Collections;
using System.Collections.Specialized;

namespace Telerik.Maui.Controls.Compatibility.DataControls
{
    public class RadListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(RadListView),
            propertyChanged: (b, o, n) =>
            {
                var view = (RadListView)b;
                ItemViews.Rewatch(o, n, view.OnCollectionChanged);
                view.Rebuild();
            });

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListView),
            propertyChanged: (b, o, n) => ((RadListView)b).Rebuild());

        private readonly VerticalStackLayout items = new VerticalStackLayout();

        public RadListView()
        {
            Content = items;
        }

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

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        private void Rebuild()
        {
            items.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource)
            {
                var view = ItemViews.Create(ItemTemplate, item, this);
                if (view != null)
                    items.Add(view);
            }
        }
    }
}

namespace Telerik.Maui.Controls.Compatibility.DataControls.ListView
{
    /// <summary>Root of a RadListView item template; RadListView shows its View.</summary>
    public class ListViewTemplateCell : ViewCell
    {
    }
}
