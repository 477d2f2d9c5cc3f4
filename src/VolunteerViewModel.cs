/*
 * Holds what the volunteer start page binds to: the user, the current registration and assignment,
 * the news, the unread-message count and the refresh flag. The computed texts Einsatztext,
 * Nachrichtentext and IsEinsatzVorhanden have no setters of their own. Instead, the setters of the
 * fields they read also announce them, so their bindings update together. Plain auto-properties
 * such as Benutzername, PersonId and LastRefresh raise no notice when set.
 */
using Cyronex.Volunteers.Phone.Models;
using Cyronex.Volunteers.Phone.Resources;
using Cyronex.Wpf;
using System;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// State for the volunteer start page. LastRefresh drives the one-minute reload rule in VolunteerPage.
    /// </summary>
    public class VolunteerViewModel : NotificationBase
    {
        Anmeldung anmeldung;
        Einsatz einsatz;
        List<News> news;
        int messages;
        bool isRefreshing;

        public string Benutzername { get; set; }
        public Guid PersonId { get; set; }
        public bool IsUserAndVolunteerForSelectedEvent { get; set; }
        public DateTime LastRefresh { get; set; }

        /// <summary>
        /// The URL is rebuilt from PersonId on every read. Setting PersonId announces nothing, so
        /// RefreshImageSm is what makes a bound image load the new address.
        /// </summary>
        public string ImageSm { get { return $"https://portal.example/de/person/ImageSm/{PersonId.ToString()}"; } }

        public void RefreshImageSm()
        {
            NotifyPropertyChanged(nameof(ImageSm));
        }

        public Anmeldung Anmeldung
        {
            get { return anmeldung; }
            set
            {
                anmeldung = value;
                NotifyPropertyChanged(nameof(Anmeldung));
            }
        }

        public Einsatz Einsatz
        {
            get { return einsatz; }
            set
            {
                einsatz = value;
                NotifyPropertyChanged(nameof(Einsatz));
                NotifyPropertyChanged(nameof(Einsatztext));
                NotifyPropertyChanged(nameof(IsEinsatzVorhanden));
            }
        }

        public bool IsEinsatzVorhanden => einsatz != null;

        /// <summary>
        /// Today, tomorrow or the date of the current or next shift; without one, that there is none.
        /// </summary>
        public string Einsatztext
        {
            get
            {
                if (einsatz == null)
                    return AppResources.Aktuell_hast_Du_keinen_Einsatz;
                // Only the date part is compared, so a shift at 23:30 today still gives the today
                // text and one at 00:15 tomorrow gives the tomorrow text. Every other date,
                // including past ones, falls through to the dd.MM.yyyy text below.
                if (einsatz.SchichtBeginn.Date == DateTime.Today)
                    return AppResources.Du_hast_heute_einen_Einsatz;
                if (einsatz.SchichtBeginn.Date == DateTime.Today.AddDays(1))
                    return AppResources.Du_hast_morgen_einen_Einsatz;
                return string.Format(AppResources.Du_hast_am__0__Deinen_nächsten_Einsatz, einsatz.SchichtBeginn.ToString("dd.MM.yyyy"));
            }
        }

        public List<News> News
        {
            get { return news; }
            set
            {
                news = value;
                NotifyPropertyChanged(nameof(News));
            }
        }

        /// <summary>
        /// Number of unread messages.
        /// </summary>
        public int Messages
        {
            get { return messages; }
            set
            {
                messages = value;
                NotifyPropertyChanged(nameof(Messages));
                NotifyPropertyChanged(nameof(Nachrichtentext));
            }
        }

        public string Nachrichtentext => Helper.GetNachrichtentext(messages);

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
}
