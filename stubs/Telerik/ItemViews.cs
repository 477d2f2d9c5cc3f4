// Stand-in for Telerik UI for .NET MAUI: what the list stand-ins (RadCollectionView, RadListView, RadChat) share.
using System.Collections.Specialized;

namespace Telerik.Maui.Controls;

internal static class ItemViews
{
    /// <summary>
    /// Makes the view of one item from a template (a DataTemplateSelector picks the template for the item;
    /// a cell template gives the cell's View) with the item as BindingContext.
    /// </summary>
    public static View Create(DataTemplate template, object item, BindableObject container)
    {
        if (template is DataTemplateSelector selector)
            template = selector.SelectTemplate(item, container);
        var content = template?.CreateContent();
        var view = content is ViewCell cell ? cell.View : content as View;
        if (view != null)
            view.BindingContext = item;
        return view;
    }

    /// <summary>Moves the collection-changed handler from the old items source to the new one.</summary>
    public static void Rewatch(object oldSource, object newSource, NotifyCollectionChangedEventHandler handler)
    {
        if (oldSource is INotifyCollectionChanged oldItems)
            oldItems.CollectionChanged -= handler;
        if (newSource is INotifyCollectionChanged newItems)
            newItems.CollectionChanged += handler;
    }
}
