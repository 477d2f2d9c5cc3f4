/*
 * Shows a shift's team and, when a member is tapped, offers a context menu of contact and check-in
 * actions built from the page's view model and that member's data. The tap handler passes the
 * tapped Volunteer to ShowVolunteerMenu, which builds the menu, runs the chosen action and, after
 * a successful server call, updates the member's check-in state in place. Both the per-person chat
 * and the shift-wide chat push a ChatPage whose view model is filled from the registration in `vm`
 * and the app's login info, then call InitChat. The handlers read `vm` without a null check, so it
 * must be assigned before the page is used.
 */
using Microsoft.Maui.Controls;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

public partial class TeamPage : ContentPage
{
    /// <summary>
    /// Page state supplied from outside; the constructor leaves it null.
    /// </summary>
    public EinsatzPageViewModel vm { get; set; }
    public TeamPage()
	{
		InitializeComponent();
        // Hides the Shell tab bar while this page is shown.
        Shell.SetTabBarIsVisible(this, false);
    }

    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // The gesture's command parameter is cast directly to Volunteer; a parameter of another
        // type throws here, while null passes through and is ignored by ShowVolunteerMenu.
        await ShowVolunteerMenu((Volunteer)e.Parameter);
    }

    /// <summary>
    /// Returns false only when the tapped entry is the user's own; otherwise true, even when the
    /// sheet was cancelled or an action failed.
    /// </summary>
    private async Task<bool> ShowVolunteerMenu(Volunteer volunteer)
    {
        if (volunteer != null)
        {
            if (volunteer.Id == vm.VolunteerId)
            {
                // eigenen Eintrag nicht bearbeiten
                return false;
            }
            // The messenger is the default, so when no sheet is shown the tap opens the chat
            // directly. This happens when the user is not shift leader and the member hides their
            // phone, or when the menu has only one entry.
            var action = AppResources.Messenger;
            if (vm.IsSchichtleiter || volunteer.IsMobiltelefonVisible)
            {
                List<string> menue = new List<string>() { "Messenger" };
                if (!string.IsNullOrEmpty(volunteer.Mobiltelefon))
                {
                    menue.Add(AppResources.Anrufen);
                    menue.Add(AppResources.SMS_senden);
                }
                if (!string.IsNullOrEmpty(volunteer.Email))
                {
                    menue.Add(AppResources.Email_senden);
                }

                // Check-in entries are offered only on the shift's own day, only to a shift
                // leader, and only when check-in is done by the shift leader or by app. For
                // example, a shift starting today at 18:00 in App mode shows Check_In for a member
                // not yet checked in.
                if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today
                    && vm.IsSchichtleiter
                    && (vm.Einsatz.CheckInModus == CheckInModus.Schichtleiter
                    || vm.Einsatz.CheckInModus == CheckInModus.App)
                )
                {
                    if (!volunteer.Eingecheckt)
                    {
                        menue.Add(AppResources.Check_In);
                    }
                    else
                    {
                        menue.Add(AppResources.Check_In_stornieren);
                    }
                }
                // A single entry leaves nothing to choose, so the sheet is skipped.
                if (menue.Count > 1)
                {
                    action = await DisplayActionSheet(volunteer.Name, AppResources.Abbrechen, null, menue.ToArray());
                }
            }

            // The chosen text is compared with each resource string in turn; cancelling returns
            // the Abbrechen text, which matches no branch.
            if (action == AppResources.Messenger)
            {
                var page = new ChatPage();
                var chatViewModel = new ChatViewModel()
                {
                    MessageTyp = MessageTyp.Volunteer,
                    Titel = volunteer.Name,
                    VeranstaltungId = vm.Anmeldung.VeranstaltungId,
                    VolunteerId = vm.Anmeldung.VolunteerId,
                    VolunteerName = vm.Anmeldung.VolunteerId.ToString(),
                    PartnerId = volunteer.Id,
                    PartnerName = volunteer.Name,
                    Absendername = App.LoginInfo.Benutzername,
                    PersonId = App.LoginInfo.PersonId.Value
                };
                page.vm = chatViewModel;

                page.BindingContext = chatViewModel;

                await Navigation.PushAsync(page);
                // InitChat runs only after the push has completed, so the chat starts once the
                // page is on the navigation stack.
                page.InitChat();
            }
            if (action == AppResources.Anrufen)
            {
                // Any exception from the dialer, for example on a device without telephony, is
                // turned into a notice.
                try { Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Open(volunteer.Mobiltelefon); }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis, AppResources.Fehler_beim_Oeffnen_der_Telefon_Anwendung,
                        AppResources.Abbrechen);
                }

            }
            if (action == AppResources.SMS_senden)
            {
                try
                {
                    await Microsoft.Maui.ApplicationModel.Communication.Sms.ComposeAsync(
                        new SmsMessage("", volunteer.Mobiltelefon));
                }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis,
                        AppResources.Fehler_beim_oeffnen_der_SMS_Anwendung, AppResources.Abbrechen);
                }
            }
            if (action == AppResources.Email_senden)
            {
                try
                {
                    // The subject is formatted from the registration's designation, the shift
                    // start as "dd.MM. HH:mm" (e.g. 05.07. 18:00) and the venue; the body is
                    // empty.
                    await Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync(
                        string.Format(AppResources._0_Schicht_1_2,
                            vm.Anmeldung.Bezeichnung,
                            vm.Einsatz.SchichtBeginn.ToString("dd.MM. HH:mm"),
                            vm.Einsatz.Venue),
                        "", new string[] { volunteer.Email });

                }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis,
                        AppResources.Fehler_beim_oeffnen_der_Email_Anwendung, AppResources.Abbrechen);
                }
            }
            if (action == AppResources.Check_In)
            {
                HttpErfassungRepository repo = new HttpErfassungRepository();
                // The member's EinsatzId and true check them in on the server; the local entry
                // changes only if the call reports success.
                if (await repo.Checkin(volunteer.EinsatzId, true))
                {
                    if (vm.Volunteers != null)
                    {
                        // On today's shift the member is marked checked in and green. Otherwise
                        // only the colour is reset and Eingecheckt is left as it was.
                        if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                        {
                            volunteer.Eingecheckt = true;
                            volunteer.CheckInColor = Colors.Green;
                        }
                        else
                        {
                            volunteer.CheckInColor = Colors.WhiteSmoke;
                        }
                    }
                }

            }
            if (action == AppResources.Check_In_stornieren)
            {
                // Undoing a check-in asks for confirmation first; answering no leaves both server
                // and list unchanged.
                if (await DisplayAlert(AppResources.Rueckfrage,
                    AppResources.EinsatzPage_Check_In_rueckgaengig_machen, AppResources.Ja,
                    AppResources.Nein))
                {
                    HttpErfassungRepository repo = new HttpErfassungRepository();
                    // Passing false reverses the check-in; on success today's entry goes back to
                    // unchecked and red.
                    if (await repo.Checkin(volunteer.EinsatzId, false))
                    {
                        if (vm.Volunteers != null)
                        {
                            if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                            {
                                volunteer.Eingecheckt = false;
                                volunteer.CheckInColor = Colors.Red;
                            }
                            else
                            {
                                volunteer.CheckInColor = Colors.WhiteSmoke;
                            }
                        }

                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Opens the group chat for the whole shift, using the shift id as partner and "Schicht" plus
    /// start time and venue as title and partner name. Unlike the per-person chat, it also hides
    /// the tab bar on the chat page.
    /// </summary>
    private async void Messenger_Clicked(object sender, EventArgs e)
    {
        var page = new ChatPage();
        Shell.SetTabBarIsVisible(page, false);

        var chatViewModel = new ChatViewModel()
        {
            MessageTyp = MessageTyp.Schicht,
            Titel = $"Schicht {vm.Einsatz.SchichtBeginn.ToString("dd.MM. HH:mm")} {vm.Einsatz.Venue}",
            VeranstaltungId = vm.Anmeldung.VeranstaltungId,
            VolunteerId = vm.Anmeldung.VolunteerId,
            VolunteerName = vm.Anmeldung.VolunteerId.ToString(),
            PartnerId = vm.Einsatz.SchichtId,
            PartnerName = $"Schicht {vm.Einsatz.SchichtBeginn.ToString("dd.MM. HH:mm")} {vm.Einsatz.Venue}",
            Absendername = App.LoginInfo.Benutzername,
            PersonId = App.LoginInfo.PersonId.Value
        };
        page.vm = chatViewModel;

        page.BindingContext = chatViewModel;

        await Navigation.PushAsync(page);
        page.InitChat();
    }
}
