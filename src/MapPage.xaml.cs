/*
 * Shows the volunteer's assignment locations and the volunteer center as pins on a map. On first
 * appearance it creates a MapViewModel and refreshes; later appearances refresh only when the last
 * successful refresh is more than a minute old. Refresh loads the assignments and collects one
 * PinInfo per distinct location text. ShowMap then geocodes the pins and replaces the page content
 * with a new Map.
 */
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using Cyronex.Volunteers.Phone.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyronex.Volunteers.Phone
{
    public partial class MapPage : ContentPage
    {
        #region Properties

        public MapViewModel vm { get; set; }
        public string Adresse { get; set; }
        public List<PinInfo> Pins { get; set; }
        /// <summary>
        /// Width and height of the initial map span in degrees; Refresh sets it to 0.2 before
        /// building the map.
        /// </summary>
        public double Degrees { get; set; }

        #endregion


        #region Constructor

        public MapPage()
        {
            Pins = new List<PinInfo>();
            Degrees = 0.1;
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
        }

        #endregion


        #region Methods

        protected override async void OnAppearing()
        {
            if (vm == null)
            {
                vm = new MapViewModel();
                vm.Benutzername = Microsoft.Maui.Storage.Preferences.Get("Benutzername", "");
                vm.Anmeldung = App.LoginInfo.Anmeldung;
                await Refresh();
                base.OnAppearing();
                return;
            }
            // LastRefresh is set only after a successful load, so after a failed one the next
            // appearance tries again.
            if (vm.LastRefresh < DateTime.Now.AddMinutes(-1))
            {
                await Refresh();
            }
        }

        async Task<bool> Refresh()
        {
            HttpVolunteerRepository repo = new HttpVolunteerRepository();
            try
            {
                vm.Einsaetze = await repo.Einsaetze(App.LoginInfo.Anmeldung.VolunteerId);
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
                return false;
            }
            Pins.Clear();
            List<string> pinnedAddresses = new List<string>();
            foreach (EinsatzHeader header in vm.Einsaetze)
            {
                // Entries missing a location or venue are skipped, and a location already pinned
                // is not pinned twice; Lage is the geocoded address and Venue the label.
                if (!pinnedAddresses.Contains(header.Lage) & !String.IsNullOrEmpty(header.Venue) & !String.IsNullOrEmpty(header.Lage))
                {
                    pinnedAddresses.Add(header.Lage);
                    AddPin(header.Lage, header.Venue);
                }
            }
            if (!String.IsNullOrEmpty(App.LoginInfo.Anmeldung.Lage_Volunteercenter))
            {
                // The center is added last, so it decides where the map is centred only when no
                // assignment produced a pin.
                if (!pinnedAddresses.Contains(App.LoginInfo.Anmeldung.Lage_Volunteercenter))
                {
                    pinnedAddresses.Add(App.LoginInfo.Anmeldung.Lage_Volunteercenter);
                    AddPin(App.LoginInfo.Anmeldung.Lage_Volunteercenter, "Volunteer Center");
                }
            }
            Degrees = 0.2;
            // ShowMap is not awaited, so LastRefresh is set and true returned before the map is
            // built.
            ShowMap();
            vm.LastRefresh = DateTime.Now;
            return true;
        }

        /// <summary>
        /// Returns null when geocoding finds no match for the address or fails (e.g. offline).
        /// </summary>
        public async Task<Location> GetLocation(string address)
        {
            try
            {
                var locations = await Geocoding.Default.GetLocationsAsync(address);
                return locations.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }


        public async Task<Microsoft.Maui.Controls.Maps.Map> GetMap(List<PinInfo> pins)
        {
            // Centers the map on the first pin's address, so pin order decides the initial view; a
            // pin whose address is not found is left out.
            if(pins.Count == 0) { return null; }

            // The first pin is geocoded here and again in the loop below.
            var location = await GetLocation(pins[0].Address);

            // Without a location for the first pin the map opens in its default view.
            var map = location != null ? new Microsoft.Maui.Controls.Maps.Map(new MapSpan(location, Degrees, Degrees)) : new Microsoft.Maui.Controls.Maps.Map();


            foreach (PinInfo pinInfo in pins)
            {
                location = await GetLocation(pinInfo.Address);
                if (location == null)
                    continue;
                var pin = new Pin
                {
                    Label = pinInfo.Label,
                    Type = PinType.Place,
                    Location = location
                };
                map.Pins.Add(pin);
            }
            return map;
        }

        public async void ShowMap()
        {
            if (Pins.Count == 0)
            {
                // The fallback pin keeps the list non-empty, so GetMap never returns null from
                // this call.
                Pins.Add(new PinInfo() { Address = "Kaiserslautern, Deutschland", Label = "Norlania.de" });
            }
            var map = await GetMap(Pins);
            // The whole page content is replaced by the new map on each call.
            Content = map;
        }

        public void AddPin(string address, string label)
        {
            Pins.Add(new PinInfo() { Address = address, Label = label });
        }
        #endregion
    }
}
