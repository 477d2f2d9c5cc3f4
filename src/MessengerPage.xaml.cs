using System;
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

public partial class MessengerPage : ContentPage
{
	public MessengerPage()
	{
		InitializeComponent();
	}

    private async void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        await OnSelectionChanged(e);
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                BusyIndicator.IsBusy = true;
                await LoadData();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                BusyIndicator.IsBusy = false;
            }
        });

    }

    private async void btnVolunteerCenter_Click(object sender, EventArgs e)
    {
        await OnBtnVolunteerCenterClick(e);
    }

    /// <summary>
    /// The person's chats (Volunteer Center, volunteers, shifts); the page is its own binding context.
    /// </summary>
    public List<ChatInfo> Chats { get; set; }

    public ChatInfo SelectedItem { get; set; }

    private async Task LoadData()
    {
        HttpMessengerRepository repository = new HttpMessengerRepository();
        var data = await repository.GetChats(App.LoginInfo.PersonId.Value) ?? new List<ChatInfoDto>();

        Chats = data.Select(x => new ChatInfo(x)).ToList();
        BindingContext = this;
        OnPropertyChanged(nameof(Chats));

        pnlContent.IsVisible = Chats.Count > 0;
        pnlEmpty.IsVisible = Chats.Count == 0;
    }

    private async Task OnSelectionChanged(SelectionChangedEventArgs e)
    {
        // Clearing the selection below raises SelectionChanged again with nothing selected.
        if (e.CurrentSelection.FirstOrDefault() is not ChatInfo chatInfo) return;
        pnlContent.SelectedItem = null;

        if (chatInfo.Typ == MessageTyp.Zentrale)
        {
            await OnBtnVolunteerCenterClick(e);
            return;
        }

        // As TeamPage (volunteer) and EinsatzPage (shift) open them: the partner is the chat's id.
        await OpenChat(new ChatViewModel()
        {
            MessageTyp = chatInfo.Typ,
            Titel = chatInfo.Name,
            VeranstaltungId = App.LoginInfo.Anmeldung.VeranstaltungId,
            VolunteerId = App.LoginInfo.Anmeldung.VolunteerId,
            VolunteerName = App.LoginInfo.Anmeldung.VolunteerId.ToString(),
            PartnerId = chatInfo.Id,
            PartnerPersonId = chatInfo.PersonId,
            PartnerName = chatInfo.Name,
            Absendername = App.LoginInfo.Benutzername,
            PersonId = App.LoginInfo.PersonId.Value
        });
    }

    private async Task OnBtnVolunteerCenterClick(EventArgs e)
    {
        await OpenChat(new ChatViewModel()
        {
            MessageTyp = MessageTyp.Zentrale,
            Titel = "Volunteer Center",
            VeranstaltungId = App.LoginInfo.Anmeldung.VeranstaltungId,
            VolunteerId = App.LoginInfo.Anmeldung.VolunteerId,
            VolunteerName = App.LoginInfo.Anmeldung.VolunteerId.ToString(),
            PartnerId = Guid.Empty,
            PartnerPersonId = Guid.Empty,
            PartnerName = "Volunteer Center",
            Absendername = App.LoginInfo.Benutzername,
            PersonId = App.LoginInfo.PersonId.Value
        });
    }

    /// <summary>
    /// Opens the chat, then resets its unread count, as VolunteerPage does for the Volunteer Center.
    /// </summary>
    private async Task OpenChat(ChatViewModel chatVm)
    {
        ChatPage page = new ChatPage();
        page.vm = chatVm;
        page.BindingContext = chatVm;
        await Navigation.PushAsync(page);
        page.InitChat();

        HttpMessengerRepository repository = new HttpMessengerRepository();
        await repository.Reset(new ChatResetRequest()
        {
            VeranstaltungId = chatVm.VeranstaltungId,
            VolunteerId = chatVm.VolunteerId,
            Id = chatVm.PartnerId,
            Typ = chatVm.MessageTyp
        });
    }
}
