using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;

namespace Cyronex.Volunteers.Phone.Resources.Styles
{
    public partial class BlueTheme : ResourceDictionary
    {
        /// <summary>
        /// Builds the colour dictionary from the matching XAML; the keys must match NorlaniaTheme.
        /// </summary>
        public BlueTheme()
        {
            InitializeComponent();
        }
    }
}
