using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace Cyronex.Volunteers.Phone
{
    public partial class EinsatzPage : ContentPage
    {
        public EinsatzPage()
        {
            // Builds the XAML layout; its Tapped handler must exist on this class.
            InitializeComponent();
        }
    }
}
