/*
 * Holds the state MapPage shows and refreshes: the login data, the loaded assignments and a
 * refresh flag, which raise notifications, plus plain properties for user name, person id and the
 * last refresh time.
 */
using Microsoft.Maui.Controls.Maps;
using Cyronex.Wpf;
using System;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone
{
    public class MapViewModel:NotificationBase
    {
        Anmeldung anmeldung;
        List<EinsatzHeader> einsaetze;
        bool isRefreshing;

        public string Benutzername { get; set; }
        public Guid PersonId { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue; MapPage compares it with the current time to throttle
        /// refreshes.
        /// </summary>
        public DateTime LastRefresh { get; set; }



        /// <summary>
        /// Both derived values are rebuilt from PersonId on each read and raise no notification of
        /// their own.
        /// </summary>
        public string ImageSm { get { return $"https://portal.example/de/person/ImageSm/{PersonId.ToString()}"; } }
        public string Barcode { get { return PersonId.ToString(); } }

        public Anmeldung Anmeldung
        {
            get { return anmeldung; }
            set
            {
                anmeldung = value;
                NotifyPropertyChanged(nameof(Anmeldung));
            }
        }

        public List<EinsatzHeader> Einsaetze
        {
            get
            {
                return einsaetze;
            }
            set
            {
                einsaetze = value;
                NotifyPropertyChanged(nameof(Einsaetze));

            }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged(nameof(IsRefreshing));
            }
        }

    }
    public class PinInfo
    { 
        public string Address { get; set; }
        public string Label { get; set; }
    }
}
