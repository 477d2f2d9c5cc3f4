/*
 * Resource dictionary named SkiWM2025Theme, unlike the SkiWM2025 Theme member; its constructor
 * loads the XAML.
 */
namespace Cyronex.Volunteers.Phone.Resources.Styles;

public partial class SkiWM2025Theme : ResourceDictionary
{
	public SkiWM2025Theme()
	{
		InitializeComponent();
	}
}
