/*
 * Shows the organiser's view of one shift. The team list gets a generated item template, and a
 * toolbar button opens the shift's group chat. Tapping a volunteer passes the tapped item to
 * ShowVolunteerMenu, which builds an action sheet from that volunteer's contact data and the shift
 * date, then carries out the chosen action. Both paths read vm.Schicht, so vm has to be assigned
 * before the page is used.
 */
using System;
using System.Threading.Tasks;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

public partial class AdminSchichtPage : ContentPage
{
    public AdminSchichtViewModel vm { get; set; }

    public AdminSchichtPage()
    {
        InitializeComponent();
        Shell.SetTabBarIsVisible(this, false);
        teamList.ItemTemplate = CreateVolunteerItemTemplate();
        var messengerItem = new ToolbarItem { Text = AppResources.Messenger, IconImageSource = CreateIcon("\uF27A", 24) };
        messengerItem.Clicked += Messenger_Clicked;
        ToolbarItems.Add(messengerItem);
    }
    /// <summary>
    /// Tap on a volunteer in the list - show a menu
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // A null parameter reaches ShowVolunteerMenu, which returns false without showing
        // anything.
        await ShowVolunteerMenu((Volunteer)e.Parameter);
    }

    /// <summary>
    /// The organiser's menu: the Volunteer Center chat with the volunteer, call, SMS, e-mail, and
    /// check-in or its cancellation on the shift's day.
    /// </summary>
    private async Task<bool> ShowVolunteerMenu(Volunteer volunteer)
    {
        if (volunteer == null)
            return false;
        // Messenger is always offered; call and SMS only appear when a mobile number is present.
        List<string> menue = new List<string>() { AppResources.Messenger };
        if (!string.IsNullOrEmpty(volunteer.Mobiltelefon))
        {
            menue.Add(AppResources.Anrufen);
            menue.Add(AppResources.SMS_senden);
        }
        if (!string.IsNullOrEmpty(volunteer.Email))
            menue.Add(AppResources.Email_senden);
        // Check-in is only offered when the shift begins today, and the label follows the
        // volunteer's current state.
        if (vm.Schicht.Beginn.Date == DateTime.Today)
            menue.Add(volunteer.Eingecheckt ? AppResources.Check_In_stornieren : AppResources.Check_In);

        // Choices are matched by their localized text, so the labels must differ from each other.
        // Dismissing the sheet matches no branch and falls through to return true.
        var action = await DisplayActionSheet(volunteer.Name, AppResources.Abbrechen, null, menue.ToArray());
        if (action == AppResources.Messenger)
        {
            var page = new ChatPage();
            page.vm = new ChatViewModel()
            {
                MessageTyp = MessageTyp.Zentrale,
                Titel = volunteer.Name,
                VeranstaltungId = App.LoginInfo.VeranstaltungId,
                VolunteerId = volunteer.Id,
                VolunteerName = volunteer.Name,
                PartnerName = "Volunteer Center",
                Absendername = App.LoginInfo.Benutzername,
                PersonId = volunteer.PersonId
            };
            page.BindingContext = page.vm;
            await Navigation.PushAsync(page);
            // The chat is initialised only after the page has been pushed.
            page.InitChat();
        }
        // The catch covers only call, SMS and e-mail; its message is chosen by action, with the
        // e-mail text as the fallback.
        try
        {
            if (action == AppResources.Anrufen)
                PhoneDialer.Open(volunteer.Mobiltelefon);
            if (action == AppResources.SMS_senden)
                await Sms.ComposeAsync(new SmsMessage("", volunteer.Mobiltelefon));
            if (action == AppResources.Email_senden)
                await Email.ComposeAsync(string.Format(AppResources._0_Schicht_1_2, App.LoginInfo.Veranstaltungsbezeichnung,
                    vm.Schicht.Beginn.ToString("dd.MM. HH:mm"), vm.Schicht.Venue), "", new string[] { volunteer.Email });
        }
        catch (Exception)
        {
            await DisplayAlert(AppResources.Hinweis, action == AppResources.Anrufen ? AppResources.Fehler_beim_Oeffnen_der_Telefon_Anwendung
                : action == AppResources.SMS_senden ? AppResources.Fehler_beim_oeffnen_der_SMS_Anwendung : AppResources.Fehler_beim_oeffnen_der_Email_Anwendung, AppResources.Abbrechen);
        }
        if (action == AppResources.Check_In || action == AppResources.Check_In_stornieren)
        {
            bool eingecheckt = action == AppResources.Check_In;
            // Undoing a check-in needs confirmation; answering no returns false without contacting
            // the server.
            if (!eingecheckt && !await DisplayAlert(AppResources.Rueckfrage, AppResources.EinsatzPage_Check_In_rueckgaengig_machen, AppResources.Ja, AppResources.Nein))
                return false;
            // Local state and colour change only when the repository reports success.
            if (await new HttpErfassungRepository().Checkin(volunteer.EinsatzId, eingecheckt))
            {
                volunteer.Eingecheckt = eingecheckt;
                volunteer.CheckInColor = eingecheckt ? Colors.Green : Colors.Red;
            }
        }
        return true;
    }

    /// <summary>
    /// Messenger button has been clicked
    /// </summary>
    private async void Messenger_Clicked(object? sender, EventArgs e)
    {
        // The group id is the shift id, giving a title such as "Schicht 05.07. 14:30 Halle".
        var group = new GroupViewModel { GruppenId = vm.SchichtId, Titel = $"Schicht {vm.Schicht.Beginn.ToString("dd.MM. HH:mm")} {vm.Schicht.Venue}" };
        await Navigation.PushAsync(new AdminChatPage(group, App.LoginInfo.Email));
    }

}
