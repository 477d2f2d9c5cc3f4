/*
 * Small view whose button click raises Execute with a null string, leaving any follow-up action to
 * the subscribers.
 */
using Microsoft.Maui.Primitives;
using Cyronex.Volunteers.Phone.Resources;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Cyronex.Volunteers.Phone;

public partial class StartScanView : ContentView
{
    public event EventHandler<string>? Execute;

	public StartScanView()
	{
		InitializeComponent();
	}

    void Button_Clicked(System.Object sender, System.EventArgs e)
    {
        Execute?.Invoke(this, null);
    }
}
