// Stand-in for Microsoft.Maui.Controls.Maps: Map and Pin. Drawing a map is a platform renderer's work, so the
// Map keeps its region and pins for a host to list.
using System.Collections.ObjectModel;
using Microsoft.Maui.Maps;

namespace Microsoft.Maui.Controls.Maps;

public class Map : View
{
    public Map()
    {
    }

    public Map(MapSpan region)
    {
        VisibleRegion = region;
    }

    public MapSpan VisibleRegion { get; }

    public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
}

public class Pin : Element
{
    public string Label { get; set; }

    public string Address { get; set; }

    public PinType Type { get; set; }

    public Location Location { get; set; }
}

public enum PinType
{
    Generic, Place, SavedPin, SearchResult
}
