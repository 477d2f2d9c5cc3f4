/*
 * Shows a volunteer's start page and keeps it current. On its first appearance the page builds its
 * view model from the global login info and loads the start-page data before binding. Later
 * appearances reload only if the last successful load is more than a minute old. Pull-to-refresh
 * also reloads the data. The remaining handlers open follow-up pages, shell routes or browser
 * links from the same login info, and one handler swaps the whole app to the user shell.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Models;
using Cyronex.Volunteers.Phone.Resources;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Cyronex.Volunteers.Phone
{
    public partial class VolunteerPage : ContentPage
    {
        /// <summary>
        /// Public and settable; when it is still null at appearance, OnAppearing creates and fills
        /// it, so a view model set from outside skips that setup.
        /// </summary>
        public VolunteerViewModel vm { get; set; }

        public VolunteerPage()
        {
            InitializeComponent();

        }

        protected override async void OnAppearing()
        {
            if (vm == null)
            {
                // The view model must exist before LoadData runs, because LoadData writes into vm
                // and vm.Anmeldung; BindingContext is assigned only after the first load finishes.
                vm = new VolunteerViewModel();
                vm.Benutzername = App.LoginInfo.Benutzername;
                // Requires the login info to carry a PersonId, since Value on an empty Nullable
                // throws.
                vm.PersonId = App.LoginInfo.PersonId.Value;
                vm.Anmeldung = App.LoginInfo.Anmeldung;
                vm.IsUserAndVolunteerForSelectedEvent = App.LoginInfo.IsUserAndVolunteerForSelectedEvent;   
                await LoadData(App.LoginInfo.Anmeldung.VolunteerId);
                BindingContext = vm;

            }
            else
            {
                // Example: with LastRefresh at 10:00:00, appearing at 10:00:45 keeps the data,
                // while appearing at 10:01:30 reloads it.
                if (vm.LastRefresh < DateTime.Now.AddMinutes(-1)) 
                {
                    await LoadData(App.LoginInfo.Anmeldung.VolunteerId);
                }
            }
            // Failures while refreshing the images are swallowed, so the gesture and panel setup
            // below still runs.
            try
            {
                vm.RefreshImageSm();
                vm.Anmeldung.RefreshLogo();  
            }
            catch (Exception)
            {

            }

            // The method group resolves to the TappedEventArgs overload further down, because its
            // parameter types match the Tapped event exactly.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;

            // OnAppearing runs on every appearance, so clearing first keeps a single tap handler
            // on the panel instead of adding one each time.
            pnlEinsatzinfo.GestureRecognizers.Clear();
            pnlEinsatzinfo.GestureRecognizers.Add(tapGestureRecognizer);


            // Visibility depends only on the German handbook link, not on the English one.
            pnlVolunteerhandbuch.IsVisible = !string.IsNullOrEmpty(vm.Anmeldung.Volunteerhandbuch);

            base.OnAppearing();
        }

        #region Methods
        private void Tap_Tapped(object sender, TappedEventArgs e)
        {
        }
        /// <summary>
        /// Fetches the start-page DTO and copies its fields into the view model. An exception from
        /// that fetch is shown as an alert and treated like a null DTO. Returns true only when the
        /// data was applied.
        /// </summary>
        public async Task<bool> LoadData(Guid volunteerId)
        {
            HttpVolunteerRepository repository = new HttpVolunteerRepository();
            StartseiteDto dto = null;
            try
            {
                dto = await repository.GetStartseiteDto(volunteerId);
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
            }
            // A null DTO (also when the server cannot be reached) leaves the page state as it was,
            // including LastRefresh. The next appearance then retries the load, and the method
            // returns false.
            if (dto != null)
            {
                vm.Anmeldung.Fachbereich = dto.Fachbereich;
                vm.Anmeldung.Status = dto.Status;
                vm.Einsatz = dto.Einsatz;
                // Called outside the try, so an exception here reaches the caller. The culture
                // name, e.g. "de-DE", selects the language of the news.
                vm.News = await repository.GetTopNews(volunteerId, Thread.CurrentThread.CurrentCulture.Name);
                vm.Messages = dto.Messages;
                // Example: 0 messages hides the panel, 3 shows it.
                pnlMessages.IsVisible = dto.Messages > 0;                               
                pnlSchichtleiterCheckin.IsVisible = dto.IsSchichtleiterCheckin;
                // Set only on success, which drives the one-minute check in OnAppearing.
                vm.LastRefresh = DateTime.Now;
                // The badge reset runs only on Android and only after a successful load.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    Helper_Android.ResetBadgeNumber();
                }
                return true;
            }
            return false;
        }
        #endregion Methods

        private async void btnErfassung_Click(object sender, EventArgs e)
        {
            ScanPage page = new ScanPage();
            await Navigation.PushAsync(page);
        }

        private async void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // IsRefreshing is set back to false even when LoadData returns false.
            vm.IsRefreshing = true;
            await LoadData(App.LoginInfo.Anmeldung.VolunteerId);
            vm.IsRefreshing = false;
        }

        private async void Schichtplan_Clicked(object sender, EventArgs e)
        {
            // The "//" prefix makes this an absolute Shell route.
            await Shell.Current.GoToAsync("//schichten");
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the chat with the central office: partner ids are Guid.Empty and the message type
        /// is Zentrale. InitChat runs after the page has been pushed, and the reset request for
        /// this event and volunteer is sent only after that.
        /// </summary>
        private async void btnVolunteerCenter_Click(object sender, EventArgs e)
        {
            ChatPage page = new ChatPage();
            ChatViewModel chatViewModel = new ChatViewModel();
            chatViewModel.MessageTyp = MessageTyp.Zentrale;
            chatViewModel.Titel = "Volunteer Center";
            chatViewModel.VeranstaltungId = App.LoginInfo.Anmeldung.VeranstaltungId;
            chatViewModel.VolunteerId = App.LoginInfo.Anmeldung.VolunteerId;
            chatViewModel.VolunteerName = App.LoginInfo.Anmeldung.VolunteerId.ToString();
            chatViewModel.PartnerId = Guid.Empty;
            chatViewModel.PartnerPersonId = Guid.Empty;
            chatViewModel.PartnerName = "Volunteer Center";
            chatViewModel.Absendername = App.LoginInfo.Benutzername;
            chatViewModel.PersonId = vm.PersonId;
            page.vm = chatViewModel;
            page.BindingContext = chatViewModel;
            await Navigation.PushAsync(page);
            page.InitChat();
            HttpMessengerRepository repository = new HttpMessengerRepository();
            ChatResetRequest request = new ChatResetRequest()
            {
                VeranstaltungId = App.LoginInfo.Anmeldung.VeranstaltungId,
                Typ = MessageTyp.Zentrale,
                VolunteerId = App.LoginInfo.Anmeldung.VolunteerId
            };
            await repository.Reset(request);
        }

        private async void Shellcommand_Tapped(object sender, EventArgs e)
        {
            // The route comes from the gesture's parameter, so the sender must be a tap gesture
            // whose parameter is set; "schichten" becomes "//schichten".
            var route = ((TappedEventArgs)e).Parameter.ToString();
            await Shell.Current.GoToAsync("//" + route);
        }
        private async void Venues_Tapped(object sender, EventArgs e)
        {
        }


        private async void Faq_Tapped(object sender, EventArgs e)
        {
            // SystemPreferred lets the platform choose an in-app browser where one is available.
            await Browser.OpenAsync("https://norlania.example/de/Home/App", BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Builds the assignment view model from the login info and loads it before navigation. If
        /// the load throws, the alert is shown and the user stays on this page.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            EinsatzPage page = new EinsatzPage();
            EinsatzPageViewModel einsatzViewModel = new EinsatzPageViewModel()
            {
                Benutzername = vm.Benutzername,
                VolunteerId = App.LoginInfo.Anmeldung.VolunteerId,
                Veranstaltungsbezeichnung = App.LoginInfo.Anmeldung.Bezeichnung,
                Veranstaltungslogo = App.LoginInfo.Anmeldung.Logo,
                Veranstaltungstermin = App.LoginInfo.Anmeldung.Termin,
                Anmeldung = App.LoginInfo.Anmeldung
            };
  
            // LoadData sets Einsatz to null when there is no current assignment: nothing to open.
            // The assignment data is loaded before the page is pushed, so the page first appears
            // already filled.
            if (vm.Einsatz == null)
                return;
            try
            {
                await einsatzViewModel.LoadData(vm.Einsatz.Id);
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

        private async void btnVolunteerhandbuch_Clicked(object sender, EventArgs e)
        {
            // The language comes from the stored preference, which defaults to "de-DE"; any other
            // value, e.g. "en-US", selects the English handbook link.
            string lang = Preferences.Get("Language", "de-DE");
            string url;
            if (lang == "de-DE")
            {
                url = App.LoginInfo.Anmeldung.Volunteerhandbuch;
            }
            else
            {
                url = App.LoginInfo.Anmeldung.Volunteerhandbuch_EN;
            }
            // An empty or missing link for the chosen language makes the button do nothing.
            if (!string.IsNullOrEmpty(url))
            {
                await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
            }
        }

        /// <summary>
        /// The news page loads its data before it is pushed. On an exception only the alert is
        /// shown and no navigation happens.
        /// </summary>
        private async void btnNews_Clicked(object sender, EventArgs e)
        {
            NewsPage page = new NewsPage();
            NewsViewModel newsViewModel = new NewsViewModel();
            page.vm = newsViewModel;
            page.BindingContext = newsViewModel;
            try
            {
                await page.LoadData(App.LoginInfo.Anmeldung.VolunteerId);
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
                return;
            }
            await Navigation.PushAsync(page);
        }

        /// <summary>
        /// Acts only for a person who is both a user and a volunteer for the selected event;
        /// otherwise the click does nothing.
        /// </summary>
        private void btnChangeProfile_Click(object sender, EventArgs e)
        {
            if (App.LoginInfo.IsUserAndVolunteerForSelectedEvent)
            {
                Helper.SetTheme(Theme.Norlania);
                App.LoginInfo.Accessmodus = Accessmodus.User;
                // Persisting the access mode keeps the choice for later app starts; replacing
                // MainPage with a new AdminShell discards the current navigation stack, this page
                // included.
                Preferences.Set("Access", "User");
                Application.Current.MainPage = new AdminShell();

            }
        }
    } 
}
