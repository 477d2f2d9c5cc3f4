// Stand-in for ZXing.Net.MAUI.Controls: CameraBarcodeReaderView. There is no camera, so the host hands the view the
// text the camera would read (Detect); while IsDetecting it raises BarcodesDetected as the real view does.
namespace ZXing.Net.Maui.Controls;

public class CameraBarcodeReaderView : View
{
    public static readonly BindableProperty IsDetectingProperty = BindableProperty.Create(
        nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

    public event EventHandler<BarcodeDetectionEventArgs> BarcodesDetected;

    public bool IsDetecting
    {
        get => (bool)GetValue(IsDetectingProperty);
        set => SetValue(IsDetectingProperty, value);
    }

    /// <summary>What the camera reads: raises BarcodesDetected with this text while IsDetecting.</summary>
    public void Detect(string text)
    {
        if (IsDetecting)
            BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(new[] { new BarcodeResult { Value = text } }));
    }
}

public static class AppHostBuilderExtensions
{
    /// <summary>Nothing to register: the stand-in view needs no handler.</summary>
    public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
}
