// Stand-in for ZXing.Net.MAUI: the arguments of CameraBarcodeReaderView.BarcodesDetected.
namespace ZXing.Net.Maui;

public class BarcodeDetectionEventArgs : EventArgs
{
    public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;

    public BarcodeResult[] Results { get; }
}

public class BarcodeResult
{
    /// <summary>The text the code holds.</summary>
    public string Value { get; init; }
}
