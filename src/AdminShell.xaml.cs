namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// The organiser's shell: start page, shifts, shift chats and QR check-in, with the events and
    /// logout menu; the LoginPage route lives in a separate TabBar as in AppShell.
    /// </summary>
    public partial class AdminShell : Shell
    {
        public AdminShell()
        {
            InitializeComponent();
        }

        private async void OnMenuItemClicked(object sender, EventArgs e)
        {
            Preferences.Remove("Email");
            SecureStorage.Default.Remove("Password");
            Preferences.Remove("VeranstaltungId");
            Preferences.Remove("Access");
            await Current.GoToAsync("//LoginPage");
        }

        private void Events_Clicked(object sender, EventArgs e)
        {
            Microsoft.Maui.Controls.Application.Current.MainPage = new EventsPage();
        }
    }
}
