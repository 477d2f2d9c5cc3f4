/*
 * Code-behind for a XAML resource dictionary, whose constructor loads the entries declared in its
 * XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;

namespace Cyronex.Volunteers.Phone.Resources.Styles
{
    public partial class NorlaniaTheme : ResourceDictionary
    {
        public NorlaniaTheme()
        {
            InitializeComponent();
        }
    }
}
