/*
 * Page without the shell tab bar that fills its view model's news list, either for one volunteer
 * or for the logged-in event as admin.
 */
namespace Cyronex.Volunteers.Phone
{
    public partial class NewsPage : ContentPage
    {
        /// <summary>
        /// Must be assigned before either load method runs, since both write vm.News.
        /// </summary>
        public NewsViewModel vm { get; set; }

        public NewsPage()
        {
            InitializeComponent();

            Shell.SetTabBarIsVisible(this, false);
        }

        public async Task<bool> LoadData(Guid volunteerId)
        {
            var rep = new HttpVolunteerRepository();
            // The current culture name is passed so the news come in the user's language.
            vm.News = await rep.GetNews(volunteerId, Thread.CurrentThread.CurrentCulture.Name);
            return true;
        }

        public async Task<bool> LoadAdminData()
        {
            var rep = new HttpNewsRepository();
            vm.News = await rep.GetNews(App.LoginInfo.VeranstaltungId, Thread.CurrentThread.CurrentCulture.Name);
            return true;
        }
    }
}
