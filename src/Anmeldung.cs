/*
 * Holds one registration of the signed-in volunteer for an event and derives display values from
 * it: a status text localized through Helper, a logo address built from Slug, a date range,
 * barcode text and badge visibility. Only Status and Fachbereich announce their changes through
 * NotifyPropertyChanged. The other properties change silently, so RefreshLogo must be called after
 * Slug changes for a bound logo to update. Helper.TryLogin picks one Anmeldung by VeranstaltungId
 * and passes its Theme to Helper.SetTheme.
 */
using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone;

public class Anmeldung : NotificationBase
{
    private RegistrationStatus status;
    private string fachbereich;

    public Guid VeranstaltungId { get; set; }
    public Guid VolunteerId { get; set; }
    public string Slug { get; set; }
    public string Bezeichnung { get; set; }
    public DateTime Beginn { get; set; }
    public DateTime Ende { get; set; }
    
    public RegistrationStatus Status 
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
            NotifyPropertyChanged(nameof(Status));
            // LocalizedStatus has no setter of its own, so it is re-announced here; without this a
            // bound status text would keep the old value.
            NotifyPropertyChanged(nameof(LocalizedStatus));
        }
    }

    public string LocalizedStatus
    {
        get
        {
            return Helper.GetLocalizedStatus(status);
        }
    }

    public string Fachbereich 
    {
        get
        {
            return fachbereich;
        }
        set
        {
            fachbereich = value;
            NotifyPropertyChanged(nameof(Fachbereich));
        }
    }
    public string Jobtitel { get; set; }
    public string Venue { get; set; }
    public string Volunteerhandbuch { get; set; }
    public string Volunteerhandbuch_EN { get; set; }
    public string AccessCode { get; set; }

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
            // The start omits the year. A Beginn on day 3 of month 7 and an Ende on day 6 give
            // 03.07.-06.07. followed by Ende's four-digit year, so a range that crosses a year end
            // shows only the end year.
            return $"{Beginn.ToString("dd.MM.")}-{Ende.ToString("dd.MM.yyyy")}";
        }
    }

    public string Barcode
    {
        get
        {
            // The barcode carries the volunteer id in the default Guid format.
            return VolunteerId.ToString();
        }
    }

    /// <summary>
    /// Null makes Helper.SetTheme use the Norlania theme.
    /// </summary>
    public Theme? Theme { get; set; }
    public string Lage_Volunteercenter { get; set; }
    public int NotificationCount { get; set; }
    public bool IsBadgeVisible
    {
        get
        {
            // NotificationCount is a plain auto-property, so this value is recomputed only when a
            // binding reads it again.
            return NotificationCount > 0;
        }
    }
}
