/*
 * Red resource dictionary; its constructor loads the XAML-defined resources through
 * InitializeComponent.
 */
namespace Cyronex.Volunteers.Phone.Resources.Styles;

public partial class RedTheme : ResourceDictionary
{
	public RedTheme()
	{
		InitializeComponent();
	}
}
