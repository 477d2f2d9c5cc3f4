using System;
using common;
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Resources;
using static System.Net.WebRequestMethods;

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

        if (!App.User.IsChatEnabled)
        {
            await DisplayAlert(AppResources.Messenger, "Du kannst das Chat-Feautre aktuell nicht verwenden, da die notwendige Push-Vorraussetzung nicht gegeben.", "OK");
            await Navigation.PushAsync(new MainPage());
        }
        //check if low on memory
        var trigger = Preferences.Get(common.Constants.PREF_WIPETRIGGER, DateTime.Now.ToString());
        var triggerTime = DateTime.Parse(trigger);

        if (triggerTime > DateTime.Now)
        {
            Preferences.Set(common.Constants.PREF_WIPETRIGGER, DateTime.Now.AddHours(1).ToString());

#if ANDROID
            Xamarin.Text.AwesomeTextInput.KeyboardHelper.HideKeyboard();
#endif
            await DisplayAlert2.Alert(AppResources.MainErrorMemory, AppResources.ActionTitleUpdateData, null, AppResources.ActionUpdateData, AppResources.ActionDeny);
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() => { (Microsoft.Maui.Controls.Application.Current as App).ReloadModel(); });
            return;
        }
        if (App.Masterdata.LastUpdate.AddMinutes(10).ToUniversalTime() < DateTime.Now.ToUniversalTime())
        {
            await App.Masterdata.UpdateAsync();
        }

        var user = DependencyService.Get<ILocalDbService>().GetUser();
        user.AmountOfLoggedInUses++;

        var messengerPageUri = common.Constants.RestUris.GetBaseUri(AppConstants.DomainUrl, AppConstants.SsoLoginUrl, WebViewLoginMode.MessengerPage, user.Credential, user.City);
        Uri = messengerPageUri;

        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                BusyIndicator.IsBusy = true;
                await LoadData();
            }
            catch (Exception ex)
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
}
