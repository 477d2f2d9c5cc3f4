/*
 * View model for a list of shift entries with a show-all flag, raising change notifications so
 * bound views refresh. Setting Einsaetze or ShowAlleSchichten also notifies SelectedEinsaetze,
 * which is recomputed on every read: either the whole list, or only entries whose shift starts
 * today or later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyronex.Wpf;
namespace Cyronex.Volunteers.Phone
{
    public class SchichtenViewModel : NotificationBase
    {
        private bool isRefreshing;
        private Anmeldung anmeldung;
        private List<EinsatzHeader> einsaetze;
        private bool showAlleSchichten;

        public string Benutzername { get; set; }
        public Guid PersonId { get; set; }
        public DateTime LastRefresh { get; set; }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged("IsRefreshing");
            }
        }

        public Anmeldung Anmeldung
        {
            get { return anmeldung; }
            set
            {
                anmeldung = value;
                NotifyPropertyChanged("Anmeldung");
            }
        }

        public List<EinsatzHeader> Einsaetze
        {
            get { return einsaetze; }
            set
            {
                einsaetze = value;
                NotifyPropertyChanged("Einsaetze");
                // SelectedEinsaetze is derived from this list, so bindings to it must be told to
                // re-read.
                NotifyPropertyChanged("SelectedEinsaetze");
            }
        }

        public bool ShowAlleSchichten
        {
            get { return showAlleSchichten; }
            set
            {
                showAlleSchichten = value;
                NotifyPropertyChanged("ShowAlleSchichten");
                NotifyPropertyChanged("SelectedEinsaetze");
            }
        }

        public bool IsSchichtenVisible => Einsaetze != null && Einsaetze.Count > 0;

        public List<EinsatzHeader> SelectedEinsaetze
        {
            get
            {
                // A null list is returned as is, so the filter never runs on null. Only the date
                // part is compared: a shift starting yesterday at 23:00 is dropped, while one
                // starting today at 00:30 is kept. Each filtered read builds a new list.
                if (ShowAlleSchichten || Einsaetze == null)
                    return Einsaetze;
                else
                    return Einsaetze.Where(x => x.SchichtBeginn.Date >= DateTime.Today).ToList();
            }
        }
    }
}
