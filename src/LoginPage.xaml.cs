/*
 * Runs the sign-in screen. It checks that email and password are filled, stores the current
 * language again, asks the account repository to log in, and on success saves the credentials,
 * fills the app-wide login info and opens the events page. Volunteers also send the device's push
 * token to the person repository. A rejected login or any thrown exception ends up in the view
 * model's error message.
 */
using Microsoft.Maui.Storage;
using Cyronex.Volunteers.Phone.Resources;
using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone;

public partial class LoginPage : ContentPage
{
	public LoginViewModel vm { get; set; }

	public LoginPage()
	{
		vm = new LoginViewModel();

		InitializeComponent();

		// The binding context is set after InitializeComponent, so the XAML bindings resolve
		// against vm.
		BindingContext = vm;
	}

	private async void Login_Clicked(object sender, EventArgs e)
	{
		// If either field is empty, the handler ends silently and no error message is set.
		if (string.IsNullOrEmpty(vm.Email) | string.IsNullOrEmpty(vm.Password))
			return;

		// The language from Helper is written back through SetLanguage, so Preferences and the
		// view model match it before the request.
		var lang = Helper.GetLanguage();

		SetLanguage(lang);

		try
		{
			var accountRepository = new HttpAccountRepository();

			LoginResponseDto loginResponse = await accountRepository.Login(vm.Email, vm.Password);

			if (loginResponse.IsValid)
			{
				App.Benutzername = loginResponse.Name;

				Preferences.Set("Email", vm.Email);
				await SecureStorage.Default.SetAsync("Password", vm.Password);
				// Removing this preferences key leaves the password only in secure storage.
				Preferences.Remove("Password");

				App.LoginInfo = new LoginInfo
				{
					Email = vm.Email,
					Password = vm.Password,
					Benutzername = loginResponse.Name,
					Language = vm.Language,
					IsVolunteer = loginResponse.IsVolunteer,
					IsUser = loginResponse.IsUser
				};

				if (loginResponse.IsVolunteer)
				{
					// PersonId is copied only for volunteers, because the notification
					// registration below needs it.
					App.LoginInfo.PersonId = loginResponse.PersonId.Value;

					// Device Token schicken
					var token = Preferences.Get("DeviceToken", "");

					if (!string.IsNullOrEmpty(token))
					{
						// Any platform other than iOS or Android is sent as Unknown.
						Devices device = Devices.Unknown;

						if (DeviceInfo.Platform == DevicePlatform.iOS)
						{
							device = Devices.iOS;
						}
						else if (DeviceInfo.Platform == DevicePlatform.Android)
						{
							device = Devices.Android;
						}

						HttpPersonRepository personRepository = new HttpPersonRepository();
						await personRepository.RegisterNotification(App.LoginInfo.PersonId.Value, token, device);
					}

				}

				await Navigation.PushAsync(new EventsPage());
			}
			else
			{
				// A rejected login is shown through the view model and nothing is thrown.
				vm.ErrorMessage = loginResponse.ErrorMessage;
			}
		}
		catch (Exception ex)
		{
			vm.ErrorMessage = ex.Message;
		}
	}

	private async void Zugangsdaten_Click(object sender, EventArgs e)
	{
		await Browser.OpenAsync("https://helper-portal.example/de/Account/Kennwort", BrowserLaunchMode.SystemPreferred);
	}

	private async void Datenschutz_Click(object sender, EventArgs e)
	{
		await Browser.OpenAsync("https://helper-portal.example/privacy.html", BrowserLaunchMode.SystemPreferred);
	}

	private async void Faq_Click(object sender, EventArgs e)
	{
		await Browser.OpenAsync("https://helper-portal.example/de/Home/App", BrowserLaunchMode.SystemPreferred);
	}

	private void Language_Click(object sender, EventArgs e)
	{
		// The language code comes from the CommandParameter of the button that was pressed.
		var lang = ((Button)sender).CommandParameter.ToString();

		Preferences.Set("Language", lang);

		ChangeLanguage(lang);
	}

	private bool SetLanguage(string language)
	{
		Preferences.Set("Language", language);

		ChangeLanguage(language);

		// Always returns true, and Login_Clicked ignores the result.
		return true;
	}

	private void ChangeLanguage(string language)
	{
		vm.Language = language;

		Helper.SetLanguage(language);

		vm.LanguageNotification();
	}
}
