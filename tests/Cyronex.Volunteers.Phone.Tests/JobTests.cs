// One test per job of shared/JOBS.md, each driven through the app's own pages as a user does.
using Telerik.Maui.Controls;
using Map = Microsoft.Maui.Controls.Maps.Map;

namespace Cyronex.Volunteers.Phone.Tests;

public class JobTests : PhoneTest
{
    static string LogIn(string email, string password, string emailField = "E-Mail", string passwordField = "Passwort", string button = "Anmelden")
    {
        Type(emailField, email);
        Type(passwordField, password);
        return Tap(button);
    }

    // 1. Start and automatic login: the stored login opens the volunteer shell, the organiser shell or the form.
    [Theory]
    [InlineData("anna", Stadtfest, "Volunteer", typeof(AppShell), "Anna Berger")]
    [InlineData("paul", Winterlauf, "User", typeof(AdminShell), "Paul Neumann")]
    [InlineData(null, null, null, typeof(NavigationPage), "Anmeldung am System")]
    public void Job01_start_logs_in_with_the_stored_login(string user, string eventId, string access, Type shell, string shown)
    {
        var screen = Start(user, eventId, access);
        Assert.IsType(shell, PhoneHost.Phone.Window.Page);
        Assert.Contains(shown, screen);
    }

    // 2. Login form: e-mail and password open the event list; the stored device token is registered, the
    // password kept in the secure storage; an unreachable server shows its error.
    [Fact]
    public void Job02_login_form_opens_the_events_and_registers_the_device()
    {
        Start();
        Offline();
        var screen = LogIn("anna@example.org", "anna123");
        Assert.IsType<LoginPage>(Current);
        Assert.Contains("127.0.0.1:1", screen);

        Online();
        Preferences.Set("DeviceToken", "token-anna");
        screen = Tap("Anmelden");
        Assert.IsType<EventsPage>(Current);
        Assert.Contains("Stadtfest Norlania", screen);
        Assert.Contains("Winterlauf Norlania", screen);
        Assert.Equal(("token-anna", global::Volunteers.Server.Devices.Android), Data.Notifications[Id("30000000-0000-0000-0000-000000000001")]);
        Assert.False(Preferences.ContainsKey("Password"));
        Assert.Equal("anna123", Run(() => SecureStorage.Default.GetAsync("Password")));
    }

    // 3. Language: English on the login form, then every text and the chat placeholder follow it.
    [Fact]
    public void Job03_language_choice_switches_every_text()
    {
        Start();
        var screen = Tap("English");
        Assert.Contains("Log in with your login details.", screen);
        LogIn("anna@example.org", "anna123", "E-mail", "Password", "Log in");
        screen = Tap("Stadtfest Norlania");
        Assert.Contains("Your status", screen);
        Assert.Contains("Confirmed", screen);
        Assert.Contains("You have an assignment today.", screen);
        Assert.Contains("menu: 1 Home  2 Volunteer handbook", screen);
        screen = Tap("Volunteer Center Chat");
        Assert.Contains("entry (Type a message...)", screen);
    }

    // 4. Event choice: a registration opens the volunteer shell in the event's theme, an organiser access the admin shell.
    [Theory]
    [InlineData("Meine Veranstaltungen", typeof(VolunteerPage), "Volunteer", "BlueTheme")]
    [InlineData("Administration", typeof(AdminPage), "User", "NorlaniaTheme")]
    public void Job04_event_choice_stores_the_event_and_opens_its_shell(string tab, Type page, string access, string theme)
    {
        Start();
        LogIn("olga@example.org", "olga123");
        Tap(tab);
        Tap("Stadtfest Norlania");
        Assert.IsType(page, Current);
        Assert.Equal(Stadtfest, Preferences.Get("VeranstaltungId", ""));
        Assert.Equal(access, Preferences.Get("Access", ""));
        Assert.Equal(theme, Application.Current.Resources.MergedDictionaries.Last().GetType().Name);
    }

    // 5. Volunteer start page: name, status, department, unread messages, today's shift, news; the shift card opens it.
    // Offline, a refresh, the shift card and "Alle News" show the error and the page stays.
    [Fact]
    public void Job05_start_page_shows_the_volunteer_and_opens_the_current_shift()
    {
        var screen = Start("anna");
        foreach (var text in new[] { "Anna Berger", "Zusage", "Catering", "Du hast 3 ungelesene Nachrichten.", "Du hast heute einen Einsatz.",
            "10:00 - 14:00 Uhr", "Wetterwarnung", "Shirt-Ausgabe" })
            Assert.Contains(text, screen);
        Assert.DoesNotContain("Volunteers einchecken", screen);

        Offline();
        foreach (var command in new[] { "refresh", $"tap {Number("10:00 - 14:00 Uhr")}", $"tap {Number("Alle News")}" })
        {
            Assert.Contains("127.0.0.1:1", Do(command));
            Assert.Contains("Du hast heute einen Einsatz.", Do("answer Abbrechen"));
            Assert.IsType<VolunteerPage>(Current);
        }
        Online();
        screen = Tap("10:00 - 14:00 Uhr");
        Assert.IsType<EinsatzPage>(Current);
        Assert.Contains("Marktplatz", screen);
    }

    // 6. News for a volunteer (start page) and for an organiser (AdminPage), in the chosen language.
    [Theory]
    [InlineData("anna", Stadtfest, "Volunteer", "Willkommen beim Stadtfest")]
    [InlineData("paul", Winterlauf, "User", "Einsatzplanung läuft")]
    public void Job06_all_news_lists_the_event_news(string user, string eventId, string access, string oldest)
    {
        Start(user, eventId, access);
        var screen = Tap("Alle News");
        Assert.IsType<NewsPage>(Current);
        Assert.Contains(oldest, screen);
    }

    // 7. Shift plan: own shifts from today, all with the switch, refresh (offline: an alert, the list stays), PDF link.
    [Fact]
    public void Job07_shift_plan_lists_own_shifts_and_filters_by_day()
    {
        Start("anna");
        var screen = Do("tab schichten");
        string yesterday = DateTime.Today.AddDays(-1).ToString("dd.MM."), tomorrow = DateTime.Today.AddDays(1).ToString("dd.MM.");
        Assert.Contains("12:00 - 18:00 Uhr Festzelt", screen);
        Assert.DoesNotContain(yesterday, screen);
        screen = Do($"toggle {Number("switch")}");
        Assert.Contains(yesterday, screen);

        Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000010")).Status = global::Volunteers.Server.Einsatzstatus.Abgesagt;
        screen = Tap("Aktualisieren");
        Assert.DoesNotContain(tomorrow, screen);

        Offline();
        screen = Tap("Aktualisieren");
        Assert.Contains("127.0.0.1:1", screen);
        screen = Do("answer Abbrechen");
        Assert.Contains("10:00 - 14:00 Uhr Marktplatz", screen);
        Assert.Contains("127.0.0.1:1", Tap("10:00 - 14:00 Uhr Marktplatz"));
        Do("answer Abbrechen");
        Assert.IsType<SchichtenPage>(Current);
        Online();

        Tap("Einsatzplan als PDF");
        Assert.Contains("browser opens https://shiftplanner.example/de/stadtfest-norlania/Einsatzplan/", LastNotice);
    }

    // 8. Shift detail: self check-in in App mode, then its cancellation after the confirmation; a refresh shows a
    // check-in made elsewhere. Offline, a check-in changes nothing and a refresh shows the error.
    [Fact]
    public void Job08_shift_detail_checks_in_and_cancels()
    {
        Start("anna");
        Tap("10:00 - 14:00 Uhr");
        Offline();
        Assert.Contains("Du bist noch nicht eingecheckt.", Tap("Check In"));
        Assert.Contains("127.0.0.1:1", Tap("Aktualisieren"));
        Do("answer Abbrechen");
        Online();

        var screen = Tap("Check In");
        Assert.Matches(@"Du hast heute um \d\d:\d\d Uhr eingecheckt\.", screen);
        var einsatz = Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000004"));
        Assert.True(einsatz.Eingecheckt);

        screen = Tap("rückgängig");
        Assert.Contains("Check-In rückgängig machen?", screen);
        screen = Do("answer Ja");
        Assert.Contains("Du bist noch nicht eingecheckt.", screen);
        Assert.False(einsatz.Eingecheckt);

        einsatz.Eingecheckt = true;
        einsatz.CheckInDatum = DateTime.Today.AddHours(0.5);
        screen = Tap("Aktualisieren");
        Assert.Contains("Du hast heute um 00:30 Uhr eingecheckt.", screen);
    }

    // 9. Team page: the whole team; a member with a visible phone gets the menu (here: call).
    [Fact]
    public void Job09_team_page_lists_the_team_and_calls_the_contact()
    {
        Start("anna");
        Tap("10:00 - 14:00 Uhr");
        var screen = Tap("Team");
        Assert.IsType<TeamPage>(Current);
        foreach (var name in new[] { "Ben Krüger", "Anna Berger", "Olga Schmidt" })
            Assert.Contains(name, screen);
        screen = Tap("Ben Krüger");
        Assert.Contains("Anrufen", screen);
        Do("answer Anrufen");
        Assert.Equal("dialer calls +49 170 1000002", LastNotice);
    }

    // 10. Venues map: one pin per venue address of the own shifts plus the Volunteer Center; an address
    // that is not found gets no pin; offline the map shows the error.
    [Fact]
    public void Job10_venues_map_pins_the_own_venues()
    {
        Start("anna");
        Do("tab schichten");
        Tap("Kartenansicht der Venues");
        var pins = Find<Map>().Pins.Select(p => FormattableString.Invariant($"{p.Label} {p.Location.Latitude}")).ToList();
        Assert.Equal(new[] { "Marktplatz 48.1374", "Festzelt 48.1329", "Volunteer Center 48.1366" }, pins);

        Do("back");
        Data.Schichten.Where(s => s.Venue == "Festzelt").ToList().ForEach(s => s.Lage = "Nirgendwo 1");
        Tap("Kartenansicht der Venues");
        Assert.Equal(new[] { "Marktplatz", "Volunteer Center" }, Find<Map>().Pins.Select(p => p.Label));

        Do("back");
        Offline();
        Assert.Contains("127.0.0.1:1", Tap("Kartenansicht der Venues"));
    }

    // 11. Messenger list: the person's chats with their unread state; a tap opens the chat.
    [Fact]
    public void Job11_messenger_lists_the_chats_and_opens_one()
    {
        Start("anna");
        var screen = Do("tab messenger");
        Assert.Contains("Schicht " + DateTime.Today.ToString("dd.MM.") + " 10:00 Marktplatz", screen);
        Assert.Contains("Volunteer Center", screen);
        Assert.Contains("Du hast 1 ungelesene Nachricht.", screen);
        screen = Tap("Ben Krüger");
        Assert.IsType<ChatPage>(Current);
        Assert.Contains("Treffpunkt ist heute am Brunnen.", screen);
    }

    // 12. Chat: history with day separators, sending, unread count reset; offline it opens all the same.
    [Fact]
    public void Job12_chat_shows_the_history_and_sends()
    {
        Start("anna");
        Offline();
        Tap("Volunteer Center Chat");
        Do("back");
        Online();

        var screen = Tap("Volunteer Center Chat");
        Assert.Contains(DateTime.Today.AddDays(-2).ToString("dddd, dd.MM.yyyy"), screen);
        Assert.Contains("Danke! Wo bekomme ich mein Shirt?", screen);
        Assert.Equal(2, Data.Unread(Id(Anna)));

        Type("Schreibe eine Nachricht...", "Wann öffnet das Volunteer Center?");
        screen = Tap("➤");
        Assert.Contains("Wann öffnet das Volunteer Center?", screen);
        Assert.Contains(Data.Messages, m => m.AbsenderId == Id(Anna) && m.Text == "Wann öffnet das Volunteer Center?");
    }

    // 13. Own QR code: the registration's volunteer id with event and name.
    [Fact]
    public void Job13_qr_code_carries_the_volunteer_id()
    {
        Start("anna");
        var screen = Do("tab qr");
        Assert.Contains("Stadtfest Norlania", screen);
        Assert.Contains("Anna Berger", screen);
        Assert.Equal(Anna, Find<RadBarcode>().Value);
    }

    // 14. Shell menu: logout clears the stored login and shows the login form.
    [Fact]
    public void Job14_logout_clears_the_stored_login()
    {
        Start("anna");
        var screen = Menu("Logout");
        Assert.IsType<LoginPage>(Current);
        Assert.Contains("Anmeldung am System", screen);
        Assert.Equal("", Preferences.Get("Email", "") + Preferences.Get("VeranstaltungId", ""));
        Assert.Null(Run(() => SecureStorage.Default.GetAsync("Password")));
    }

    // 15. Organiser start page: event, name, top news; switch to the volunteer profile when both roles.
    [Fact]
    public void Job15_admin_start_page_shows_the_event_and_switches_profile()
    {
        var screen = Start("olga", Stadtfest, "User");
        Assert.Contains("stadtfest-norlania.jpg", screen);
        Assert.Contains("Olga Schmidt", screen);
        Assert.Contains("Wetterwarnung", screen);
        screen = Tap("Zu Volunteerprofil wechseln");
        Assert.IsType<VolunteerPage>(Current);
        Assert.Contains("Information", screen);
        Assert.Equal("Volunteer", Preferences.Get("Access", ""));
    }

    // 16. Shifts overview -> shift detail with the team's check-in colours; the member menu checks in.
    [Fact]
    public void Job16_admin_shift_shows_the_team_and_checks_in()
    {
        Start("olga", Stadtfest, "User");
        Do("tab adminschichten");
        var screen = Tap("15:00-21:00 Uhr");
        Assert.Contains("Olympiahalle", screen);
        var vm = ((AdminSchichtPage)Current).vm;
        Assert.Equal(Colors.Red, vm.Volunteers.Single(v => v.Vorname == "Carla").CheckInColor);
        Assert.Equal(Colors.Green, vm.Volunteers.Single(v => v.Vorname == "David").CheckInColor);

        Tap("Team");
        Tap("Carla Wagner");
        Do("answer Check-In");
        Assert.True(Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000008")).Eingecheckt);
        Assert.Equal(Colors.Green, vm.Volunteers.Single(v => v.Vorname == "Carla").CheckInColor);
    }

    // 17. Shift chats: the event's shift chats -> the shift chat, a center message in it under its sender's
    // name; offline the list shows the error.
    [Fact]
    public void Job17_shift_chats_list_and_open()
    {
        Start("olga", Stadtfest, "User");
        Offline();
        var screen = Do("tab schichtmessenger");
        Assert.Contains("127.0.0.1:1", screen);
        Do("answer Abbrechen");

        Online();
        var shiftMessage = Data.Messages.First(m => m.Text == "Bitte die Getränkebons mitbringen.");
        Data.Messages.Add(new global::Volunteers.Server.MessageRec { Id = Guid.NewGuid(), Typ = global::Volunteers.Server.MessageTyp.Schicht, VeranstaltungId = Id(Stadtfest),
            EmpfaengerId = shiftMessage.EmpfaengerId, Datum = DateTime.Now, Text = "Die Bons liegen im Volunteer Center.", Absendername = "Volunteer Center" });
        Do("tab adminstart");
        screen = Do("tab schichtmessenger");
        Assert.Contains("Olympiahalle", screen);
        screen = Tap("Marktplatz");
        Assert.IsType<ChatPage>(Current);
        Assert.Contains("Bitte die Getränkebons mitbringen.", screen);
        Assert.Contains("Die Bons liegen im Volunteer Center.", screen);
    }

    // 18. QR check-in: start, scan, result.
    [Fact]
    public void Job18_qr_check_in_checks_the_scanned_volunteer_in()
    {
        Start("olga", Stadtfest, "User");
        Do("tab checkin");
        Tap("button: Check-In");
        Tap("Scan QR-Code");
        var screen = Do("scan " + Carla);
        Assert.Contains("Carla Wagner", screen);
        Assert.Contains("15:00 - 21:00", screen);
        Assert.Equal("vibrates 100 ms", LastNotice);
        Assert.True(Data.Einsaetze.Single(e => e.Id == Id("70000000-0000-0000-0000-000000000008")).Eingecheckt);
    }

    // 19. Group chat: the group's messages, send; offline the send shows its failure.
    [Fact]
    public void Job19_group_chat_shows_and_sends_messages()
    {
        Start("olga", Stadtfest, "User");
        Do("tab adminschichten");
        Tap("10:00-14:00 Uhr");
        var screen = Tap("Messenger");
        Assert.IsType<AdminChatPage>(Current);
        Assert.Contains("Hallo Team, morgen um 10 Uhr geht es los.", screen);
        Type("Schreibe eine Nachricht...", "Danke an alle!");
        screen = Tap("➤");
        Assert.Contains("Danke an alle!", screen);
        Assert.Contains(Data.Messages, m => m.Text == "Danke an alle!" && m.EmpfaengerId == Id("60000000-0000-0000-0000-000000000002"));

        Offline();
        Type("Schreibe eine Nachricht...", "Noch da?");
        screen = Tap("➤");
        Assert.Contains("Senden fehlgeschlagen.", screen);
        screen = Do("answer OK");
        Assert.Contains("Danke an alle!", screen);
    }
}
