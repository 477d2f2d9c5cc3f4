// Stand-in for Telerik UI for .NET MAUI: RadBarcode. It really encodes Value as a QR code (ZXing.Net) and keeps
// the modules in Modules, so a host can draw it.
using ZXing;
using ZXing.QrCode;

namespace Telerik.Maui.Controls;

public class RadBarcode : View
{
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(
        nameof(Value), typeof(string), typeof(RadBarcode),
        propertyChanged: (b, o, n) => ((RadBarcode)b).Encode());

    public static readonly BindableProperty SymbologyProperty = BindableProperty.Create(
        nameof(Symbology), typeof(Barcode.SymbologyBase), typeof(RadBarcode));

    public string Value
    {
        get => (string)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>The app only uses QRCode, and QR is what the stand-in draws.</summary>
    public Barcode.SymbologyBase Symbology
    {
        get => (Barcode.SymbologyBase)GetValue(SymbologyProperty);
        set => SetValue(SymbologyProperty, value);
    }

    /// <summary>
    /// The QR code of Value as Modules[row, column], true = dark, including the 4-module light quiet zone;
    /// null while Value is empty.
    /// </summary>
    public bool[,] Modules { get; private set; }

    private void Encode()
    {
        Modules = null;
        if (!string.IsNullOrEmpty(Value))
        {
            var matrix = new QRCodeWriter().encode(Value, BarcodeFormat.QR_CODE, 0, 0);
            Modules = new bool[matrix.Height, matrix.Width];
            for (int row = 0; row < matrix.Height; row++)
                for (int column = 0; column < matrix.Width; column++)
                    Modules[row, column] = matrix[column, row];
        }
        OnPropertyChanged(nameof(Modules));
    }
}
