/*
 * Green resource dictionary; its constructor loads the XAML-defined resources through
 * InitializeComponent.
 */
namespace Cyronex.Volunteers.Phone.Resources.Styles;

public partial class GreenTheme : ResourceDictionary
{
	public GreenTheme()
	{
		InitializeComponent();
	}
}
