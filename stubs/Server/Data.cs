// Stand-in for the volunteer backend: the data it keeps (seeded from seed.json, days given as offsets
// from today) and the work it does on that data. Enum values match the app's enums.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Volunteers.Server;

public enum Theme { Norlania, SkiWM2025, Turnfest2025, BlueTheme, GreenTheme, YellowTheme, RedTheme }
public enum RegistrationStatus { Ausstehend, Zusage, Warteliste, Absage, Storno }
public enum Einsatzstatus { Geplant, Versendet, Bestätigt, Abgesagt, Storniert }
public enum Einsatzfunktion { Volunteer, Leitungsteam, Schichtleiter }
public enum CheckInModus { Volunteercenter, Schichtleiter, App }
public enum MessageTyp { Volunteer, Zentrale, Schicht }
public enum MessageStatus { Gesendet, Gelesen }
public enum Devices { Unknown, Android, iOS }

// ---- seed / stored data ----
public class Veranstaltung
{
    public Guid Id { get; set; }
    public string Slug { get; set; }
    public string Bezeichnung { get; set; }
    public int BeginDay { get; set; }
    public int EndDay { get; set; }
    public Theme? Theme { get; set; }
    public string Volunteerhandbuch { get; set; }
    public string Volunteerhandbuch_EN { get; set; }
    public string Lage_Volunteercenter { get; set; }
}

/// <summary>A login. PersonId makes it a volunteer, BenutzerId + Events an organiser of those events.</summary>
public class Account
{
    public Guid Id { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string Vorname { get; set; }
    public string Nachname { get; set; }
    public string Mobiltelefon { get; set; }
    public Guid? PersonId { get; set; }
    public Guid? BenutzerId { get; set; }
    public List<Guid> Events { get; set; } = new();
    public string Name => $"{Vorname} {Nachname}".Trim();
}

/// <summary>A person's registration for an event; its Id is the VolunteerId.</summary>
public class VolunteerRec
{
    public Guid Id { get; set; }
    public Guid PersonId { get; set; }
    public Guid VeranstaltungId { get; set; }
    public RegistrationStatus Status { get; set; }
    public string Fachbereich { get; set; }
    public string Jobtitel { get; set; }
    public string Venue { get; set; }
    public string AccessCode { get; set; }
}

public class Schicht
{
    public Guid Id { get; set; }
    public Guid VeranstaltungId { get; set; }
    public int Day { get; set; }
    public string Begin { get; set; }
    public string End { get; set; }
    public string Venue { get; set; }
    public string Lage { get; set; }
    public string Fachbereich { get; set; }
    public string Jobtitel { get; set; }
    public string Info { get; set; }
    public int Anzahl { get; set; }
    public CheckInModus CheckInModus { get; set; }
    public string Ansprechpartner { get; set; }
    public string Ansprechpartner_Email { get; set; }
    public string Hotline { get; set; }
    public string Volunteerhinweis { get; set; }
    public string Einsatzplan_Hinweistext { get; set; }
    public string Einsatzplan_Hinweistext_en { get; set; }
    public DateTime Beginn => Data.At(Day, Begin);
    /// <summary>An end not after the begin is on the next day.</summary>
    public DateTime Ende => Data.At(Day, End) <= Beginn ? Data.At(Day + 1, End) : Data.At(Day, End);
}

/// <summary>A volunteer's assignment to a shift (Einsatz).</summary>
public class EinsatzRec
{
    public Guid Id { get; set; }
    public Guid SchichtId { get; set; }
    public Guid VolunteerId { get; set; }
    public Einsatzfunktion Funktion { get; set; }
    public Einsatzstatus Status { get; set; }
    public string Volunteer_Jobtitel { get; set; }
    public bool Eingecheckt { get; set; }
    /// <summary>Seed only: check-in time of day on the shift's day.</summary>
    public string CheckInTime { get; set; }
    [JsonIgnore] public DateTime? CheckInDatum { get; set; }
    public bool IsActive => Status != Einsatzstatus.Abgesagt && Status != Einsatzstatus.Storniert;
}

public class NewsRec
{
    public Guid Id { get; set; }
    public Guid VeranstaltungId { get; set; }
    public int Day { get; set; }
    public string Time { get; set; }
    public string Titel { get; set; }
    public string Text { get; set; }
    public string Titel_en { get; set; }
    public string Text_en { get; set; }
    public string Context { get; set; }
    public string Absendername { get; set; }
    [JsonIgnore] public DateTime Datum { get; set; }
}

/// <summary>
/// Zentrale: volunteer -> center has AbsenderId = volunteer, center -> volunteer has no AbsenderId and
/// EmpfaengerId = volunteer. Volunteer: both volunteer ids. Schicht: EmpfaengerId = shift, AbsenderId =
/// volunteer or organiser (BenutzerId). ReadBy = volunteer ids that have read it.
/// </summary>
public class MessageRec
{
    public Guid Id { get; set; }
    public MessageTyp Typ { get; set; }
    public Guid VeranstaltungId { get; set; }
    public Guid? AbsenderId { get; set; }
    public Guid? EmpfaengerId { get; set; }
    public int Day { get; set; }
    public string Time { get; set; }
    public string Text { get; set; }
    public string Absendername { get; set; }
    public List<Guid> ReadBy { get; set; } = new();
    [JsonIgnore] public DateTime Datum { get; set; }
    [JsonIgnore] public Guid? PersonId { get; set; }
}

public class Place
{
    public string Address { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public class Data
{
    public List<Veranstaltung> Veranstaltungen { get; set; } = new();
    public List<Account> Accounts { get; set; } = new();
    public List<VolunteerRec> Volunteers { get; set; } = new();
    public List<Schicht> Schichten { get; set; } = new();
    public List<EinsatzRec> Einsaetze { get; set; } = new();
    public List<NewsRec> News { get; set; } = new();
    public List<MessageRec> Messages { get; set; } = new();
    public List<Place> Places { get; set; } = new();
    /// <summary>Device token per person, as registered by the app.</summary>
    [JsonIgnore] public Dictionary<Guid, (string Token, Devices Device)> Notifications { get; } = new();

    public static DateTime At(int day, string time) => DateTime.Today.AddDays(day).Add(TimeSpan.Parse(time ?? "00:00"));

    /// <summary>
    /// For things that have already happened (messages, news, check-ins): today's times are squeezed into the
    /// part of today already past, keeping their order, so nothing seeded lies in the future.
    /// </summary>
    public static DateTime Past(int day, string time)
    {
        var t = At(day, time);
        if (day != 0) return t;
        double elapsed = (DateTime.Now - DateTime.Today).Ticks / (double)TimeSpan.TicksPerDay;
        return DateTime.Today.AddTicks((long)((t - DateTime.Today).Ticks * elapsed));
    }

    /// <summary>Volunteers of the shift and organisers of its event may write in its chat.</summary>
    public bool MayWriteInShift(Guid? absenderId, Schicht s) => absenderId.HasValue && (IsInShift(absenderId.Value, s.Id)
        || Accounts.Any(a => a.BenutzerId == absenderId && a.Events.Contains(s.VeranstaltungId)));

    /// <summary>Reads seed.json beside the server assembly and turns day offsets into dates.</summary>
    public static Data Load(string path = null)
    {
        path ??= Path.Combine(AppContext.BaseDirectory, "seed.json");
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(path), options);
        foreach (var e in data.Einsaetze.Where(x => x.Eingecheckt))
            e.CheckInDatum = Past(data.Schichten.First(s => s.Id == e.SchichtId).Day, e.CheckInTime);
        foreach (var n in data.News)
            n.Datum = Past(n.Day, n.Time);
        foreach (var m in data.Messages)
        {
            m.Datum = Past(m.Day, m.Time);
            var (name, personId) = data.Sender(m.AbsenderId);
            m.Absendername ??= name;
            m.PersonId = personId;
        }
        return data;
    }

    // ---- lookups ----
    public VolunteerRec FindVolunteer(Guid id) => Volunteers.FirstOrDefault(v => v.Id == id);
    public Schicht FindSchicht(Guid id) => Schichten.FirstOrDefault(s => s.Id == id);
    public Veranstaltung FindEvent(Guid id) => Veranstaltungen.FirstOrDefault(e => e.Id == id);
    public Account AccountOf(VolunteerRec v) => Accounts.First(a => a.PersonId == v.PersonId);
    public Account AccountByEmail(string email) => Accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>Name and person of a sender id: a volunteer id or an organiser's BenutzerId.</summary>
    public (string Name, Guid? PersonId) Sender(Guid? absenderId)
    {
        if (absenderId == null) return (null, null);
        var v = FindVolunteer(absenderId.Value);
        if (v != null) return (AccountOf(v).Name, v.PersonId);
        var a = Accounts.FirstOrDefault(x => x.BenutzerId == absenderId);
        return a != null ? (a.Name, a.PersonId) : (null, null);
    }

    public IEnumerable<EinsatzRec> ActiveEinsaetze(Guid volunteerId) =>
        Einsaetze.Where(e => e.VolunteerId == volunteerId && e.IsActive).OrderBy(e => FindSchicht(e.SchichtId).Beginn);

    public bool IsInShift(Guid volunteerId, Guid schichtId) =>
        Einsaetze.Any(e => e.VolunteerId == volunteerId && e.SchichtId == schichtId && e.IsActive);

    /// <summary>Whether the message belongs to a chat the volunteer takes part in.</summary>
    public bool IsInChatOf(MessageRec m, Guid volunteerId) => m.Typ switch
    {
        MessageTyp.Zentrale or MessageTyp.Volunteer => m.AbsenderId == volunteerId || m.EmpfaengerId == volunteerId,
        MessageTyp.Schicht => m.EmpfaengerId.HasValue && IsInShift(volunteerId, m.EmpfaengerId.Value),
        _ => false
    };

    public bool IsUnread(MessageRec m, Guid volunteerId) =>
        m.AbsenderId != volunteerId && !m.ReadBy.Contains(volunteerId) && IsInChatOf(m, volunteerId);

    public int Unread(Guid volunteerId) => Messages.Count(m => IsUnread(m, volunteerId));
}
