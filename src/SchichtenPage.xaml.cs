/*
 * Lists the logged-in volunteer's shifts, loaded through HttpVolunteerRepository, and reloads them
 * from a button, by pull-to-refresh, or on appearing if the last successful load is over a minute
 * old. The view model is built once from App.LoginInfo on first appearance. Every reload goes
 * through Refresh, which toggles the busy indicator and panels. Tapping a shift loads its detail
 * view model before pushing EinsatzPage.
 */
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

public partial class SchichtenPage : ContentPage
{
	public SchichtenViewModel vm { get; set; }

	public SchichtenPage()
	{
		InitializeComponent();
	}

	protected override async void OnAppearing()
	{
		// vm stays null until the first appearance; later appearances reuse it.
		if (vm == null)
        {
            vm = new SchichtenViewModel();
            vm.Benutzername = App.LoginInfo.Benutzername;
            // PersonId must have a value here, because .Value throws otherwise.
            vm.PersonId = App.LoginInfo.PersonId.Value;
            vm.Anmeldung = App.LoginInfo.Anmeldung;

            await Refresh(App.LoginInfo.Anmeldung.VolunteerId);

            // BindingContext is set only after the first load attempt, so bindings start with the
            // loaded list.
            BindingContext = vm;
        }
        else if (vm.LastRefresh < DateTime.Now.AddMinutes(-1))
        {
            await Refresh(App.LoginInfo.Anmeldung.VolunteerId);
        }

        vm.Anmeldung.RefreshLogo();
        base.OnAppearing();
	}

	private async void btnRefresh_Click(object sender, EventArgs e)
	{
        var volunteerId = App.LoginInfo.Anmeldung.VolunteerId;
        await Refresh(volunteerId);
	}

    /// <summary>
    /// Shows the busy indicator while the call runs. If the repository call throws, the error is
    /// shown and the list and LastRefresh stay as they were.
    /// </summary>
    private async Task<bool> Refresh(Guid volunteerId)
    {
        BusyIndicator.IsBusy = true;
        BusyIndicator.IsVisible = true;
        var repo = new HttpVolunteerRepository();
		List<EinsatzHeader> result;
		try
		{
			result = await repo.Einsaetze(volunteerId);
		}
		catch (Exception ex)
		{
			BusyIndicator.IsBusy = false;
			BusyIndicator.IsVisible = false;
			await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
			return false;
		}

		vm.Einsaetze = result;
		BusyIndicator.IsBusy = false;
        BusyIndicator.IsVisible = false;

        // Panels switch only after a successful load, so after a failure they keep their previous
        // state.
        pnlTitel.IsVisible = vm.IsSchichtenVisible;
        pnlContent.IsVisible = vm.IsSchichtenVisible;
        pnlEmpty.IsVisible = !vm.IsSchichtenVisible;

        // Because this is set only on success, the one-minute check in OnAppearing measures from
        // the last good load.
        vm.LastRefresh = DateTime.Now;
        return true;
    }

    private async void RadListView_ItemTapped(object sender, Telerik.Maui.RadTappedEventArgs<object> e)
    {
        // A null item passes the cast and is skipped. Any other type throws here.
        var item = (EinsatzHeader)e.Data;
        if (item != null) 
        {
            var page = new EinsatzPage();

            var einsatzViewModel = new EinsatzPageViewModel()
            {
                Benutzername = vm.Benutzername,
                VolunteerId = App.LoginInfo.Anmeldung.VolunteerId,
                Veranstaltungsbezeichnung = App.LoginInfo.Anmeldung.Bezeichnung,
                Veranstaltungslogo = App.LoginInfo.Anmeldung.Logo,
                Veranstaltungstermin = App.LoginInfo.Anmeldung.Termin,
                Anmeldung = App.LoginInfo.Anmeldung
            };
            try
            {
                // On error an alert is shown and the page is not pushed.
                await einsatzViewModel.LoadData(item.Id);
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
                return;
            }


            page.vm = einsatzViewModel;
            page.BindingContext = einsatzViewModel;
            await Navigation.PushAsync(page);
        }
    }

    private async void RefreshView_Refreshing(object sender, EventArgs e)
    {
        // This is cleared whatever the outcome, because Refresh catches repository errors itself.
        vm.IsRefreshing = true;
        var volunteerId = App.LoginInfo.Anmeldung.VolunteerId;
        await Refresh(volunteerId);
        vm.IsRefreshing = false;
    }

    private async void btnVenues_Click(object sender, EventArgs e)
    {
        var page = new MapPage();
        await Navigation.PushAsync(page);
    }

    private async void btnPdf_Click(object sender, EventArgs e)
    {
        // Built from the registration's Slug and AccessCode.
        var url = $"https://shiftplanner.example/de/{App.LoginInfo.Anmeldung.Slug}/Einsatzplan/{App.LoginInfo.Anmeldung.AccessCode}";
        await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
    }
}
