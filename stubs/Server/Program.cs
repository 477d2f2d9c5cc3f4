// Stand-in for the volunteer backend the app calls (ASP.NET Core minimal API, in-memory data from seed.json).
// Listens on http://localhost:5080 unless --urls / ASPNETCORE_URLS say otherwise; Program.Start(url) runs it
// in-process with fresh seed data. Seeded logins (event "Stadtfest Norlania" unless noted):
//   anna@example.org  / anna123   volunteer: shifts yesterday, today (App check-in), tomorrow, in 2 days; 3 unread
//   ben@example.org   / ben123    volunteer, shift leader today (Schichtleiter check-in)
//   carla@example.org / carla123  volunteer today, not checked in    david@example.org / david123  checked in today
//   erik@example.org  / erik123   volunteer without a shift today (shift leader tomorrow)
//   olga@example.org  / olga123   organiser of both events and volunteer of Stadtfest
//   paul@example.org  / paul123   organiser of "Winterlauf Norlania" only
using System.Globalization;

namespace Volunteers.Server;

public record LoginRequest(string Email, string Password);
public record LoginResponse(Guid Id, Guid? PersonId, Guid? BenutzerId, bool IsValid, bool IsVolunteer, bool IsUser, string Name, string ErrorMessage);
public record EventzugriffDto(Guid BenutzerId, Guid VeranstaltungId, string Slug, string Veranstaltungsbezeichnung, DateTime Veranstaltungsbeginn, DateTime Veranstaltungsende);
public record AnmeldungDto(Guid VeranstaltungId, Guid VolunteerId, string Slug, string Bezeichnung, DateTime Beginn, DateTime Ende, RegistrationStatus Status,
    string Fachbereich, string Jobtitel, string Venue, string Volunteerhandbuch, string Volunteerhandbuch_EN, string AccessCode, Theme? Theme,
    string Lage_Volunteercenter, int NotificationCount);
public record NotificationRequest(Guid PersonId, string NotificationId, Devices Device);
public record EinsatzHeaderDto(Guid Id, Guid SchichtId, string Venue, string Fachbereich, string Jobtitel, Einsatzfunktion Funktion, DateTime SchichtBeginn, DateTime SchichtEnde, string Lage);
public record EinsatzDto(Guid Id, Guid SchichtId, string Venue, string Fachbereich, string Jobtitel, Einsatzfunktion Funktion, Einsatzstatus Status, DateTime? Bestaetigungsdatum,
    DateTime SchichtBeginn, DateTime SchichtEnde, string Ansprechpartner, string Ansprechpartner_Email, string Hotline, string Volunteerhinweis,
    string Einsatzplan_Hinweistext, string Einsatzplan_Hinweistext_en, bool Eingecheckt, DateTime? CheckInDatum, string Lage, CheckInModus CheckInModus, string Volunteer_Jobtitel);
public record StartseiteDto(string Fachbereich, RegistrationStatus Status, EinsatzDto Einsatz, int Messages, bool IsSchichtleiterCheckin);
public record VolunteerDto(Guid Id, Guid PersonId, Guid EinsatzId, string Vorname, string Nachname, string Email, string Mobiltelefon, string Funktion, bool Eingecheckt, string Volunteer_Jobtitel);
public record SchichtHeaderDto(Guid Id, string Venue, string Fachbereich, string Jobtitel, string Info, DateTime Beginn, DateTime Ende, int Anzahl, int Volunteers);
public record SchichtChatItemDto(Guid Id, string Venue, string Fachbereich, string Jobtitel, string Schichtleiter, DateTime Beginn, DateTime Ende, int Anzahl, DateTime Datum_Messenger);
public record MessageDto(Guid Id, Guid? VeranstaltungId, Guid? AbsenderId, Guid? EmpfaengerId, DateTime Datum, string Text, MessageTyp Typ, MessageStatus Status, string Absendername, Guid? PersonId);
public record ChatInfoDto(Guid Id, Guid PersonId, string Name, int Anzahl, DateTime Datum, MessageTyp Typ);
public record ChatResetRequest(Guid VeranstaltungId, Guid VolunteerId, Guid Id, MessageTyp Typ);
public record NewsDto(Guid Id, DateTime Datum, string Titel, string Text, string Titel_en, string Text_en, string Context, string Absendername);
public record CheckInRequest(Guid EinsatzId, bool Eingecheckt);
public record CheckInRequestQR(Guid VeranstaltungId, Guid VolunteerId);
public record CheckInResponse(Guid VolunteerId, Guid PersonId, Guid SchichtId, Guid EinsatzId, string Name, string Schichtzeit, string Fachbereich, string Jobtitel,
    string Venue, bool IstBereitsEingecheckt, bool IstNichtEingesetzt, DateTime? CheckInDatum);
public record GruppenNachricht(Guid GruppenId, string Email, string Message);

public class Program
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>Builds the server on the given URL with fresh seed data and starts it. With port 0, app.Urls has the bound one.</summary>
    public static WebApplication Start(string url)
    {
        var app = Build(new[] { "--urls", url });
        app.Start();
        return app;
    }

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls("http://localhost:5080");
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.AddSingleton(Data.Load());
        var app = builder.Build();
        Map(app);
        return app;
    }

    static string Hm(DateTime d) => d.ToString("HH:mm", CultureInfo.InvariantCulture);

    static AnmeldungDto ToAnmeldung(Data d, VolunteerRec v)
    {
        var e = d.FindEvent(v.VeranstaltungId);
        return new(e.Id, v.Id, e.Slug, e.Bezeichnung, DateTime.Today.AddDays(e.BeginDay), DateTime.Today.AddDays(e.EndDay), v.Status, v.Fachbereich, v.Jobtitel,
            v.Venue, e.Volunteerhandbuch, e.Volunteerhandbuch_EN, v.AccessCode, e.Theme, e.Lage_Volunteercenter, d.Unread(v.Id));
    }

    static EinsatzHeaderDto ToHeader(Data d, EinsatzRec e)
    {
        var s = d.FindSchicht(e.SchichtId);
        return new(e.Id, s.Id, s.Venue, s.Fachbereich, s.Jobtitel, e.Funktion, s.Beginn, s.Ende, s.Lage);
    }

    static EinsatzDto ToEinsatz(Data d, EinsatzRec e)
    {
        var s = d.FindSchicht(e.SchichtId);
        DateTime? bestaetigt = e.Status == Einsatzstatus.Bestätigt ? DateTime.Today.AddDays(d.FindEvent(s.VeranstaltungId).BeginDay - 14) : null;
        return new(e.Id, s.Id, s.Venue, s.Fachbereich, s.Jobtitel, e.Funktion, e.Status, bestaetigt, s.Beginn, s.Ende, s.Ansprechpartner, s.Ansprechpartner_Email,
            s.Hotline, s.Volunteerhinweis, s.Einsatzplan_Hinweistext, s.Einsatzplan_Hinweistext_en, e.Eingecheckt, e.CheckInDatum, s.Lage, s.CheckInModus, e.Volunteer_Jobtitel);
    }

    static MessageDto ToMessage(MessageRec m) =>
        new(m.Id, m.VeranstaltungId, m.AbsenderId, m.EmpfaengerId, m.Datum, m.Text, m.Typ, m.ReadBy.Count > 0 ? MessageStatus.Gelesen : MessageStatus.Gesendet, m.Absendername, m.PersonId);

    static NewsDto ToNews(NewsRec n) => new(n.Id, n.Datum, n.Titel, n.Text, n.Titel_en, n.Text_en, n.Context, n.Absendername);

    static IEnumerable<NewsDto> EventNews(Data d, Guid veranstaltungId) =>
        d.News.Where(n => n.VeranstaltungId == veranstaltungId).Select(ToNews).OrderByDescending(n => n.Datum);

    static IResult AsList<T>(IEnumerable<T> items) => Results.Ok(items.ToList());

    static void Map(WebApplication app)
    {
        // ---- Account ----
        app.MapPost("rpc/Account/Login", (LoginRequest r, Data d) => { lock (d) {
            var a = d.AccountByEmail(r.Email);
            if (a == null || a.Password != r.Password)
                return new LoginResponse(Guid.Empty, null, null, false, false, false, null, "E-Mail-Adresse oder Kennwort ist falsch.");
            return new LoginResponse(a.Id, a.PersonId, a.BenutzerId, true, a.PersonId.HasValue, a.BenutzerId.HasValue && a.Events.Count > 0, a.Name, null);
        } });

        app.MapGet("rpc/Account/Veranstaltungen/{email}", (string email, Data d) => { lock (d) {
            var a = d.AccountByEmail(email);
            if (a == null) return Results.NotFound();
            if (a.BenutzerId == null) return AsList(new List<EventzugriffDto>());
            return AsList(a.Events.Select(d.FindEvent).OrderBy(e => e.BeginDay).Select(e => new EventzugriffDto(a.BenutzerId.Value, e.Id, e.Slug, e.Bezeichnung,
                DateTime.Today.AddDays(e.BeginDay), DateTime.Today.AddDays(e.EndDay))));
        } });

        // ---- Person ----
        app.MapGet("rpc/Person/Anmeldungen/{personId:guid}", (Guid personId, Data d) => { lock (d) {
            return AsList(d.Volunteers.Where(v => v.PersonId == personId).Select(v => ToAnmeldung(d, v)).OrderBy(x => x.Beginn));
        } });

        app.MapPost("rpc/Person/RegisterNotification", (NotificationRequest r, Data d) => { lock (d) {
            if (!d.Accounts.Any(a => a.PersonId == r.PersonId)) return Results.NotFound();
            if (string.IsNullOrEmpty(r.NotificationId)) return Results.BadRequest();
            d.Notifications[r.PersonId] = (r.NotificationId, r.Device);
            return Results.Ok();
        } });

        // ---- Volunteer ----
        app.MapGet("rpc/Volunteer/Einsaetze/{volunteerId:guid}", (Guid volunteerId, Data d) => { lock (d) {
            if (d.FindVolunteer(volunteerId) == null) return Results.NotFound();
            return AsList(d.ActiveEinsaetze(volunteerId).Select(e => ToHeader(d, e)));
        } });

        app.MapGet("rpc/Volunteer/Einsatz/{einsatzId:guid}", (Guid einsatzId, Data d) => { lock (d) {
            var e = d.Einsaetze.FirstOrDefault(x => x.Id == einsatzId);
            return e == null ? Results.NotFound() : Results.Ok(ToEinsatz(d, e));
        } });

        app.MapGet("rpc/Volunteer/Schichtteam/{schichtId:guid}", (Guid schichtId, Data d) => { lock (d) {
            if (d.FindSchicht(schichtId) == null) return Results.NotFound();
            return AsList(d.Einsaetze.Where(e => e.SchichtId == schichtId && e.IsActive).Select(e =>
            {
                var v = d.FindVolunteer(e.VolunteerId);
                var a = d.AccountOf(v);
                return new VolunteerDto(v.Id, v.PersonId, e.Id, a.Vorname, a.Nachname, a.Email, a.Mobiltelefon, e.Funktion.ToString(), e.Eingecheckt, e.Volunteer_Jobtitel);
            }));
        } });

        // Start page: the next shift from today on, unread messages, and whether the volunteer checks in a team today.
        app.MapGet("rpc/Volunteer/Startseite/{volunteerId:guid}", (Guid volunteerId, Data d) => { lock (d) {
            var v = d.FindVolunteer(volunteerId);
            if (v == null) return Results.NotFound();
            var einsaetze = d.ActiveEinsaetze(v.Id).ToList();
            var next = einsaetze.FirstOrDefault(e => d.FindSchicht(e.SchichtId).Beginn.Date >= DateTime.Today);
            bool leaderToday = einsaetze.Any(e => e.Funktion == Einsatzfunktion.Schichtleiter && d.FindSchicht(e.SchichtId) is var s
                && s.Beginn.Date == DateTime.Today && s.CheckInModus == CheckInModus.Schichtleiter);
            return Results.Ok(new StartseiteDto(v.Fachbereich, v.Status, next == null ? null : ToEinsatz(d, next), d.Unread(v.Id), leaderToday));
        } });

        // ---- News ----
        app.MapGet("rpc/News/GetTopData/{volunteerId:guid}", (Guid volunteerId, Data d) => { lock (d) {
            var v = d.FindVolunteer(volunteerId);
            return v == null ? Results.NotFound() : AsList(EventNews(d, v.VeranstaltungId).Take(3));
        } });
        app.MapGet("rpc/News/GetData/{volunteerId:guid}", (Guid volunteerId, Data d) => { lock (d) {
            var v = d.FindVolunteer(volunteerId);
            return v == null ? Results.NotFound() : AsList(EventNews(d, v.VeranstaltungId));
        } });
        app.MapGet("rpc/News/GetTopDataEvent/{veranstaltungId:guid}", (Guid veranstaltungId, Data d) => { lock (d) {
            return d.FindEvent(veranstaltungId) == null ? Results.NotFound() : AsList(EventNews(d, veranstaltungId).Take(3));
        } });
        app.MapGet("rpc/News/GetDataEvent/{veranstaltungId:guid}", (Guid veranstaltungId, Data d) => { lock (d) {
            return d.FindEvent(veranstaltungId) == null ? Results.NotFound() : AsList(EventNews(d, veranstaltungId));
        } });

        // ---- Admin ----
        app.MapGet("rpc/Admin/Schichten/{veranstaltungId:guid}", (Guid veranstaltungId, Data d) => { lock (d) {
            if (d.FindEvent(veranstaltungId) == null) return Results.NotFound();
            return AsList(d.Schichten.Where(s => s.VeranstaltungId == veranstaltungId).OrderBy(s => s.Beginn).Select(s => new SchichtHeaderDto(s.Id, s.Venue,
                s.Fachbereich, s.Jobtitel, s.Info, s.Beginn, s.Ende, s.Anzahl, d.Einsaetze.Count(e => e.SchichtId == s.Id && e.IsActive))));
        } });

        app.MapGet("rpc/Admin/SchichtChats/{veranstaltungId:guid}", (Guid veranstaltungId, Data d) => { lock (d) {
            if (d.FindEvent(veranstaltungId) == null) return Results.NotFound();
            return AsList(d.Messages.Where(m => m.Typ == MessageTyp.Schicht && m.VeranstaltungId == veranstaltungId).GroupBy(m => m.EmpfaengerId.Value).Select(g =>
            {
                var s = d.FindSchicht(g.Key);
                var leiter = d.Einsaetze.Where(e => e.SchichtId == s.Id && e.IsActive && e.Funktion == Einsatzfunktion.Schichtleiter)
                    .Select(e => d.AccountOf(d.FindVolunteer(e.VolunteerId)).Name);
                return new SchichtChatItemDto(s.Id, s.Venue, s.Fachbereich, s.Jobtitel, string.Join(", ", leiter), s.Beginn, s.Ende, g.Count(), g.Max(m => m.Datum));
            }).OrderByDescending(x => x.Datum_Messenger));
        } });

        // ---- Messenger ----
        app.MapGet("rpc/Messenger/GetDataCenter/{volunteerId:guid}", (Guid volunteerId, Data d) => { lock (d) {
            if (d.FindVolunteer(volunteerId) == null) return Results.NotFound();
            return AsList(d.Messages.Where(m => m.Typ == MessageTyp.Zentrale && d.IsInChatOf(m, volunteerId)).OrderBy(m => m.Datum).Select(ToMessage));
        } });

        app.MapGet("rpc/Messenger/GetDataVolunteer/{volunteerId:guid}/{partnerId:guid}", (Guid volunteerId, Guid partnerId, Data d) => { lock (d) {
            if (d.FindVolunteer(volunteerId) == null || d.FindVolunteer(partnerId) == null) return Results.NotFound();
            return AsList(d.Messages.Where(m => m.Typ == MessageTyp.Volunteer && ((m.AbsenderId == volunteerId && m.EmpfaengerId == partnerId)
                || (m.AbsenderId == partnerId && m.EmpfaengerId == volunteerId))).OrderBy(m => m.Datum).Select(ToMessage));
        } });

        app.MapGet("rpc/Messenger/GetDataSchicht/{schichtId:guid}", (Guid schichtId, Data d) => { lock (d) {
            if (d.FindSchicht(schichtId) == null) return Results.NotFound();
            return AsList(d.Messages.Where(m => m.Typ == MessageTyp.Schicht && m.EmpfaengerId == schichtId).OrderBy(m => m.Datum).Select(ToMessage));
        } });

        // The person's chats with messages: Id = own volunteer id (center), partner's volunteer id, or shift id; Anzahl = unread.
        app.MapGet("rpc/Messenger/GetChats/{personId:guid}", (Guid personId, Data d) => { lock (d) {
            if (!d.Accounts.Any(a => a.PersonId == personId)) return Results.NotFound();
            var chats = new List<ChatInfoDto>();
            foreach (var v in d.Volunteers.Where(x => x.PersonId == personId))
            {
                var mine = d.Messages.Where(m => d.IsInChatOf(m, v.Id)).ToList();
                var center = mine.Where(m => m.Typ == MessageTyp.Zentrale).ToList();
                if (center.Count > 0)
                    chats.Add(new ChatInfoDto(v.Id, personId, "Volunteer Center", center.Count(m => d.IsUnread(m, v.Id)), center.Max(m => m.Datum), MessageTyp.Zentrale));
                foreach (var g in mine.Where(m => m.Typ == MessageTyp.Volunteer).GroupBy(m => m.AbsenderId == v.Id ? m.EmpfaengerId.Value : m.AbsenderId.Value))
                {
                    var partner = d.FindVolunteer(g.Key);
                    chats.Add(new ChatInfoDto(partner.Id, partner.PersonId, d.AccountOf(partner).Name, g.Count(m => d.IsUnread(m, v.Id)), g.Max(m => m.Datum), MessageTyp.Volunteer));
                }
                foreach (var g in mine.Where(m => m.Typ == MessageTyp.Schicht).GroupBy(m => m.EmpfaengerId.Value))
                {
                    var s = d.FindSchicht(g.Key);
                    chats.Add(new ChatInfoDto(s.Id, Guid.Empty, $"Schicht {s.Beginn.ToString("dd.MM. HH:mm", CultureInfo.InvariantCulture)} {s.Venue}",
                        g.Count(m => d.IsUnread(m, v.Id)), g.Max(m => m.Datum), MessageTyp.Schicht));
                }
            }
            return AsList(chats.OrderByDescending(c => c.Datum));
        } });

        app.MapPost("rpc/Messenger/Send", (MessageDto r, Data d) => { lock (d) {
            if (string.IsNullOrWhiteSpace(r.Text)) return Results.BadRequest();
            var (name, personId) = d.Sender(r.AbsenderId);
            var m = new MessageRec { Id = Guid.NewGuid(), Typ = r.Typ, Text = r.Text.Trim(), Datum = DateTime.Now };
            switch (r.Typ)
            {
                case MessageTyp.Zentrale:
                    // From the volunteer to the center, or from center staff / an organiser to EmpfaengerId.
                    var v = d.FindVolunteer(r.AbsenderId ?? Guid.Empty);
                    if (v != null) { m.AbsenderId = v.Id; m.VeranstaltungId = v.VeranstaltungId; break; }
                    var to = d.FindVolunteer(r.EmpfaengerId ?? Guid.Empty);
                    if (to == null) return Results.NotFound();
                    m.EmpfaengerId = to.Id; m.VeranstaltungId = to.VeranstaltungId;
                    break;
                case MessageTyp.Volunteer:
                    var from = d.FindVolunteer(r.AbsenderId ?? Guid.Empty);
                    var partner = d.FindVolunteer(r.EmpfaengerId ?? Guid.Empty);
                    if (from == null || partner == null) return Results.NotFound();
                    m.AbsenderId = from.Id; m.EmpfaengerId = partner.Id; m.VeranstaltungId = from.VeranstaltungId;
                    break;
                case MessageTyp.Schicht:
                    var s = d.FindSchicht(r.EmpfaengerId ?? Guid.Empty);
                    if (s == null) return Results.NotFound();
                    if (!d.MayWriteInShift(r.AbsenderId, s)) return Results.StatusCode(403);
                    m.AbsenderId = r.AbsenderId; m.EmpfaengerId = s.Id; m.VeranstaltungId = s.VeranstaltungId;
                    break;
                default:
                    return Results.BadRequest();
            }
            m.Absendername = string.IsNullOrEmpty(r.Absendername) ? name ?? "Volunteer Center" : r.Absendername;
            m.PersonId = m.AbsenderId.HasValue ? personId : null;
            d.Messages.Add(m);
            return Results.Ok(ToMessage(m));
        } });

        // Marks the chat's messages as read by VolunteerId: center chat, partner Id, or shift Id.
        app.MapPost("rpc/Messenger/Reset", (ChatResetRequest r, Data d) => { lock (d) {
            if (d.FindVolunteer(r.VolunteerId) == null) return Results.NotFound();
            foreach (var m in d.Messages.Where(m => m.Typ == r.Typ && d.IsUnread(m, r.VolunteerId) && r.Typ switch
            {
                MessageTyp.Volunteer => m.AbsenderId == r.Id,
                MessageTyp.Schicht => m.EmpfaengerId == r.Id,
                _ => true
            }))
                m.ReadBy.Add(r.VolunteerId);
            return Results.Ok();
        } });

        // ---- Erfassung (check-in) ----
        app.MapPost("rpc/Erfassung/Checkin", (CheckInRequest r, Data d) => { lock (d) {
            var e = d.Einsaetze.FirstOrDefault(x => x.Id == r.EinsatzId);
            if (e == null) return Results.NotFound();
            e.Eingecheckt = r.Eingecheckt;
            e.CheckInDatum = r.Eingecheckt ? DateTime.Now : null;
            return Results.Ok();
        } });

        // QR check-in: the volunteer's assignment today is checked in now, was already, or there is none; unknown id -> 404.
        app.MapPost("rpc/Erfassung/CheckinQR", (CheckInRequestQR r, Data d) => { lock (d) {
            var v = d.FindVolunteer(r.VolunteerId);
            if (v == null || v.VeranstaltungId != r.VeranstaltungId) return Results.NotFound();
            var name = d.AccountOf(v).Name;
            var today = d.ActiveEinsaetze(v.Id).Where(x => d.FindSchicht(x.SchichtId).Beginn.Date == DateTime.Today).ToList();
            if (today.Count == 0)
                return Results.Ok(new CheckInResponse(v.Id, v.PersonId, Guid.Empty, Guid.Empty, name, null, v.Fachbereich, v.Jobtitel, null, false, true, null));
            var e = today.FirstOrDefault(x => !x.Eingecheckt);
            bool already = e == null;
            if (already)
                e = today[0];
            else
            {
                e.Eingecheckt = true;
                e.CheckInDatum = DateTime.Now;
            }
            var s = d.FindSchicht(e.SchichtId);
            return Results.Ok(new CheckInResponse(v.Id, v.PersonId, s.Id, e.Id, name, $"{Hm(s.Beginn)} - {Hm(s.Ende)}", s.Fachbereich,
                e.Volunteer_Jobtitel ?? s.Jobtitel, s.Venue, already, false, e.CheckInDatum));
        } });

        // ---- AdminChatPage's group chat = the shift chat of the shift gruppenId ----
        app.MapGet("GruppenChat/nachrichten", (Guid gruppenId, Data d) => { lock (d) {
            if (d.FindSchicht(gruppenId) == null) return Results.NotFound();
            var nachrichten = d.Messages.Where(m => m.Typ == MessageTyp.Schicht && m.EmpfaengerId == gruppenId).OrderBy(m => m.Datum).Select(m =>
            {
                var email = d.Accounts.FirstOrDefault(a => a.BenutzerId == m.AbsenderId || (m.PersonId != null && a.PersonId == m.PersonId))?.Email ?? m.Absendername;
                return new { author = new { email, id = email }, content = m.Text, zeitstempel = m.Datum.ToString("s", CultureInfo.InvariantCulture) };
            }).ToList();
            return Results.Ok(new { nachrichten });
        } });

        app.MapPost("GruppenChat/nachricht", (GruppenNachricht r, Data d) => { lock (d) {
            if (string.IsNullOrWhiteSpace(r.Message)) return Results.BadRequest();
            var s = d.FindSchicht(r.GruppenId);
            var a = d.AccountByEmail(r.Email);
            if (s == null || a == null) return Results.NotFound();
            // An organiser writes as BenutzerId, a volunteer of this event as volunteer id.
            var absender = a.Events.Contains(s.VeranstaltungId) ? a.BenutzerId
                : d.Volunteers.FirstOrDefault(v => v.PersonId == a.PersonId && v.VeranstaltungId == s.VeranstaltungId)?.Id;
            if (!d.MayWriteInShift(absender, s)) return Results.StatusCode(403);
            d.Messages.Add(new MessageRec { Id = Guid.NewGuid(), Typ = MessageTyp.Schicht, VeranstaltungId = s.VeranstaltungId, AbsenderId = absender,
                EmpfaengerId = s.Id, Text = r.Message.Trim(), Absendername = a.Name, PersonId = a.PersonId, Datum = DateTime.Now });
            return Results.Ok();
        } });
    }
}
