/*
 * Holds login state in static properties that all pages share and Helper.TryLogin fills, and opens
 * TryLoginPage inside a NavigationPage.
 */
namespace Cyronex.Volunteers.Phone;

public partial class App : Application
{
	public static bool IsRunning { get;set; }

	public static string Benutzername { get; set; }

	public static LoginInfo LoginInfo { get; set; }

	public App()
	{
		InitializeComponent();

	}

	protected override Window CreateWindow(IActivationState activationState)
	{
        return new Window(new NavigationPage(new TryLoginPage()));
	}
}
