/*
 * Shows one assignment (shift) and lets the user check in or out, open a map, chat, call the
 * hotline and act on fellow volunteers in the shift list. Every action reads from the view model
 * in vm, which the caller must set before the page is used. Check-in changes come from three
 * sources: the user's own buttons, gestures and menu entries for other volunteers, and incoming
 * NotificationData messages. Each path calls HttpErfassungRepository.Checkin and updates local
 * state only when it returns true. It then recolours the affected volunteer with the same rule:
 * green or red on the shift's day, WhiteSmoke on any other day.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Cyronex.Volunteers.Phone.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Colors = Microsoft.Maui.Graphics.Colors;
using TapGestureRecognizer = Microsoft.Maui.Controls.TapGestureRecognizer;

namespace Cyronex.Volunteers.Phone;

public partial class EinsatzPage : ContentPage
{
    /// <summary>
    /// View model for the page; every handler except the message callback dereferences it without a
    /// null check, so it has to be assigned before the page can be interacted with.
    /// </summary>
    public EinsatzPageViewModel vm { get; set; }


    public EinsatzPage()
    {
        InitializeComponent();
        BuildPage();
        // The page itself is the recipient, and WeakReferenceMessenger does not keep it alive, so
        // the callback only fires while the page instance still exists.
        WeakReferenceMessenger.Default.Register<NotificationData>(this, (obj, item) =>
        {
            // Messages can arrive before vm or its assignment is loaded; they are ignored then.
            if (vm != null && vm.Einsatz != null)
            {
                // The message argument is a string, so the id is compared in text form, e.g. Id 42
                // matches arg "42".
                if (vm.Einsatz.Id.ToString() == item.arg)
                {


                    // Any other ctx value leaves the state unchanged but still runs the refresh
                    // and recolouring below.
                    switch (item.ctx)
                    {
                        case "Check-In":
                            vm.Einsatz.Eingecheckt = true;
                            vm.Einsatz.CheckInDatum = DateTime.Now;
                            break;
                        case "Check-In Storniert":
                            vm.Einsatz.Eingecheckt = false;
                            vm.Einsatz.CheckInDatum = null;
                            break;
                    }

                    // Recomputes the view model's check-in display after the flag or date changed.
                    vm.UpdateCheckIn();
                    if (vm.Volunteers != null)
                    {
                        // Only the entry for the current user's own volunteer id is recoloured
                        // here, not other team members.
                        var vol = vm.Volunteers.FirstOrDefault(x => x.Id == vm.VolunteerId);
                        if (vol != null)
                        {
                            // Today's shift shows green when checked in and red otherwise; a shift
                            // on another day is always WhiteSmoke regardless of the flag.
                            if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                            {
                                vol.CheckInColor = vm.Einsatz.Eingecheckt ? Colors.Green : Colors.Red;
                            }
                            else
                            {
                                vol.CheckInColor = Colors.WhiteSmoke;
                            }
                        }
                    }

                }
            }
        });

        // Hides the shell tab bar while this page is on the navigation stack.
        Shell.SetTabBarIsVisible(this, false);

    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

    }

    /// <summary>
    /// Opens the barcode page bound to the user's name and registration copied from vm.
    /// </summary>
    private async void QR_Clicked(object sender, EventArgs e)
    {
        var page = new BarcodePage();
        Shell.SetTabBarIsVisible(page, false);
        var ctx = new BarcodeViewModel()
        {
            Benutzername = vm.Benutzername,
            Anmeldung = vm.Anmeldung
        };
        page.BindingContext = ctx;
        await Navigation.PushAsync(page);
    }

    private void btnErfassung_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Needs both Venue and Lage; with either missing it falls back to the in-app MapPage.
    /// </summary>
    private async void Map_Clicked(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(vm.Einsatz.Venue) & !string.IsNullOrEmpty(vm.Einsatz.Lage))
        {
            // On platforms other than iOS and Android neither branch matches and nothing opens.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // The location text is escaped into the query.
                await Launcher.OpenAsync($"http://maps.apple.com/?q={Uri.EscapeDataString(vm.Einsatz.Lage)}");
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // The geo URI with 0,0 coordinates and a q parameter asks Android's map handler to
                // search for the escaped location text.
                await Launcher.OpenAsync($"geo:0,0?q={Uri.EscapeDataString(vm.Einsatz.Lage)}");
            }
        }
        else
        {
            var page = new MapPage();
            await Navigation.PushAsync(page);
        }
    }

    /// <summary>
    /// Self check-in from the page's own button.
    /// </summary>
    private async void CheckIn_Clicked(object sender, EventArgs e)
    {
        // Direct check-in is allowed in App mode, or in Schichtleiter mode when this user's
        // function on the shift is Schichtleiter; every other combination pushes the barcode page
        // instead.
        if ((vm.Einsatz.CheckInModus == CheckInModus.App) || ((vm.Einsatz.CheckInModus == CheckInModus.Schichtleiter) & (vm.Einsatz.Funktion == Einsatzfunktion.Schichtleiter)))
        {

            var repo = new HttpErfassungRepository();
            // Local state changes only if the server call reports success.
            if (await repo.Checkin(vm.Einsatz.Id, true))
            {
                vm.Einsatz.Eingecheckt = true;
                vm.Einsatz.CheckInDatum = DateTime.Now;
            }
            // Runs even when the check-in failed, so the display is refreshed from the unchanged
            // state.
            vm.UpdateCheckIn();
            if (vm.Volunteers != null)
            {
                var vol = vm.Volunteers.FirstOrDefault(x => x.Id == vm.VolunteerId);
                if (vol != null)
                {
                    if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                    {
                        vol.CheckInColor = vm.Einsatz.Eingecheckt ? Colors.Green : Colors.Red;
                    }
                    else
                    {
                        vol.CheckInColor = Colors.WhiteSmoke;
                    }
                }
            }
        }
        else
        {
            var page = new BarcodePage();
            Shell.SetTabBarIsVisible(page, false);
            var ctx = new BarcodeViewModel()
            {
                Benutzername = vm.Benutzername,
                Anmeldung = vm.Anmeldung
            };
            page.BindingContext = ctx;
            await Navigation.PushAsync(page);
        }
    }

    /// <summary>
    /// Undoes the user's own check-in after a yes/no confirmation; choosing no leaves everything
    /// untouched.
    /// </summary>
    private async void CancelCheckIn_Clicked(object sender, EventArgs e)
    {
        if (await DisplayAlert(AppResources.Rueckfrage, AppResources.EinsatzPage_Check_In_rueckgaengig_machen, AppResources.Ja, AppResources.Nein))
        {
            var repo = new HttpErfassungRepository();
            // On success the check-in date is cleared together with the flag, mirroring the
            // "Check-In Storniert" message handling.
            if (await repo.Checkin(vm.Einsatz.Id, false))
            {
                vm.Einsatz.Eingecheckt = false;
                vm.Einsatz.CheckInDatum = null;
            }
            vm.UpdateCheckIn();
            if (vm.Volunteers != null)
            {
                var vol = vm.Volunteers.FirstOrDefault(x => x.Id == vm.VolunteerId);
                if (vol != null)
                {
                    if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                    {
                        vol.CheckInColor = vm.Einsatz.Eingecheckt ? Colors.Green : Colors.Red;
                    }
                    else
                    {
                        vol.CheckInColor = Colors.WhiteSmoke;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the shift-wide chat, using the shift id as partner and a title built from the start
    /// time and venue, e.g. "Schicht 05.07. 18:30 Hall A".
    /// </summary>
    private async void Messenger_Clicked(object sender, EventArgs e)
    {
        var page = new ChatPage();
        Shell.SetTabBarIsVisible(page, false);
        var ctx = new ChatViewModel()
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

        page.vm = ctx;
        page.BindingContext = ctx;
        await Navigation.PushAsync(page);
        // InitChat runs only after the push has completed, when the chat page is already on
        // screen.
        page.InitChat();

    }

    /// <summary>
    /// The tapped volunteer arrives as the gesture's command parameter.
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        await ShowVolunteerMenu((Volunteer)e.Parameter);
    }

    /// <summary>
    /// Builds an action sheet for another volunteer and runs the chosen action; the resulting
    /// action string is compared against each resource text in turn.
    /// </summary>
    private async Task<bool> ShowVolunteerMenu(Volunteer volunteer)
    {
        if (volunteer != null)
        {
            // Tapping one's own entry does nothing and returns false.
            if (volunteer.Id == vm.VolunteerId) return false;
            // Defaults to the messenger action, so without a sheet the chat opens directly.
            string action = AppResources.Messenger;
            // Contact options appear only for a shift leader or when the volunteer's phone is
            // visible; otherwise the default chat action is used.
            if ((vm.IsSchichtleiter) | volunteer.IsMobiltelefonVisible)
            {
                List<string> buttons = new List<string>();
                buttons.Add("Messenger");
                if (!string.IsNullOrEmpty(volunteer.Mobiltelefon))
                {
                    buttons.Add(AppResources.Anrufen);
                    buttons.Add(AppResources.SMS_senden);
                }
                if (!string.IsNullOrEmpty(volunteer.Email))
                {
                    buttons.Add(AppResources.Email_senden);
                }

                // Check-in controls for others require today's shift, shift-leader rights and a
                // check-in mode of Schichtleiter or App.
                if ((vm.Einsatz.SchichtBeginn.Date == DateTime.Today) & vm.IsSchichtleiter & ((vm.Einsatz.CheckInModus == CheckInModus.Schichtleiter) | (vm.Einsatz.CheckInModus == CheckInModus.App)))
                {
                    if (!volunteer.Eingecheckt)
                    {
                        buttons.Add(AppResources.Check_In);
                    }
                    else
                    {
                        buttons.Add(AppResources.Check_In_stornieren);
                    }
                }

                // The sheet is shown only when there is more than the messenger entry; e.g. a
                // volunteer with no phone, no email and no check-in option goes straight to chat.
                if (buttons.Count > 1)
                    action = await DisplayActionSheet(volunteer.Name, AppResources.Abbrechen, null, buttons.ToArray());
            }
            // Choosing cancel returns the cancel text, which matches none of these branches.
            if (action == AppResources.Messenger)
            {
                var page = new ChatPage();
                var ctx = new ChatViewModel()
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

                page.vm = ctx;
                page.BindingContext = ctx;
                await Navigation.PushAsync(page);
                page.InitChat();
            }
            // Dialer failures, e.g. no phone app on the device, are reported as an alert.
            if (action == AppResources.Anrufen)
            {
                try
                {
                    PhoneDialer.Open(volunteer.Mobiltelefon);
                }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis, AppResources.Fehler_beim_Oeffnen_der_Telefon_Anwendung, AppResources.Abbrechen);
                }
            }
            if (action == AppResources.SMS_senden)
            {
                try
                {
                    await Microsoft.Maui.ApplicationModel.Communication.Sms.ComposeAsync(new SmsMessage("", volunteer.Mobiltelefon));
                }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis, AppResources.Fehler_beim_oeffnen_der_SMS_Anwendung, AppResources.Abbrechen);
                }
            }
            if (action == AppResources.Email_senden)
            {
                try
                {
                    List<string> recipients = new List<string>();
                    recipients.Add(volunteer.Email);
                    // The email subject is formatted from the registration's label, the shift
                    // start and the venue; the body is empty.
                    await Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync(string.Format(AppResources._0_Schicht_1_2, vm.Anmeldung.Bezeichnung, vm.Einsatz.SchichtBeginn.ToString("dd.MM. HH:mm"), vm.Einsatz.Venue), "", recipients.ToArray());
                }
                catch (Exception)
                {
                    await DisplayAlert(AppResources.Hinweis, AppResources.Fehler_beim_oeffnen_der_Email_Anwendung, AppResources.Abbrechen);
                }
            }
            // Checks the other volunteer in by their own assignment id, not the page's assignment.
            if (action == AppResources.Check_In)
            {
                var repo = new HttpErfassungRepository();
                if (await repo.Checkin(volunteer.EinsatzId, true))
                {
                    if (vm.Volunteers != null)
                    {
                        // Only on the shift's day is the flag set and the colour turned green; on
                        // another day just the WhiteSmoke colour is set.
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
            // Reversal for another volunteer asks for confirmation first, then turns the entry red
            // on the shift's day.
            if (action == AppResources.Check_In_stornieren)
            {
                if (await DisplayAlert(AppResources.Rueckfrage, AppResources.EinsatzPage_Check_In_rueckgaengig_machen, AppResources.Ja, AppResources.Nein))
                {

                    var repo = new HttpErfassungRepository();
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
        // True whenever the own-entry case did not apply, including a null volunteer.
        return true;
    }

    /// <summary>
    /// Dials the assignment's hotline number and reports a dialer failure as an alert.
    /// </summary>
    private async void btnTelefonAnsprechpartner(object sender, EventArgs e)
    {
        try
        {
            PhoneDialer.Open(vm.Einsatz.Hotline);
        }
        catch (Exception)
        {
            await DisplayAlert(AppResources.Hinweis, AppResources.Fehler_beim_Oeffnen_der_Telefon_Anwendung, AppResources.Abbrechen);
        }
    }

    /// <summary>
    /// Reloads the assignment from the menu and shows any exception message as an alert.
    /// </summary>
    private async void mnuRefresh(object sender, EventArgs e)
    {
        try
        {
            await vm.LoadData(vm.Einsatz.Id);
        }
        catch (Exception ex)
        {
            await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
        }
    }

    /// <summary>
    /// Pull-to-refresh handler.
    /// </summary>
    private async void RefreshView_Refreshing(object sender, EventArgs e)
    {
        // Keeps the refresh indicator running while LoadData is awaited.
        vm.IsRefreshing = true;
        try
        {
            await vm.LoadData(vm.Einsatz.Id);
        }
        catch (Exception ex)
        {
            await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
        }
        // Cleared after success or after the error alert is dismissed, so the indicator never
        // stays stuck after a failure.
        vm.IsRefreshing = false;

    }

    /// <summary>
    /// Swipe shortcuts on a volunteer entry: right checks in, left reverses after confirmation.
    /// </summary>
    private async void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
    {
        var vol = (Volunteer)e.Parameter;
        switch (e.Direction)
        {
            // Right swipe checks in immediately, without the rights checks that the action sheet
            // applies.
            case SwipeDirection.Right:
                var repo = new HttpErfassungRepository();
                if (await repo.Checkin(vol.EinsatzId, true))
                {
                    if (vm.Volunteers != null)
                    {
                        if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                        {
                            vol.Eingecheckt = true;
                            vol.CheckInColor = Colors.Green;
                        }
                        else
                        {
                            vol.CheckInColor = Colors.WhiteSmoke;
                        }
                    }
                }
                break;
            // Left swipe asks before reversing, as the other reversal paths do.
            case SwipeDirection.Left:
                if (await DisplayAlert(AppResources.Rueckfrage, AppResources.EinsatzPage_Check_In_rueckgaengig_machen, AppResources.Ja, AppResources.Nein))
                {
                    var repo2 = new HttpErfassungRepository();
                    if (await repo2.Checkin(vol.EinsatzId, false))
                    {
                        if (vm.Volunteers != null)
                        {
                            if (vm.Einsatz.SchichtBeginn.Date == DateTime.Today)
                            {
                                vol.Eingecheckt = false;
                                vol.CheckInColor = Colors.Red;
                            }
                            else
                            {
                                vol.CheckInColor = Colors.WhiteSmoke;
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The button carries the volunteer as its CommandParameter and opens the same menu as a tap.
    /// </summary>
    private async void Button_Clicked(object sender, EventArgs e)
    {
        var vol = (Volunteer)((Button)sender).CommandParameter;
        await ShowVolunteerMenu(vol);
    }

    /// <summary>
    /// The team page shares this page's view model instance, so changes made there show up here.
    /// </summary>
    private async void Button_Team_Clicked(object sender, EventArgs e)
    {
        var page = new TeamPage();
        page.vm = vm;
        page.BindingContext = vm;
        await Navigation.PushAsync(page);
    }
}
