/*
 * Wraps a content view whose button handler republishes itself as the view's own Execute event for
 * containing pages.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Cyronex.Volunteers.Phone
{
    public partial class BarcodeNotFoundView:ContentView
    {
        public event EventHandler Execute;

        public BarcodeNotFoundView()
        {
            this.InitializeComponent();
        }

        private void btnExecute(System.Object sender, System.EventArgs e)
        {
            // Nothing is raised when there are no subscribers; handlers receive null rather than
            // EventArgs.Empty.
            this.Execute?.Invoke(this, null);
        }
    }
}
