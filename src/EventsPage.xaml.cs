/*
 * Shows the signed-in account's Anmeldungen and Veranstaltungen, and turns a tap on either into
 * the app's selected event. OnAppearing reads role flags from the shared App.LoginInfo, fetches
 * each list over HTTP only when its flag is set, then binds the view model. Each tap handler
 * overwrites the event fields of App.LoginInfo and links the matching entry from the other list
 * when the account has both roles. It then stores the choice in Preferences, sets a theme and
 * replaces the main page with a new shell.
 */
namespace Cyronex.Volunteers.Phone;

using System;
using System.Linq;
using System.Net.Http;

using Cyronex.Volunteers.Phone.Resources;

using Telerik.Maui;
using Telerik.Maui.Controls;

public partial class EventsPage : ContentPage
{
    public EventsViewModel vm { get; set; }

    public EventsPage()
    {
        vm = new EventsViewModel();

        Title = AppResources.MainPage_ShowPersonView_Meine_Events;

        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        vm.Benutzername = App.LoginInfo.Benutzername;

        vm.IsVolunteer = App.LoginInfo.IsVolunteer;
        vm.IsUser = App.LoginInfo.IsUser;

        // PersonId.Value throws when PersonId is null, so a volunteer login must carry a person
        // id.
        if (vm.IsVolunteer)
        {
            vm.PersonId = App.LoginInfo.PersonId.Value;

            var personRepository = new HttpPersonRepository();
            vm.Anmeldungen = await personRepository.Anmeldungen(vm.PersonId);
        }

        if(vm.IsUser)
        {
            var accountRepository = new HttpAccountRepository();
            vm.Veranstaltungen = await accountRepository.Veranstaltungen(App.LoginInfo.Email);
        }

        // The binding is set only after both awaits finish, so an exception from either request
        // skips binding.
        this.BindingContext = vm;

        base.OnAppearing();
    }

    private void Anmeldungen_ItemTapped(object sender, RadTappedEventArgs<object> e)
    {
        var anmeldung = (Anmeldung)e.Data;

        App.LoginInfo.VeranstaltungId = anmeldung.VeranstaltungId;
        App.LoginInfo.Anmeldung = anmeldung;
        App.LoginInfo.Accessmodus = Accessmodus.Volunteer;
        // Clears fields from any earlier selection, so a volunteer with no matching user access
        // keeps no stale Eventzugriff or BenutzerId.
        App.LoginInfo.Eventzugriff = null;
        App.LoginInfo.IsUserAndVolunteerForSelectedEvent = false;
        App.LoginInfo.BenutzerId = null;

        if (vm.IsUser)
        {
            // Veranstaltungen is loaded only when IsUser is set, which is why this lookup sits
            // behind the same flag.
            var eventzugriff = vm.Veranstaltungen.FirstOrDefault(x => x.VeranstaltungId == anmeldung.VeranstaltungId);

            if (eventzugriff != null)
            {
                App.LoginInfo.Eventzugriff = eventzugriff;
                App.LoginInfo.IsUserAndVolunteerForSelectedEvent = true;
                App.LoginInfo.BenutzerId = eventzugriff.BenutzerId;
            }
        }

        Preferences.Set("VeranstaltungId", anmeldung.VeranstaltungId.ToString());
        Preferences.Set("Access", "Volunteer");

        Helper.SetTheme(anmeldung.Theme);

        Application.Current!.MainPage = new AppShell();
    }

    private void Veranstaltungen_ItemTapped(object sender, RadTappedEventArgs<object> e)
    {
        var eventzugriff = (Eventzugriff)e.Data;

        App.LoginInfo.VeranstaltungId = eventzugriff.VeranstaltungId;
        App.LoginInfo.Eventzugriff = eventzugriff;
        App.LoginInfo.Accessmodus = Accessmodus.User;
        App.LoginInfo.BenutzerId = eventzugriff.BenutzerId;
        App.LoginInfo.Anmeldung = null;
        App.LoginInfo.IsUserAndVolunteerForSelectedEvent = false;

        if (vm.IsVolunteer)
        {
            var anmeldung = vm.Anmeldungen.FirstOrDefault(x => x.VeranstaltungId == eventzugriff.VeranstaltungId);

            if (anmeldung != null)
            {
                App.LoginInfo.Anmeldung = anmeldung;
                App.LoginInfo.IsUserAndVolunteerForSelectedEvent = true;
            }
        }

        Preferences.Set("VeranstaltungId", eventzugriff.VeranstaltungId.ToString());
        Preferences.Set("Access", "User");

        // Unlike the volunteer path, this uses a fixed theme instead of the event's own theme.
        Helper.SetTheme(Theme.Norlania);

        Application.Current!.MainPage = new AdminShell();
    }
}
