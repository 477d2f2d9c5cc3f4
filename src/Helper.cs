/*
 * Static helpers for localization, saved login and theming. TryLogin reads the saved email,
 * language and event id from Preferences and the password from SecureStorage, then logs in and
 * fills App.LoginInfo. It sets the culture and checks whether the person is a registered volunteer
 * or has user access for the saved event. The mode saved under "Access" decides which match sets
 * the theme and the returned route. GetLocalizedStatus and GetNachrichtentext turn server values
 * into AppResources text, so that text follows the culture SetLanguage sets.
 */
using System;
using System.Threading;
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Resources;
using Cyronex.Volunteers.Phone.Resources.Styles;

namespace Cyronex.Volunteers.Phone;

public static class Helper
{
    public static string GetLocalizedStatus(RegistrationStatus status)
    {
        switch (status)
        {
            case RegistrationStatus.Ausstehend:
                return AppResources.Status_Ausstehend;
            case RegistrationStatus.Zusage:
                return AppResources.Status_Zusage;
            case RegistrationStatus.Warteliste:
                return AppResources.Status_Warteliste;
            case RegistrationStatus.Absage:
                return AppResources.Status_Absage;
            case RegistrationStatus.Storno:
                return AppResources.Status_Storno;
            default:
                // Status values not listed above fall back to the pending text.
                return AppResources.Status_Ausstehend;
        }
    }

    /// <summary>
    /// The unread-messages text: singular for one message, plural otherwise.
    /// </summary>
    public static string GetNachrichtentext(int anzahl)
    {
        // The resource strings are format patterns whose first placeholder takes anzahl. Zero uses
        // the plural form.
        return string.Format(anzahl == 1 ? AppResources.Nachrichtentext : AppResources.Nachrichtentext_Plural, anzahl);
    }

    /// <summary>
    /// Reads saved settings from Preferences (the password is kept in SecureStorage and read by
    /// TryLogin). Missing keys come back as empty strings, not null, and VeranstaltungId stays null
    /// when no event id is stored.
    /// </summary>
    public static LoginData GetLoginData()
    {
        LoginData loginData = new LoginData();
        loginData.Email = Preferences.Get("Email", "");
        loginData.Language = GetLanguage();

        string veranstaltungId = Preferences.Get("VeranstaltungId", "");
        if(!string.IsNullOrEmpty(veranstaltungId))
        {
            // A stored value must be a valid Guid, because Guid.Parse throws otherwise.
            loginData.VeranstaltungId = Guid.Parse(veranstaltungId);
        }
        return loginData;
    }

    public static string GetLanguage()
    {
        string language = Preferences.Get("Language", "");
        if(string.IsNullOrEmpty(language))
        {
            // When nothing is saved, any culture whose name starts with "de", such as de-AT or
            // de-CH, maps to de-DE and every other culture maps to en-US. The choice is not saved
            // here.
            if (Thread.CurrentThread.CurrentCulture.Name.StartsWith("de"))
            {
                language = "de-DE";
            }
            else
            {
                language = "en-US";
            }
        }
        return language;
    }
    public async static Task<string> TryLogin()
    {
        // Stays empty when credentials are missing, the login fails, no event is saved or nothing
        // matches the saved mode. Otherwise it becomes "Volunteer" or "User".
        string loginResult = "";
        LoginData loginData = Helper.GetLoginData();
        loginData.Password = await SecureStorage.Default.GetAsync("Password") ?? "";
        // Both email and password must be non-empty before any network call is made.
        if (!string.IsNullOrEmpty(loginData.Email) & !string.IsNullOrEmpty(loginData.Password))
        {

            HttpAccountRepository accountRepository = new HttpAccountRepository();
            LoginResponseDto loginResponse = await accountRepository.Login(loginData.Email, loginData.Password);
            if (loginResponse.IsValid)
            {
                string language = loginData.Language;
                if(string.IsNullOrEmpty(language))
                {
                    language = "de-DE";
                    Preferences.Set("Language", language);
                }

                App.Benutzername = loginResponse.Name;

                // Replaced on each valid login, so any Anmeldung or Eventzugriff from an earlier
                // session is dropped.
                App.LoginInfo = new LoginInfo() { Email = loginData.Email, Password = loginData.Password, Benutzername = loginResponse.Name, Language = language, 
                                                  IsVolunteer = loginResponse.IsVolunteer, IsUser = loginResponse.IsUser, PersonId = loginResponse.PersonId, BenutzerId = loginResponse.BenutzerId };
                
                // The culture is set for every valid login, whether or not an event matches below.
                SetLanguage(language);

                bool isVolunteerForSelectedEvent = false;
                if (loginData.VeranstaltungId.HasValue)
                {
                    // The mode defaults to Volunteer when none was saved.
                    string access = Preferences.Get("Access", "Volunteer");

                    if (App.LoginInfo.IsVolunteer)
                    {
                        HttpPersonRepository personRepository = new HttpPersonRepository();
                        // Requires a PersonId for volunteer accounts, because Value throws when it
                        // is null.
                        List<Anmeldung> anmeldungen = await personRepository.Anmeldungen(App.LoginInfo.PersonId.Value);
                        Anmeldung anmeldung = anmeldungen.FirstOrDefault(x => x.VeranstaltungId == loginData.VeranstaltungId);
                        if (anmeldung != null)
                        {
                            App.LoginInfo.Anmeldung = anmeldung;
                            App.LoginInfo.VeranstaltungId = anmeldung.VeranstaltungId;
                            App.LoginInfo.Accessmodus = Accessmodus.Volunteer;
                            isVolunteerForSelectedEvent = true;
                            // The registration is stored in either mode, but the theme and the
                            // result are set only when the saved mode is Volunteer.
                            if(loginResponse.IsVolunteer & access == "Volunteer")
                            {
                                SetTheme(anmeldung.Theme);
                                loginResult = "Volunteer";
                            }
                        }
                    }

                    // Runs after the volunteer check, so when both match, the user access
                    // overwrites VeranstaltungId, Accessmodus and BenutzerId. Accessmodus then
                    // ends as User even when the saved mode is Volunteer.
                    if(App.LoginInfo.IsUser)
                    {
                        List<Eventzugriff> eventZugriffe = await accountRepository.Veranstaltungen(App.LoginInfo.Email);
                        Eventzugriff eventZugriff = eventZugriffe.FirstOrDefault(x => x.VeranstaltungId == loginData.VeranstaltungId);
                        if (eventZugriff != null)
                        {
                            App.LoginInfo.Eventzugriff = eventZugriff;
                            App.LoginInfo.VeranstaltungId = eventZugriff.VeranstaltungId;
                            App.LoginInfo.Accessmodus = Accessmodus.User;
                            App.LoginInfo.BenutzerId = eventZugriff.BenutzerId;
                            if (loginResponse.IsUser & access == "User")
                            {
                                // User mode always uses the Norlania theme, whatever the event's
                                // own theme is.
                                SetTheme(Theme.Norlania);
                                loginResult = "User";
                            }

                            // Set only when the registration and the user access both match the
                            // saved event.
                            if (isVolunteerForSelectedEvent)
                            {
                                App.LoginInfo.IsUserAndVolunteerForSelectedEvent = true;
                            }
                        }
                    }
                }
            }
        }
        return loginResult;
    }

    public static void SetLanguage(string language)
    {
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(language);
        Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
        // The culture set above flows only with this async call; the default also reaches its caller.
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo(language);

        // The main thread gets the same culture, since this method can run on another thread after
        // an await.
        Microsoft.Maui.Controls.Device.BeginInvokeOnMainThread(() =>
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(language);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
        });
    }

    public static void SetLanguageForCurrentThread(string language)
    {
        var culture = new System.Globalization.CultureInfo(language);
        Thread.CurrentThread.CurrentCulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
        // Unlike SetLanguage, this leaves both the default culture for new threads and the main
        // thread's culture unchanged.
        System.Globalization.CultureInfo.CurrentCulture = culture;
        System.Globalization.CultureInfo.CurrentUICulture = culture;
    }

    /// <summary>
    /// A null or unlisted theme falls back to Norlania.
    /// </summary>
    public static void SetTheme(Theme? theme)
    {
        // The last merged dictionary is taken to be the active theme and is removed before the new
        // theme is added. Last throws when there are no merged dictionaries.
        Application.Current.Resources.MergedDictionaries.Remove(Application.Current.Resources.MergedDictionaries.Last());

        if (theme != null)
        {
            switch (theme)
            {
                case Theme.Norlania:
                    // Adding a ResourceDictionary to Resources merges it, so the new theme becomes
                    // the last merged dictionary and is the one the next call removes.
                    Application.Current.Resources.Add(new NorlaniaTheme());
                    break;
                case Theme.SkiWM2025:
                    Application.Current.Resources.Add(new SkiWM2025Theme());
                    break;
                case Theme.Turnfest2025:
                    Application.Current.Resources.Add(new Turnfest2025Theme());
                    break;
                case Theme.BlueTheme:
                    Application.Current.Resources.Add(new BlueTheme());
                    break;
                case Theme.GreenTheme:
                    Application.Current.Resources.Add(new GreenTheme());
                    break;
                case Theme.YellowTheme:
                    Application.Current.Resources.Add(new YellowTheme());
                    break;
                case Theme.RedTheme:
                    Application.Current.Resources.Add(new RedTheme());
                    break;
                default:
                    Application.Current.Resources.Add(new NorlaniaTheme());
                    break;
            }
        }
        else
        {
            Application.Current.Resources.Add(new NorlaniaTheme());
        }
    }
}
