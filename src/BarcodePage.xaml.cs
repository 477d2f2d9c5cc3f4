/*
 * Displays the logged-in volunteer's barcode, which is the volunteer ID as text, and refreshes
 * that volunteer's logo each time the page appears.
 */
namespace Cyronex.Volunteers.Phone;

public partial class BarcodePage : ContentPage
{
	public BarcodeViewModel vm { get; set; }

	public BarcodePage()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        // The view model is rebuilt only when none exists or another volunteer has logged in.
        if (vm == null || vm.Anmeldung == null || vm.Anmeldung.VolunteerId != App.LoginInfo.Anmeldung.VolunteerId)
		{
			vm = new BarcodeViewModel()
			{
				Benutzername = App.LoginInfo.Benutzername,
				Anmeldung = App.LoginInfo.Anmeldung
			};
			BindingContext = vm;
        }
        ToolbarItems.Clear();
		vm.Anmeldung.RefreshLogo();
        base.OnAppearing();
    }
}

public class BarcodeViewModel
{
	public string Benutzername { get; set; }
	/// <summary>
	/// Anmeldung must be set before this is read.
	/// </summary>
	public string Barcode { get => Anmeldung.VolunteerId.ToString(); }
	public Anmeldung Anmeldung { get; set; }
}
