// The rules and error paths the jobs rest on: the app's helpers, view models and repositories against the
// backend stand-in, and the pages' branches driven as a user does.
using System.Globalization;
using Server = global::Volunteers.Server;

namespace Cyronex.Volunteers.Phone.Tests;

/// <summary>
/// xunit creates a new instance for every theory case, so each case gets its own backend from
/// PhoneTest's constructor and its own preferences file; backend rows added or preferences stored
/// in one case never reach the next.
/// </summary>
public class RuleTests : PhoneTest
{
    /// <summary>
    /// A null list gives the text "null" and an empty list gives "", so a case can tell the two
    /// apart, as the News rows for an unknown volunteer do ("null" from GetNews, "" from
    /// GetTopNews).
    /// </summary>
    static string Lines(IEnumerable<string> items) => items == null ? "null" : string.Join(" | ", items);

    // ---- Helper ----

    [Theory]
    [InlineData(null, null, null, null, "", false)]                            // no stored credentials
    [InlineData("anna", "falsch", Stadtfest, "Volunteer", "", false)]          // wrong password
    [InlineData("anna", "anna123", null, "Volunteer", "", false)]              // no stored event
    [InlineData("anna", "anna123", Stadtfest, "Volunteer", "Volunteer", false)] // registration matched
    [InlineData("anna", "anna123", Stadtfest, "User", "", false)]              // matched, but stored access is the other role
    [InlineData("paul", "paul123", Winterlauf, "User", "User", false)]         // organiser access matched
    [InlineData("olga", "olga123", Stadtfest, "User", "User", true)]           // both roles for the event
    [InlineData("paul", "paul123", Stadtfest, "User", "", false)]              // no match
    public void TryLogin_routes_by_the_stored_event_and_access(string user, string password, string eventId, string access, string expected, bool both)
    {
        // With no user, Start opens the login form, and the credentials below are written only
        // afterwards, so only the direct TryLogin call reads them.
        Start();
        if (user != null)
        {
            Preferences.Set("Email", $"{user}@example.org");
            // The password is stored as given, not derived from the user, so the "falsch" row can
            // store a wrong password for a known user.
            SecureStorage.Default.SetAsync("Password", password).Wait();
            Preferences.Set("Access", access);
        }
        // The event is stored apart from the user, so the null-event row leaves VeranstaltungId
        // unset in the fresh preferences file.
        if (eventId != null)
            Preferences.Set("VeranstaltungId", eventId);
        // Cleared so the asserts below see only what TryLogin sets.
        App.LoginInfo = null;

        // Run settles the phone until the task finishes; an empty string is the expected result
        // when the stored data leads to no role.
        Assert.Equal(expected, Run(Helper.TryLogin));
        Assert.Equal(both, App.LoginInfo?.IsUserAndVolunteerForSelectedEvent ?? false);
        // A LoginInfo is expected exactly when the stored password is the user's name plus "123";
        // in the null row, $"{user}123" is "123", which is not equal to the null password, so no
        // LoginInfo is expected.
        Assert.Equal(password == $"{user}123", App.LoginInfo != null);
    }

    [Theory]
    [InlineData("en-US", "de-DE", "en-US")]
    [InlineData("", "de-AT", "de-DE")]
    [InlineData("", "fr-FR", "en-US")]
    public void GetLanguage_prefers_the_stored_language_then_the_culture(string stored, string culture, string expected)
    {
        // Setup is enough here, because only preferences and the culture are read; the app is not
        // started.
        Setup();
        Preferences.Set("Language", stored);
        // The stored language wins when set; with an empty one the culture decides, and the rows
        // expect de-AT to map to de-DE and fr-FR to fall back to en-US.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Assert.Equal(expected, Helper.GetLanguage());
    }

    /// <summary>
    /// The cast row passes 99, a value outside the enum, and expects the same text as Ausstehend.
    /// </summary>
    [Theory]
    [InlineData(RegistrationStatus.Ausstehend, "Ausstehend")]
    [InlineData(RegistrationStatus.Zusage, "Zusage")]
    [InlineData(RegistrationStatus.Warteliste, "Warteliste")]
    [InlineData(RegistrationStatus.Absage, "Absage")]
    [InlineData(RegistrationStatus.Storno, "Storno")]
    [InlineData((RegistrationStatus)99, "Ausstehend")]
    public void GetLocalizedStatus_names_each_status(RegistrationStatus status, string expected)
    {
        Setup();
        Assert.Equal(expected, Helper.GetLocalizedStatus(status));
    }

    // ---- EinsatzPageViewModel ----

    static EinsatzPageViewModel Shift(CheckInModus mode, Einsatzfunktion funktion, int day = 0, bool eingecheckt = false, int? checkInDay = null) => new()
    {
        Einsatz = new Einsatz
        {
            CheckInModus = mode, Funktion = funktion, SchichtBeginn = DateTime.Today.AddDays(day).AddHours(10), Eingecheckt = eingecheckt,
            CheckInDatum = checkInDay.HasValue ? DateTime.Today.AddDays(checkInDay.Value).AddHours(9.5) : null,
        }
    };

    /// <summary>
    /// Shift puts SchichtBeginn at 10:00 on today plus day and, when checkInDay is given,
    /// CheckInDatum at 09:30 (AddHours(9.5)) on that day; day 0 and -1 expect the words heute and
    /// gestern, other days a dd.MM. date.
    /// </summary>
    [Theory]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, 0, true, 0, "Du hast heute um 09:30 Uhr eingecheckt.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, -1, true, -1, "Du hast gestern um 09:30 Uhr eingecheckt.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, -2, true, -2, "Du hast am {-2} um 09:30 Uhr eingecheckt.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, 0, true, null, "Du hast eingecheckt.")]
    [InlineData(CheckInModus.Volunteercenter, Einsatzfunktion.Volunteer, 0, false, null, "Du bist noch nicht eingecheckt. Bitte checke im Volunteer Center ein.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Schichtleiter, 0, false, null, "Du bist noch nicht eingecheckt.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Volunteer, 0, false, null, "Du bist noch nicht eingecheckt. Bitte checke beim Schichtleiter ein.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, 0, false, null, "Du bist noch nicht eingecheckt.")]
    [InlineData(CheckInModus.Volunteercenter, Einsatzfunktion.Volunteer, 1, false, null, "Du kannst morgen im Volunteer Center einchecken.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Schichtleiter, 1, false, null, "Du kannst morgen hier per App einchecken.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Volunteer, 1, false, null, "Du kannst morgen beim Schichtleiter einchecken.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, 1, false, null, "Du kannst morgen hier per App einchecken.")]
    [InlineData(CheckInModus.Volunteercenter, Einsatzfunktion.Volunteer, 3, false, null, "Du kannst am {3} im Volunteer Center einchecken.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Schichtleiter, 3, false, null, "Du kannst am {3} hier per App einchecken.")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Volunteer, 3, false, null, "Du kannst am {3} beim Schichtleiter einchecken.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, 3, false, null, "Du kannst am {3} hier per App einchecken.")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, -1, false, null, "Du warst zu dieser Schicht nicht eingecheckt.")]
    public void CheckinStatus_tells_the_check_in_state_per_mode_and_day(CheckInModus mode, Einsatzfunktion funktion, int day, bool eingecheckt, int? checkInDay, string expected)
    {
        Setup();
        // InlineData only takes constants, so {-2} and {3} are filled at run time with the date
        // two days back or three days ahead in dd.MM. form.
        expected = expected.Replace("{-2}", DateTime.Today.AddDays(-2).ToString("dd.MM.")).Replace("{3}", DateTime.Today.AddDays(3).ToString("dd.MM."));
        Assert.Equal(expected, Shift(mode, funktion, day, eingecheckt, checkInDay).CheckinStatus);
    }

    /// <summary>
    /// The rows expect the plain "Check In" for App mode and for a Schichtleiter in Schichtleiter
    /// mode, and the QR-code text for every other combination given.
    /// </summary>
    [Theory]
    [InlineData(CheckInModus.Volunteercenter, Einsatzfunktion.Volunteer, "QR-Code Check In")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Schichtleiter, "Check In")]
    [InlineData(CheckInModus.Schichtleiter, Einsatzfunktion.Volunteer, "QR-Code Check In")]
    [InlineData(CheckInModus.App, Einsatzfunktion.Volunteer, "Check In")]
    public void CheckInButtonText_offers_self_check_in_or_the_QR_code(CheckInModus mode, Einsatzfunktion funktion, string expected)
    {
        Assert.Equal(expected, Shift(mode, funktion).CheckInButtonText);
    }

    [Theory]
    [InlineData(Anna, "70000000-0000-0000-0000-000000000004", 0, 100, "Ben Krüger")]              // the contact person's phone only
    [InlineData(Ben, "70000000-0000-0000-0000-000000000007", 0, 100, "Ben Krüger | Carla Wagner")] // a shift leader sees every phone there is
    [InlineData(Ben, "70000000-0000-0000-0000-000000000007", 7, 50, "Ben Krüger | Carla Wagner | Erik Hoffmann")] // 10 or more: small rows
    public void LoadData_sizes_the_rows_and_shows_phones_by_role(string viewer, string einsatzId, int extra, int rowSize, string phones)
    {
        Start();
        // Adds extra confirmed assignments of the Erik volunteer to one shift in the backend's
        // data before LoadData reads it; only the last row adds any (seven) and expects row size
        // 50.
        for (int i = 0; i < extra; i++)
            Data.Einsaetze.Add(new Server.EinsatzRec { Id = Guid.NewGuid(), SchichtId = Id("60000000-0000-0000-0000-000000000003"), VolunteerId = Id(Erik), Status = Server.Einsatzstatus.Bestätigt });
        var vm = new EinsatzPageViewModel { VolunteerId = Id(viewer) };
        Run(() => vm.LoadData(Id(einsatzId)));

        Assert.Equal(rowSize, vm.DataRowSize);
        // Every volunteer row must carry the page's row size, and its image must be visible
        // exactly when that size is 100.
        Assert.All(vm.Volunteers, v => Assert.Equal((rowSize, rowSize == 100), (v.DataRowSize, v.IsImageVisible)));
        // Distinct and Order make the comparison independent of row order and of how many rows one
        // person has, so the seven added rows show up as one name.
        Assert.Equal(phones, Lines(vm.Volunteers.Where(v => v.IsMobiltelefonVisible).Select(v => v.Name).Distinct().Order()));
    }

    // ---- News ----

    [Theory]
    [InlineData("volunteer", Anna, "de-DE", "Wetterwarnung | Parkplätze | Shirt-Ausgabe | Willkommen beim Stadtfest")]
    [InlineData("volunteer", Anna, "en-US", "Weather warning | Shirt pick-up | Welcome to the city festival")]   // no English text: dropped
    [InlineData("volunteer top", Anna, "en-US", "Weather warning | Shirt pick-up")]                           // top 3, then filtered
    [InlineData("volunteer", Stadtfest, "de-DE", "null")]                                                   // unknown volunteer
    [InlineData("volunteer top", Stadtfest, "de-DE", "")]                                                   // unknown volunteer: empty
    [InlineData("event", Winterlauf, "de-AT", "Einsatzplanung läuft")]
    [InlineData("event", Winterlauf, "fr-FR", "Shift planning under way")]
    public void News_follow_the_language(string source, string id, string lang, string expected)
    {
        Setup();
        // The source picks the repository: a volunteer's news, that volunteer's top news, or an
        // event's news; passing the Stadtfest id as a volunteer id gives the unknown-volunteer
        // rows.
        var news = Run(() => source switch
        {
            "volunteer" => new HttpVolunteerRepository().GetNews(Id(id), lang),
            "volunteer top" => new HttpVolunteerRepository().GetTopNews(Id(id), lang),
            _ => new HttpNewsRepository().GetNews(Id(id), lang),
        });
        // The null-conditional Select keeps a null result null, so Lines prints "null" for it
        // instead of throwing.
        Assert.Equal(expected, Lines(news?.Select(n => n.Titel)));
    }

    // ---- ChatRepository ----

    [Theory]
    [InlineData("center", Anna, "[-2] Lisa (Volunteer Center) | me | [0] Lisa (Volunteer Center)")]
    [InlineData("center", Carla, "[-1] Lisa (Volunteer Center) | [0]")]   // nothing today: a break for today closes the chat
    [InlineData("volunteer", Anna, "[-1] Ben Krüger | me | [0] Ben Krüger")]
    [InlineData("shift", Anna, "[-1] Ben Krüger | [0] Ben Krüger")]
    public void ChatRepository_separates_days_and_names_authors(string kind, string volunteerId, string expected)
    {
        Setup();
        // Only Setup runs here, so no login takes place; the LoginInfo is set by hand with a
        // random PersonId.
        App.LoginInfo = new LoginInfo { PersonId = Guid.NewGuid() };
        var chat = Run(() => kind switch
        {
            "center" => ChatRepository.GetCenterChat(Id(volunteerId), "me"),
            "volunteer" => ChatRepository.GetVolunteerChat(Id(volunteerId), "me", Id(Ben), Guid.Empty, "Ben Krüger"),
            _ => ChatRepository.GetSchichtChat(Id(volunteerId), "me", Id("60000000-0000-0000-0000-000000000002"), "Schicht"),
        });
        // A time break prints as [n], n being its days from today, and any other message prints as
        // its author's name.
        var items = chat.Messages.Select(m => m.IsTimeBreak ? $"[{(m.Datum - DateTime.Today).Days}]" : m.Author.Name);
        // Replace joins each break to the entry after it, so "[-2] | Lisa (Volunteer Center)"
        // becomes "[-2] Lisa (Volunteer Center)"; a break at the end, as in the Carla row, stays
        // "[0]".
        Assert.Equal(expected, string.Join(" | ", items).Replace("] | ", "] "));
    }

    // ---- SchichtenViewModel ----

    [Theory]
    [InlineData(false, false, "0 1")]   // from today: a shift that began earlier today stays
    [InlineData(true, false, "-1 0 1")]
    [InlineData(false, true, null)]
    public void SchichtenViewModel_filters_from_today_unless_all(bool all, bool none, string expected)
    {
        // No Setup is called, since nothing in this view model is localized text the rows check.
        var vm = new SchichtenViewModel { ShowAlleSchichten = all };
        // The none row leaves Einsaetze unset and expects SelectedEinsaetze to be null rather than
        // empty.
        if (!none)
            vm.Einsaetze = new[] { -1, 0, 1 }.Select(d => new EinsatzHeader { SchichtBeginn = DateTime.Today.AddDays(d) }).ToList();
        // Each shift prints as its day offset, so the default filter is expected to give "0 1".
        Assert.Equal(expected, vm.SelectedEinsaetze == null ? null : string.Join(" ", vm.SelectedEinsaetze.Select(e => (e.SchichtBeginn - DateTime.Today).Days)));
    }

    // ---- VolunteerViewModel ----

    [Theory]
    [InlineData(0, "Du hast heute einen Einsatz.")]
    [InlineData(1, "Du hast morgen einen Einsatz.")]
    [InlineData(5, "Du hast am {5} Deinen nächsten Einsatz.")]
    [InlineData(null, "Aktuell hast Du keinen Einsatz.")]
    public void Einsatztext_names_the_next_shift_day(int? day, string expected)
    {
        Setup();
        // The shift begins at 09:00 on today plus day; a null day leaves Einsatz null for the
        // no-shift text.
        var vm = new VolunteerViewModel { Einsatz = day.HasValue ? new Einsatz { SchichtBeginn = DateTime.Today.AddDays(day.Value).AddHours(9) } : null };
        // Unlike the check-in texts, which use dd.MM., this text expects a date with the year,
        // dd.MM.yyyy.
        Assert.Equal(expected.Replace("{5}", DateTime.Today.AddDays(5).ToString("dd.MM.yyyy")), vm.Einsatztext);
    }

    [Theory]
    [InlineData(1, "Du hast 1 ungelesene Nachricht.")]
    [InlineData(3, "Du hast 3 ungelesene Nachrichten.")]
    public void Nachrichtentext_counts_singular_and_plural(int messages, string expected)
    {
        Setup();
        // 1 expects the singular Nachricht, 3 the plural Nachrichten.
        Assert.Equal(expected, new VolunteerViewModel { Messages = messages }.Nachrichtentext);
    }

    // ---- Pages ----

    [Theory]
    [InlineData("falsch", "E-Mail-Adresse oder Kennwort ist falsch.")]   // the server's error text
    [InlineData("", null)]                                               // an empty field does nothing
    public void Login_form_stays_on_a_failed_login(string password, string error)
    {
        // Started with no stored user, so the app shows the login form.
        Start();
        // Type finds the entry by its placeholder, as PhoneTest.Number looks for the text "entry
        // (E-Mail)" on the screen.
        Type("E-Mail", "anna@example.org");
        Type("Passwort", password);
        var screen = Tap("Anmelden");
        Assert.IsType<LoginPage>(Current);
        // An empty ErrorMessage counts as none here, so the empty-password row passes whether the
        // view model holds null or "".
        Assert.Equal(error, ((LoginPage)Current).vm.ErrorMessage is { Length: > 0 } e ? e : null);
        // The screen is checked only when an error is expected; with no error there is no text to
        // look for.
        if (error != null)
            Assert.Contains(error, screen);
    }

    [Theory]
    [InlineData("anna", "Du hast 3 ungelesene Nachrichten.", "Volunteers einchecken|Zum Benutzerprofil wechseln")]
    [InlineData("ben", "Du bist heute Schichtleiter.|Volunteers einchecken", "Zum Benutzerprofil wechseln")]
    [InlineData("olga", "Zum Benutzerprofil wechseln", "Volunteers einchecken")]
    [InlineData("erik", "Du hast morgen einen Einsatz.", "ungelesene|Volunteers einchecken")]
    public void Start_page_shows_panels_by_role_and_unread_count(string user, string shown, string hidden)
    {
        // Start stores this user's login, so automatic login lands on the start page; shown and
        // hidden each list several texts split on '|'.
        var screen = Start(user);
        Assert.All(shown.Split('|'), t => Assert.Contains(t, screen));
        Assert.All(hidden.Split('|'), t => Assert.DoesNotContain(t, screen));
    }

    [Theory]
    [InlineData("olga", Stadtfest, true)]
    [InlineData("paul", Winterlauf, false)]
    public void Admin_page_offers_the_volunteer_profile_only_for_both_roles(string user, string eventId, bool offered)
    {
        // Both rows start with the organiser access "User"; only the first is expected to offer
        // the switch to the volunteer profile.
        var screen = Start(user, eventId, "User");
        Assert.Equal(offered, screen.Contains("Zu Volunteerprofil wechseln"));
    }

    [Fact]
    public void Check_in_without_self_check_in_shows_the_own_QR_code()
    {
        Start("carla");
        // Number matches the first screen line containing this text, so the test relies on this
        // time showing up only once on the start page.
        Tap("15:00 - 21:00 Uhr");
        Tap("QR-Code Check In");
        Assert.IsType<BarcodePage>(Current);
        // The barcode on the page must hold the volunteer's own id, in the same text form as the
        // Carla constant.
        Assert.Equal(Carla, Find<Telerik.Maui.Controls.RadBarcode>().Value);
    }

    [Theory]
    [InlineData("anna", "70000000-0000-0000-0000-000000000004", "Check-In", @"Du hast heute um \d\d:\d\d Uhr eingecheckt\.")]
    [InlineData("david", "70000000-0000-0000-0000-000000000009", "Check-In Storniert", @"Du bist noch nicht eingecheckt\. Bitte checke beim Schichtleiter ein\.")]
    [InlineData("anna", "70000000-0000-0000-0000-000000000010", "Check-In", @"Du bist noch nicht eingecheckt\.\n")]   // another shift's push: ignored
    public void Push_notification_updates_the_shift_page(string user, string einsatzId, string context, string expected)
    {
        Start(user);
        // " - " is part of every shift's time range, so this taps the first shift Number finds
        // from the top of the screen.
        Tap(" - ");
        var screen = Do($"push {context} {einsatzId}");
        // In the third row the \n requires the line to end right after "eingecheckt.", so a text
        // with one of the longer endings fails and the push for another shift must leave the page
        // as it was.
        Assert.Matches(expected, screen);
    }

    [Fact]
    public void Shift_leader_checks_in_by_menu_and_cancels_by_swipe()
    {
        Start("ben");
        Do("tab schichten");
        // A shift leader's own shift is opened from the schichten tab, then a volunteer row is
        // tapped, which is expected to offer Check-In as an answer.
        Tap("15:00 - 21:00 Uhr Olympiahalle");
        var screen = Tap("Carla Wagner");
        Assert.Contains("Check-In", screen);
        Do("answer Check-In");
        // The backend's record must now be checked in, which shows the menu answer reached the
        // server and not just the screen.
        Assert.True(Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000008")).Eingecheckt);

        // Swiping the David row left asks for confirmation; answering Ja must leave that
        // volunteer's record not checked in.
        Do($"swipe {Number("David Müller")} left");
        Do("answer Ja");
        Assert.False(Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000009")).Eingecheckt);
    }

    [Fact]
    public void Shift_page_opens_the_maps_app_and_the_shift_chat()
    {
        Start("anna");
        Tap("10:00 - 14:00 Uhr");
        Tap("Maps-App");
        // The launcher notice is compared as a whole, including the comma encoded as %2C in the
        // geo query.
        Assert.Equal("launcher opens geo:0,0?q=Marienplatz 1%2C 80331 München", LastNotice);
        var screen = Tap("Messenger");
        // The chat title is expected to combine "Schicht", the shift day as dd.MM., its start time
        // and its place.
        Assert.Equal($"Schicht {DateTime.Today:dd.MM.} 10:00 Marktplatz", ((ChatPage)Current).vm.Titel);
        Assert.Contains("Bitte die Getränkebons mitbringen.", screen);
    }

    [Fact]
    public void Messenger_without_chats_shows_the_empty_notice()
    {
        Start("erik");
        // The erik user has no chat, so the messenger tab is expected to show only the empty
        // notice.
        Assert.Contains("Keine Messages vorhanden", Do("tab messenger"));
    }

    [Theory]
    [InlineData("de-DE", "Volunteerhandbuch", "stadtfest-de.pdf")]
    [InlineData("en-US", "Volunteer handbook", "stadtfest-en.pdf")]
    public void Handbook_button_follows_the_language(string language, string button, string file)
    {
        Start("anna", language: language);
        // The button text and the opened file both follow the stored language, so each row must
        // name both.
        Tap(button);
        Assert.Equal("browser opens https://norlania.example/handbuch/" + file, LastNotice);
    }

    [Fact]
    public void Stored_language_is_used_by_the_shell_after_automatic_login()
    {
        var screen = Start("anna", language: "en-US");
        // The stored language must reach the shell too, not just the start page: its menu line is
        // expected in English.
        Assert.Contains("Your status", screen);
        Assert.Contains("menu: 1 Home  2 Volunteer handbook", screen);
    }

    [Theory]
    [InlineData("Volunteerhandbuch", "browser opens https://norlania.example/handbuch/stadtfest-de.pdf")]
    [InlineData("Meine Registrierung", "browser opens https://norlania.example/de/stadtfest-norlania/Volunteer/Volunteerdetails/")]
    [InlineData("Fragen und Antworten", "browser opens https://norlania.example/de/Home/App")]
    [InlineData("Datenschutz", "browser opens https://norlania.example/privacy.html")]
    [InlineData("Meine Events", "EventsPage")]
    public void Shell_menu_opens_its_links_and_the_events(string item, string expected)
    {
        Start("anna");
        // Menu looks up the item's number on the "menu: " line and runs the menu command with it.
        Menu(item);
        // The events item opens a page, so that row compares the current page's type name; every
        // other row compares the browser notice.
        Assert.Equal(expected, expected == "EventsPage" ? Current.GetType().Name : LastNotice);
    }

    [Theory]
    [InlineData(David, "Volunteer hat schon eingecheckt", "vibrates 100 ms")]
    [InlineData(Erik, "Heute keine Schicht", "vibrates 100 ms")]
    [InlineData("5a000000-0000-0000-0000-000000000009", "QR Code nicht akzeptiert.", "vibrates 500 ms")]   // unknown id
    [InlineData("kein QR-Code eines Volunteers", "QR Code nicht akzeptiert.", "vibrates 500 ms")]       // malformed code
    public void QR_check_in_tells_each_outcome(string scanned, string expected, string vibration)
    {
        // The olga user is started with the organiser access "User" to reach the scanner.
        Start("olga", Stadtfest, "User");
        // The first tap opens the scan page, and the second, on the similar but different text,
        // starts scanning there.
        Tap("Scan QR Code");
        Tap("Scan QR-Code");
        // The scan command passes text as if the camera had read it; the last row passes text that
        // is no id at all.
        var screen = Do("scan " + scanned);
        Assert.Contains(expected, screen);
        // The rows expect a short 100 ms vibration when the code belongs to a known volunteer who
        // can't be checked in, and 500 ms when the code is not accepted.
        Assert.Equal(vibration, LastNotice);
    }
}
