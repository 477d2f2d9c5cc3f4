/*
 * One event that a user account may access. Helper.TryLogin matches it by VeranstaltungId and
 * copies its BenutzerId into LoginInfo. Logo and Termin are derived as in Anmeldung, and
 * RefreshLogo re-announces Logo because changes to Slug are not announced.
 */
using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone
{
    public class Eventzugriff : NotificationBase
    {
        public Guid BenutzerId { get; set; }
        public Guid VeranstaltungId { get; set; }
        public string Slug { get; set; }
        public string Veranstaltungsbezeichnung { get; set; }
        public DateTime Veranstaltungsbeginn { get; set; }
        public DateTime Veranstaltungsende { get; set; }


        public string Logo
        {
            get
            {
                return $"https://portal.example/xFiles/Events/{Slug}.jpg";
            }
        }

        public void RefreshLogo()
        {
            NotifyPropertyChanged(nameof(Logo));
        }

        public string Termin
        {
            get
            {
                return $"{Veranstaltungsbeginn.ToString("dd.MM.")}-{Veranstaltungsende.ToString("dd.MM.yyyy")}";
            }
        }
    }
}
