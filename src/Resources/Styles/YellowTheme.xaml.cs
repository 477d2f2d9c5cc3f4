/*
 * Yellow resource dictionary; its constructor loads the XAML-defined resources through
 * InitializeComponent.
 */
namespace Cyronex.Volunteers.Phone.Resources.Styles;

public partial class YellowTheme : ResourceDictionary
{
	public YellowTheme()
	{
        InitializeComponent();
    }
}
