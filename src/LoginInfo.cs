/*
 * Session state for the signed-in person, held in App.LoginInfo and filled by Helper.TryLogin:
 * credentials, language, roles and the chosen event. Anmeldung and Eventzugriff announce their
 * changes through NotifyPropertyChanged; every other field, Accessmodus included, changes
 * silently.
 */
using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone;

public class LoginInfo : NotificationBase
{
    private Anmeldung anmeldung;
    private Eventzugriff eventzugriff;

    public string Email { get; set; }
    public string Password { get; set; }
    public string Benutzername { get; set; }
    public Guid? PersonId { get; set; }
    /// <summary>
    /// Not nullable, so it stays Guid.Empty until an event matches in TryLogin.
    /// </summary>
    public Guid VeranstaltungId { get; set; }
    public Guid? BenutzerId { get; set; }
    public string Veranstaltungsbezeichnung { get; set; }
    public string Language { get; set; }
    public bool IsVolunteer { get; set; }
    public bool IsUser { get; set; }
    public bool IsUserAndVolunteerForSelectedEvent { get; set; }

    public Anmeldung Anmeldung 
    { 
        get
        {
            return anmeldung;
        }
        set
        {
            anmeldung = value;
            NotifyPropertyChanged(nameof(Anmeldung));
        }
    }

    public Eventzugriff Eventzugriff
    {
        get
        {
            return eventzugriff;
        }
        set
        {
            eventzugriff = value;
            NotifyPropertyChanged(nameof(Eventzugriff));
        }
    }

    public Accessmodus Accessmodus { get; set; }
}
