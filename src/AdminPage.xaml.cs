/*
 * Shows an admin start page for the signed-in user's event. Each time it appears, it copies login
 * state into a fresh AdminViewModel, fetches top news for the event in the current culture, and
 * only then binds the model. Its buttons open a pre-filled news page or a scan page, or switch the
 * app to volunteer mode.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Models;
using System.Diagnostics.CodeAnalysis;

namespace Cyronex.Volunteers.Phone
{
    public partial class AdminPage : ContentPage
    {
        public AdminViewModel vm { get; set; }

        public AdminPage()
        {
            InitializeComponent();

        }

        protected override async void OnAppearing()
        {
            vm = new AdminViewModel();
            vm.Benutzername = App.LoginInfo.Benutzername;
            // BenutzerId must hold a value here, because reading Value on an empty nullable throws
            // before any data loads.
            vm.BenutzerId = App.LoginInfo.BenutzerId.Value;
            vm.Eventzugriff = App.LoginInfo.Eventzugriff;
            vm.IsUserAndVolunteerForSelectedEvent =
                App.LoginInfo.IsUserAndVolunteerForSelectedEvent;

            await LoadData();
            // The model is bound only after the await, so the view never shows it before News and
            // LastRefresh are set.
            this.BindingContext = vm;

            try
            {
                // Any exception from the logo refresh is swallowed, so the page still finishes
                // appearing.
                vm.Eventzugriff.RefreshLogo();
            }
            catch
            {

            }
            base.OnAppearing();
        }

        public async Task<bool> LoadData()
        {
            var newsRepository = new HttpNewsRepository();
            var lang = Thread.CurrentThread.CurrentCulture.Name;
            vm.News = await newsRepository.GetTopNews(App.LoginInfo.VeranstaltungId, lang);
            vm.LastRefresh = DateTime.Now;
            return true;
        }

        private async void btnNews_Clicked(object sender, EventArgs e)
        {
            NewsPage page = new NewsPage();
            NewsViewModel newsViewModel = new NewsViewModel();
            page.vm = newsViewModel;
            page.BindingContext = newsViewModel;
            // The news page's data is loaded before the push, so it appears already filled.
            await page.LoadAdminData();
            await Navigation.PushAsync(page);

        }

        private async void btnErfassung_Click(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ScanPage());

        }

        private void btnChangeProfile_Click(object sender, EventArgs e)
        {

            if (App.LoginInfo.IsUserAndVolunteerForSelectedEvent)
            {
                Helper.SetTheme(App.LoginInfo.Anmeldung.Theme);
                App.LoginInfo.Accessmodus = Accessmodus.Volunteer;
                // The preference keeps volunteer mode for later sessions, and the new AppShell
                // replaces the whole navigation stack.
                Preferences.Set("Access", "Volunteer");
                Application.Current.MainPage = new AppShell();

            }

        }
    }
}
