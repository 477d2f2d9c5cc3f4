/*
 * Models a volunteer's shift assignments, with Einsatz in full and EinsatzHeader as a shorter
 * form, plus the request and response shapes for check-in by assignment id or by event and
 * volunteer. The display properties are computed from the stored fields on every read and raise no
 * change notification, so a view sees new values only when it reads them again. A shift counts as
 * current from today's date on, and that rule drives both IsCurrent and DayColor.
 */
using System;

namespace Cyronex.Volunteers.Phone;

public class EinsatzHeader
{
    public Guid Id { get; set; }
    public Guid SchichtId { get; set; }
    public string Venue { get; set; }
    public string Fachbereich { get; set; }
    public string Jobtitel { get; set; }
    public Einsatzfunktion Funktion { get; set; }
    public DateTime SchichtBeginn { get; set; }
    public DateTime SchichtEnde { get; set; }
    public string Lage { get; set; }

    public bool IsVenueVisible => !string.IsNullOrEmpty(Venue);
    public bool IsJobtitelVisible => !string.IsNullOrEmpty(Jobtitel);
    /// <summary>
    /// The weekday name follows the current thread culture set by Helper.SetLanguage, and is then
    /// upper-cased.
    /// </summary>
    public string Wochentag => SchichtBeginn.ToString("dddd").ToUpper();
    public string ZeitUndOrt => $"{SchichtBeginn.ToString("HH:mm")} - {SchichtEnde.ToString("HH:mm")} Uhr {Venue}";

    public string FachbereichUndJobtitel
    {
        get
        {
            // With Fachbereich "A" and Jobtitel "B" the result is "A | B". An empty or null
            // Jobtitel leaves only Fachbereich, which may itself be null.
            string result = Fachbereich;
            if(!string.IsNullOrEmpty(Jobtitel))
                result = result + " | " + Jobtitel;
            return result;
        }
    }
    /// <summary>
    /// Only dates are compared, so a shift that began earlier today still counts as current.
    /// </summary>
    public bool IsCurrent => SchichtBeginn.Date >= DateTime.Today.Date;
    public Color DayColor
    {
        get
        {
            // Uses the same date rule as IsCurrent: today's and later shifts get the highlight
            // color, and past shifts get light gray.
            if (SchichtBeginn.Date >= DateTime.Today.Date)
                return Color.FromArgb("#009DFF");
            else
                return Colors.LightGray;
        }
    }
}

/// <summary>
/// The full assignment with status, contact, check-in and hint fields; its display helpers repeat
/// the EinsatzHeader rules and add Tag, Zeit and visibility flags for the contact fields.
/// </summary>
public class Einsatz
{
    public Guid Id { get; set; }
    public Guid SchichtId { get; set; }
    public string Venue { get; set; }
    public string Fachbereich { get; set; }
    public string Jobtitel { get; set; }
    public Einsatzfunktion Funktion { get; set; }
    public Einsatzstatus Status { get; set; }
    public DateTime? Bestaetigungsdatum { get; set; }
    public DateTime SchichtBeginn { get; set; }
    public DateTime SchichtEnde { get; set; }
    public string Ansprechpartner { get; set; }
    public string Ansprechpartner_Email { get; set; }
    public string Hotline { get; set; }
    public string Volunteerhinweis { get; set; }
    public string Einsatzplan_Hinweistext { get; set; }
    public string Einsatzplan_Hinweistext_en { get; set; }
    public bool Eingecheckt { get; set; }
    public DateTime? CheckInDatum { get; set; }
    public string Lage { get; set; }
    public CheckInModus CheckInModus { get; set; }
    public string Volunteer_Jobtitel { get; set; }

    public bool IsVenueVisible => !string.IsNullOrEmpty(Venue);
    public bool IsJobtitelVisible => !string.IsNullOrEmpty(Jobtitel);
    /// <summary>
    /// Day of the month as two digits, for example 07.
    /// </summary>
    public string Tag => SchichtBeginn.ToString("dd");
    public string Wochentag => SchichtBeginn.ToString("dddd").ToUpper();
    public string Zeit => $"{SchichtBeginn.ToString("HH:mm")} - {SchichtEnde.ToString("HH:mm")} Uhr";
    public string ZeitUndOrt => $"{SchichtBeginn.ToString("HH:mm")} - {SchichtEnde.ToString("HH:mm")} Uhr {Venue}";
    public string FachbereichUndJobtitel
    {
        get
        {
            string result = Fachbereich;
            if(!string.IsNullOrEmpty(Jobtitel))
                result = result + " | " + Jobtitel;
            return result;
        }
    }

    public bool IsAnsprechpartnerVisible => !string.IsNullOrEmpty(Ansprechpartner);
    public bool IsAnsprechpartner_EmailVisible => !string.IsNullOrEmpty(Ansprechpartner_Email);
    public bool IsHotlineVisible => !string.IsNullOrEmpty(Hotline);
    public bool IsVolunteerhinweisVisible => !string.IsNullOrEmpty(Volunteerhinweis);

    public Color DayColor
    {
        get
        {
            if (SchichtBeginn.Date >= DateTime.Today.Date)
                return Color.FromArgb("#009DFF");
            else
                return Colors.LightGray;
        }
    }
    public bool IsCurrent => SchichtBeginn.Date >= DateTime.Today.Date;
    public string GetEinsatzplan_Hinweistext
    {
        get
        {
            // Only the exact culture name en-US selects the English hint. Any other culture, en-GB
            // included, gets the German text; Helper.GetLanguage defaults to either de-DE or
            // en-US.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "en-US")
                return Einsatzplan_Hinweistext_en;
            return Einsatzplan_Hinweistext;
        }
    }
}

public class CheckInRequest
{
    public Guid EinsatzId { get; set; }
    public bool Eingecheckt { get; set; }
}

/// <summary>
/// QR check-in identifies the person by event and volunteer instead of by assignment id.
/// </summary>
public class CheckInRequestQR
{
    public Guid VeranstaltungId { get; set; }
    public Guid VolunteerId { get; set; }
    public bool Eingecheckt { get; set; }
}

public class CheckInResponse
{
    public Guid VolunteerId { get; set; }
    public Guid PersonId { get; set; }
    public Guid SchichtId { get; set; }
    public Guid EinsatzId { get; set; }
    public string Name { get; set; }
    public string Schichtzeit { get; set; }
    public string Fachbereich { get; set; }
    public string Jobtitel { get; set; }
    public string Venue { get; set; }
    public bool IstBereitsEingecheckt { get; set; }
    public bool IstNichtEingesetzt { get; set; }
    public DateTime? CheckInDatum { get; set; }
    /// <summary>
    /// Icon 1 shows when the person is assigned and not yet checked in. Icon 2 shows whenever the
    /// person is not assigned. Icon 3 shows when the person is checked in and assigned. Exactly one
    /// of the three is true for each combination of the two flags.
    /// </summary>
    public bool IsIcon1Visible => !IstBereitsEingecheckt & !IstNichtEingesetzt;
    public bool IsIcon2Visible => IstNichtEingesetzt;
    public bool IsIcon3Visible => IstBereitsEingecheckt&!IstNichtEingesetzt;
}
