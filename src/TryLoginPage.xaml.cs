/*
 * Start page that tries a stored login once loaded and replaces the application's main page
 * according to the returned role.
 */
using Microsoft.Maui.Storage;
using System;

namespace Cyronex.Volunteers.Phone
{
    public partial class TryLoginPage : ContentPage
    {
        public TryLoginPage()
        {
            InitializeComponent();
        }

        private async void ContentPage_Loaded(object sender, EventArgs e)
        {
            string role = await Helper.TryLogin();
            if (role == "Volunteer")
            {
               Application.Current.MainPage = new AppShell();
                return;
            }
            if (role == "User")
            {
                Application.Current.MainPage = new AdminShell();
                return;
            }
            // Any other result, including null, falls back to the login page inside a
            // NavigationPage.
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }
    }
}
