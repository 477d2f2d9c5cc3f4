/*
 * Acts as the app's navigation shell. Each time it appears, it applies the saved language to the
 * current thread's culture and enables the handbook entry when the login data holds a handbook
 * link. Menu handlers either clear stored login data and return to the login page, swap the app's
 * main page, or open web pages in the system browser.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System.Globalization;

namespace Cyronex.Volunteers.Phone
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            RegisterRoutes();
        }

        protected override void OnAppearing()
        {
            // "de-DE" is used when no language has been saved, and both cultures are set so that
            // number and date formatting and localized resources follow the same choice.
            var language = Preferences.Get("Language", "de-DE");
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);

            pnlVolunteerhandbuch.IsEnabled = !String.IsNullOrEmpty(App.LoginInfo.Anmeldung.Volunteerhandbuch);

            base.OnAppearing();
        }

        private void RegisterRoutes()
        {
            Routing.RegisterRoute("venues", typeof(MapPage));
        }

        /// <summary>
        /// Logs out by removing the stored email, the password in secure storage, the event id and
        /// the access value, then navigating to the login page by absolute route.
        /// </summary>
        private async void OnMenuItemClicked(object sender, EventArgs e)
        {
            Preferences.Remove("Email");
            SecureStorage.Default.Remove("Password");
            Preferences.Remove("VeranstaltungId");
            Preferences.Remove("Access");
            await Current.GoToAsync("//LoginPage");
        }

        private async void MeineDaten_Clicked(object sender, EventArgs e)
        {
            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync($"https://norlania.example/de/{App.LoginInfo.Anmeldung.Slug}/Volunteer/Volunteerdetails/{App.LoginInfo.Anmeldung.AccessCode}", Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred);
        }

        private void Events_Clicked(object sender, EventArgs e)
        {
            // Replaces the application's whole main page, so this shell stops being the root page.
            Microsoft.Maui.Controls.Application.Current.MainPage = new EventsPage();
        }

        private async void Faq_Clicked(object sender, EventArgs e)
        {
            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync("https://norlania.example/de/Home/App", Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred);
        }

        private async void Datenschutz_Clicked(object sender, EventArgs e)
        {
            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync("https://norlania.example/privacy.html", Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred);
        }

        private async void Volunteerhandbuch_Clicked(object sender, EventArgs e)
        {
            string url;
            // Only the exact value "de-DE" selects the German handbook; any other language gets
            // the English one.
            if (Preferences.Get("Language", "de-DE") == "de-DE")
                url = App.LoginInfo.Anmeldung.Volunteerhandbuch;
            else
                url = App.LoginInfo.Anmeldung.Volunteerhandbuch_EN;

            // An empty link for the chosen language does nothing, with no message.
            if (!String.IsNullOrEmpty(url))
                await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url, Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred);
        }
    }
}
