// Stand-in for Telerik UI for .NET MAUI: the event arguments of the list controls.
namespace Telerik.Maui;

/// <summary>Raised by RadCollectionView when its SelectedItem changes.</summary>
public class RadSelectionChangedEventArgs : EventArgs
{
}

/// <summary>Raised by RadCollectionView when an item is tapped; Data is the tapped item.</summary>
public class RadTappedEventArgs<T> : EventArgs
{
    public RadTappedEventArgs(T data) => Data = data;

    public T Data { get; }
}
