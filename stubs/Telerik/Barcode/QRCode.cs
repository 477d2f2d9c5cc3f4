// Stand-in for Telerik UI for .NET MAUI: the barcode symbology types RadBarcode.Symbology takes.
namespace Telerik.Maui.Controls.Barcode;

public enum SizingMode
{
    Stretch, Snap, Manual
}

public abstract class SymbologyBase : BindableObject
{
    public SizingMode SizingMode { get; set; }
}

public class QRCode : SymbologyBase
{
}
