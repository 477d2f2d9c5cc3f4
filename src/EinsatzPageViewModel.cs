/*
 * View model for a volunteer's shift assignment page. LoadData fetches the assignment (Einsatz)
 * and its shift team from HttpVolunteerRepository, prepares each team member for display, then
 * assigns Einsatz and Volunteers, whose setters raise change notifications for the properties
 * derived from them. The check-in properties are computed on every read from Einsatz.Eingecheckt,
 * SchichtBeginn, CheckInModus and Funktion, compared with today's date. Those getters read Einsatz
 * directly, so Einsatz must be set before they are evaluated.
 */
using Cyronex.Wpf;
using System.Threading.Tasks;

namespace Cyronex.Volunteers.Phone
{
    public class EinsatzPageViewModel : NotificationBase
    {
        /// <summary>
        /// Compared with each team member's Id in LoadData to detect whether the viewer leads this
        /// shift, so set it before calling LoadData.
        /// </summary>
        public Guid VolunteerId { get; set; }

        public string Benutzername { get; set; }

        public string? Veranstaltungslogo { get; set; }
        public string? Veranstaltungsbezeichnung { get; set; }
        public string? Veranstaltungstermin { get; set; }

        public EinsatzPageViewModel()
        {
            // An empty list lets the Team_* lists and visibility flags be read before LoadData
            // supplies data.
            Volunteers = new List<Volunteer>();
        }

        private Einsatz einsatz;
        public Einsatz Einsatz
        {
            get => einsatz;
            // CheckInButtonText is notified here rather than in UpdateCheckIn because it depends
            // only on CheckInModus and Funktion, which change with a new Einsatz but not on
            // check-in.
            set
            {
                einsatz = value;
                NotifyPropertyChanged(nameof(Einsatz));
                NotifyPropertyChanged(nameof(CheckInButtonText));
                UpdateCheckIn();
            }
        }

        public Anmeldung Anmeldung { get; set; }

        private List<Volunteer> volunteers;
        public List<Volunteer> Volunteers
        {
            get => volunteers;
            // The Team_* lists are rebuilt from this list on every read, so replacing it is what
            // refreshes them, along with the two visibility flags notified here.
            set
            {
                volunteers = value;
                NotifyPropertyChanged(nameof(Volunteers));
                NotifyPropertyChanged(nameof(IsTeam_SchichtleiterVisible));
                NotifyPropertyChanged(nameof(IsTeam_VolunteersVisible));
            }
        }

        /// <summary>
        /// Sorted by the Funktion text, then first and last name, so for example "Schichtleiter"
        /// entries come before "Volunteer" entries.
        /// </summary>
        public List<Volunteer> Team_Gesamt => Volunteers.OrderBy(x => x.Funktion).ThenBy(x => x.Vorname).ThenBy(x => x.Nachname).ToList();
        /// <summary>
        /// Exact match on the Funktion text, so members with any other value appear only in
        /// Team_Gesamt.
        /// </summary>
        public List<Volunteer> Team_Schichtleiter => Volunteers.Where(x => x.Funktion == "Schichtleiter").ToList();
        public List<Volunteer> Team_Volunteers => Volunteers.Where(x => x.Funktion == "Volunteer").ToList();

        /// <summary>
        /// Chosen in LoadData from the team size and copied onto every member.
        /// </summary>
        public int DataRowSize { get; set; }
        public bool IsImageVisible { get; set; }
        public bool IsDummyVisible { get; set; }

        private bool isSchichtleiter;
        public bool IsSchichtleiter
        {
            get => isSchichtleiter;
            set
            {
                isSchichtleiter = value;
                NotifyPropertyChanged(nameof(IsSchichtleiter));
            }
        }

        /// <summary>
        /// Call this after Einsatz.Eingecheckt changes in place; the Einsatz setter calls it for a
        /// new Einsatz. Bindings to the derived check-in properties would otherwise stay stale.
        /// </summary>
        public void UpdateCheckIn()
        {
            NotifyPropertyChanged(nameof(IsCheckInEnabled));
            NotifyPropertyChanged(nameof(ButtonColor));
            NotifyPropertyChanged(nameof(IsCheckInButtonVisible));
            NotifyPropertyChanged(nameof(IsCheckedInIconVisible));
            NotifyPropertyChanged(nameof(CheckinStatus));
            NotifyPropertyChanged(nameof(IsCancelCheckInEnabled));
        }

        /// <summary>
        /// For example, not checked in and the shift starts today at 08:00 gives true, while the
        /// same shift tomorrow gives false.
        /// </summary>
        public bool IsCheckInEnabled => !Einsatz.Eingecheckt && Einsatz.SchichtBeginn.Date == DateTime.Today.Date;

        public bool IsCancelCheckInEnabled => Einsatz.Eingecheckt && Einsatz.SchichtBeginn.Date == DateTime.Today.Date;

        public string CheckInButtonText
        {
            get
            {
                string result = "";
                // A mode not listed here yields an empty string.
                switch (Einsatz.CheckInModus)
                {
                    case CheckInModus.Volunteercenter:
                        result = "QR-Code Check In";
                        break;
                    case CheckInModus.Schichtleiter:
                        if (Einsatz.Funktion == Einsatzfunktion.Schichtleiter)
                        {
                            result = "Check In";
                        }
                        else
                        {
                            result = "QR-Code Check In";
                        }
                        break;
                    case CheckInModus.App:
                        result = "Check In";
                        break;
                }
                return result;
            }
        }
        public Color ButtonColor
        {
            get
            {
                // Follows IsCheckInEnabled, which is why UpdateCheckIn notifies ButtonColor
                // alongside it.
                if (IsCheckInEnabled)
                {
                    return (Color)App.Current.Resources["PrimaryColor"];
                }
                else
                {
                    return (Color)App.Current.Resources["DisabledColor"];
                }
            }
        }

        public bool IsCheckInButtonVisible => !Einsatz.Eingecheckt;

        public bool IsCheckedInIconVisible => Einsatz.Eingecheckt;

        public string CheckinStatus
        {
            get
            {
                string result = "";
                // A checked-in status is phrased relative to the check-in date, otherwise relative
                // to the shift start.
                if (Einsatz.Eingecheckt)
                {
                    if (Einsatz.CheckInDatum.HasValue)
                    {
                        DateTime dt = Einsatz.CheckInDatum.Value;
                        // days is check-in date minus today, so 0 means today and -1 yesterday,
                        // while anything else, such as -3, falls to the default and shows the date
                        // as dd.MM.
                        var days = (dt.Date - DateTime.Today.Date).Days;
                        switch (days)
                        {
                            case 0:
                                result = string.Format(Resources.AppResources.Du_hast_heute_um_0_Uhr_eingecheckt, dt.ToString("HH:mm"));
                                break;
                            case -1:
                                result = string.Format(Resources.AppResources.Du_hast_gestern_um_0_Uhr_eingecheckt, dt.ToString("HH:mm"));
                                break;
                            default:
                                result = string.Format(Resources.AppResources.Du_hast_am_0_um_1_Uhr_eingecheckt, dt.ToString("dd.MM."), dt.ToString("HH:mm"));
                                break;
                        }
                    }
                    else
                    {
                        // Checked in but without a recorded time, so only the bare confirmation is
                        // shown.
                        result = Resources.AppResources.Du_hast_eingecheckt;
                    }
                }
                else
                {
                    DateTime schichtbeginn = Einsatz.SchichtBeginn;
                    // Example: a shift starting in three days gives days = 3 and takes the default
                    // branch with the date; one that started yesterday gives -1, which counts as
                    // missed.
                    var days = (schichtbeginn.Date - DateTime.Today.Date).Days;
                    switch (days)
                    {
                        case 0:
                            switch (Einsatz.CheckInModus)
                            {
                                case CheckInModus.Volunteercenter:
                                    result = Resources.AppResources.Du_bist_noch_nicht_eingecheckt_Volunteer_Center;
                                    break;
                                case CheckInModus.Schichtleiter:
                                    // In Schichtleiter mode the shift leader checks in in the app,
                                    // while other volunteers are told to check in with the shift
                                    // leader.
                                    if (Einsatz.Funktion == Einsatzfunktion.Schichtleiter)
                                    {
                                        result = Resources.AppResources.Du_bist_noch_nicht_eingecheckt;
                                    }
                                    else
                                    {
                                        result = Resources.AppResources.Du_bist_noch_nicht_eingecheckt_Schichtleiter;
                                    }
                                    break;
                                case CheckInModus.App:
                                    result = Resources.AppResources.Du_bist_noch_nicht_eingecheckt;
                                    break;
                            }

                            break;
                        case 1:
                            switch (Einsatz.CheckInModus)
                            {
                                case CheckInModus.Volunteercenter:
                                    result = Resources.AppResources.Du_kannst_morgen_im_Volunteer_Center_einchecken;
                                    break;
                                case CheckInModus.Schichtleiter:
                                    if (Einsatz.Funktion == Einsatzfunktion.Schichtleiter)
                                    {
                                        result = Resources.AppResources.Du_kannst_morgen_hier_per_App_einchecken;
                                    }
                                    else
                                    {
                                        result = Resources.AppResources.Du_kannst_morgen_beim_Schichtleiter_einchecken;
                                    }
                                    break;
                                case CheckInModus.App:
                                    result = Resources.AppResources.Du_kannst_morgen_hier_per_App_einchecken;
                                    break;
                            }

                            break;
                        default:
                            if (days > 1)
                            {
                                switch (Einsatz.CheckInModus)
                                {
                                    case CheckInModus.Volunteercenter:
                                        result = string.Format(Resources.AppResources.Du_kannst_am_0_im_Volunteer_Center_einchecken, schichtbeginn.ToString("dd.MM."));
                                        break;
                                    case CheckInModus.Schichtleiter:
                                        if (Einsatz.Funktion == Einsatzfunktion.Schichtleiter)
                                        {
                                            result = string.Format(Resources.AppResources.Du_kannst_am_0_hier_per_App_einchecken, schichtbeginn.ToString("dd.MM."));
                                        }
                                        else
                                        {
                                            result = string.Format(Resources.AppResources.Du_kannst_am_0_beim_Schichtleiter_einchecken, schichtbeginn.ToString("dd.MM."));
                                        }
                                        break;
                                    case CheckInModus.App:
                                        result = string.Format(Resources.AppResources.Du_kannst_am_0_hier_per_App_einchecken, schichtbeginn.ToString("dd.MM."));
                                        break;
                                }
                            }
                            else
                            {
                                // Any negative day difference means the shift is already past
                                // without a check-in.
                                result = Resources.AppResources.Du_warst_zu_dieser_Schicht_nicht_eingecheckt;
                            }
                            break;
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// Assigns Einsatz before fetching the team because the team query uses Einsatz.SchichtId
        /// and the member loop reads Einsatz; any exception from the awaited repository calls
        /// propagates to the caller.
        /// </summary>
        public async Task<bool> LoadData(Guid einsatzId)
        {
            var rep = new HttpVolunteerRepository();

            var einsatz = await rep.Einsatz(einsatzId);
            // Only under en-US is this German phrase in Volunteerhinweis replaced with the
            // localized resource text; other cultures keep the text as delivered.
            if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
            {
                if (string.IsNullOrEmpty(einsatz.Volunteerhinweis) == false)
                {
                    einsatz.Volunteerhinweis = einsatz.Volunteerhinweis.Replace("Schichtleiter an diesem Tag", Resources.AppResources.Schichtleiter_an_diesem_Tag);
                }
            }
            Einsatz = einsatz;

            var data = await rep.Schichtteam(Einsatz.SchichtId);

            // Example: 9 members gives rows of 100 with photos; 10 or more gives rows of 50 with
            // the "blau.png" placeholder.
            DataRowSize = data.Count < 10 ? 100 : 50;
            IsImageVisible = data.Count < 10;
            IsDummyVisible = !IsImageVisible;

            var disabledColor = (Color)App.Current.Resources["DisabledColor"];
            foreach (var v in data)
            {
                // Green/red check-in markers only make sense on the shift day; on other days every
                // member gets the disabled color.
                if (Einsatz.SchichtBeginn.Date == DateTime.Today)
                {
                    v.CheckInColor = v.Eingecheckt ? Colors.Green : Colors.Red;
                }
                else
                {
                    v.CheckInColor = disabledColor;
                }

                // The viewer counts as shift leader when their own entry in the team is listed as
                // Schichtleiter.
                if (v.Funktion == "Schichtleiter" && v.Id == this.VolunteerId)
                {
                    IsSchichtleiter = true;
                }

                // Members without their own job title inherit the job title of the assignment.
                if (string.IsNullOrEmpty(v.Volunteer_Jobtitel))
                {
                    v.Volunteer_Jobtitel = Einsatz.Jobtitel;
                }

                if (v.Funktion != "Schichtleiterxxx")
                {
                    v.DataRowSize = DataRowSize;
                    v.IsImageVisible = IsImageVisible;
                    v.IsDummyVisible = IsDummyVisible;
                    v.VolunteerImage = v.IsImageVisible ? v.ImageSm : "blau.png";
                }
            }

            // A separate pass is needed because IsSchichtleiter is only settled after the first
            // loop has seen every member; a leader found late in the list must still reveal
            // earlier members' numbers.
            foreach (var v in data)
            {
                // A number is shown when the viewer is shift leader or the member is the contact
                // person matched by email, and only if a number exists.
                v.IsMobiltelefonVisible = (this.IsSchichtleiter | v.Email == Einsatz.Ansprechpartner_Email) & !string.IsNullOrEmpty(v.Mobiltelefon);
            }

            // Assigned last so the change notifications fire after every member has been prepared.
            Volunteers = data;


            return true;
        }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// True when at least one member has the matching Funktion.
        /// </summary>
        public bool IsTeam_SchichtleiterVisible => Team_Schichtleiter?.Count > 0;
        public bool IsTeam_VolunteersVisible => Team_Volunteers?.Count > 0;
    }
}
