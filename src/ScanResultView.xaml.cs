using System;

namespace Cyronex.Volunteers.Phone;
public partial class ScanResultView : ContentView
{
    public event EventHandler Execute;
    public ScanResultView()
    {
        this.InitializeComponent();
    }

    private void btnOk_Clicked(object sender, EventArgs e)
    {
        // Passes null instead of EventArgs, so handlers must not read e; ?. skips raising with no
        // subscribers.
        this.Execute?.Invoke(this, null);
    }
}
