/*
 * Wraps a barcode scanner view: the first detection raises Scanned with its first result's value,
 * and the cancel button raises Cancelled with a null string.
 */
using ZXing.Net.Maui;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

public partial class ScanView : ContentView
{
    public event EventHandler<string>? Scanned;
    public event EventHandler<string>? Cancelled;


    public ScanView()
    {
        InitializeComponent();
    }

    void btnCancel(System.Object sender, System.EventArgs e)
    {
        Cancelled?.Invoke(this, null);
    }

    void ZXingScannerView_BarcodesDetected(System.Object sender, ZXing.Net.Maui.BarcodeDetectionEventArgs e)
    {
        if (ZXingScannerView.IsDetecting)
        {
            // Switching detection off first makes later callbacks skip this block, so Scanned
            // fires once until IsDetecting is turned back on.
            ZXingScannerView.IsDetecting = false;

            Device.BeginInvokeOnMainThread(() =>
            {
                Scanned?.Invoke(this, e.Results[0].Value);
            });
        }
    }

}
