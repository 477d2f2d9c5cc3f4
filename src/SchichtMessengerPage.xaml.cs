/*
 * Lists the signed-in volunteer's shift chats for the current event and opens a chat for the one
 * selected. Each time the page appears it builds a new view model, fills its Chats from the
 * repository, binds it and shows either the content or the empty panel. Selecting an item pushes a
 * chat page set up as a shift chat, then clears the selection.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Cyronex.Volunteers.Phone.Resources;
using Microsoft.Maui.Essentials;
using System.Net.Http.Json;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Extensions.Configuration;

namespace Cyronex.Volunteers.Phone;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SchichtMessengerPage : ContentPage
{
    /// <summary>
    /// Replaced on every appearance, so the selection handler reads the current instance.
    /// </summary>
    public SchichtMessengerViewModel vm { get; set; }

    public SchichtMessengerPage()
    {
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        vm = new SchichtMessengerViewModel();
        vm.VeranstaltungId = App.LoginInfo.Eventzugriff.VeranstaltungId;

		HttpAdminRepository repository = new HttpAdminRepository();

		vm.Chats = new ObservableCollection<SchichtChatItem>();

		// The list is rebuilt on every appearance, so returning from a chat reloads all shift
		// chats; if the call fails, the error is shown and the list stays empty.
		try
		{
			foreach (var item in await repository.GetSchichtChats())
			{
				vm.Chats.Add(new SchichtChatItem()
				{
					Id = item.Id,
					Beginn = item.Beginn,
					Ende = item.Ende,
					Venue = item.Venue,
					Fachbereich = item.Fachbereich,
					Jobtitel = item.Jobtitel,
					Datum_Messenger = item.Datum_Messenger,
					Anzahl = item.Anzahl,
					Schichtleiter = item.Schichtleiter
				});
			}
		}
		catch (Exception ex)
		{
			await DisplayAlert(AppResources.Hinweis, ex.Message, AppResources.Abbrechen);
		}

		// Bound only after loading, so the view gets the finished list.
		BindingContext = vm;

		BusyIndicator.IsBusy = false;
		BusyIndicator.IsVisible = false;

		// A failed load leaves zero items, so the empty panel shows.
		pnlContent.IsVisible = vm.Chats.Count > 0;
		pnlEmpty.IsVisible = vm.Chats.Count == 0;

        base.OnAppearing();
    }

    private async void CollectionView_SelectionChanged(object sender, Telerik.Maui.RadSelectionChangedEventArgs e)
    {
		// Nothing is opened without a selected item.
		if (vm.SelectedItem is null) return;

		SchichtChatItem schicht = vm.SelectedItem;

		ChatPage page = new ChatPage();

		ChatViewModel chatVm = new ChatViewModel();
		chatVm.MessageTyp = MessageTyp.Schicht;
		// The format gives day, month and 24-hour time; PartnerName below uses the same text.
		chatVm.Titel = $"Schicht {schicht.Beginn.ToString("dd.MM. HH:mm")} {schicht.Fachbereich} {schicht.Venue}";
		chatVm.VeranstaltungId = vm.VeranstaltungId;
		// Value requires a signed-in user and throws when BenutzerId has no value.
		chatVm.VolunteerId = App.LoginInfo.BenutzerId.Value;
		chatVm.VolunteerName = App.LoginInfo.BenutzerId.ToString();
		chatVm.PartnerId = schicht.Id;
		chatVm.PartnerPersonId = Guid.Empty;
		chatVm.PartnerName = $"Schicht {schicht.Beginn.ToString("dd.MM. HH:mm")} {schicht.Fachbereich} {schicht.Venue}";
		chatVm.Absendername = App.LoginInfo.Benutzername;

		page.vm = chatVm;
		page.BindingContext = chatVm;

		await Navigation.PushAsync(page);

		// Called after the push completes, so the page is already on the navigation stack.
		page.InitChat();

		((Telerik.Maui.Controls.RadCollectionView)sender).SelectedItem = null;
		// Clearing both lets the same shift be selected again to reopen it.
		vm.SelectedItem = null;
	}
}
