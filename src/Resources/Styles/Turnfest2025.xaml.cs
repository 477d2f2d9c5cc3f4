/*
 * Resource dictionary named Turnfest2025Theme, unlike the Turnfest2025 Theme member; its
 * constructor loads the XAML.
 */
namespace Cyronex.Volunteers.Phone.Resources.Styles;

public partial class Turnfest2025Theme : ResourceDictionary
{
	public Turnfest2025Theme()
	{
		InitializeComponent();
	}
}
