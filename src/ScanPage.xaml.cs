/*
 * Runs a check-in flow by replacing the page's Content with a new view at each step. The start
 * view leads to scanning. A scanned code goes through CheckIn and then to a not-found view, which
 * returns to scanning, or to a result view, which returns to the start. Cancelling a scan also
 * returns to the start.
 */
using Telerik.Maui.Controls.Compatibility;

namespace Cyronex.Volunteers.Phone
{
    public partial class ScanPage : ContentPage
    {
        public ScanPage()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false); // ausblenden der Tabnavigations
            ShowStartScanView();
        }

        private void ShowStartScanView()
        {
            var view = new StartScanView();
            view.Execute += (_, _) => ShowScanView();

            Content = view;
        }

        private void ShowNotFoundView()
        {
            var view = new BarcodeNotFoundView();
            view.Execute += (_, _) => ShowScanView();

            Content = view;

            Vibration.Vibrate(500);
        }

        private void ShowScanResultView(CheckInResponse result)
        {
            var view = new ScanResultView();
            view.BindingContext=result;
            view.Execute += (_, _) => ShowStartScanView();

            Content = view;
        
            Vibration.Vibrate(100);
        }

        private void ShowScanView()
        {
            var view=new ScanView();
            // A null from CheckIn, whether the code was not a GUID or the repository returned
            // null, shows the not-found view.
            view.Scanned += async (_, code) =>
            {
                var result = await CheckIn(code);
                if(result == null)
                {
                    ShowNotFoundView();
                }
                else
                {
                    ShowScanResultView(result);
                }
            };
            view.Cancelled += (_, _) => ShowStartScanView();
            Content = view;
        }

       

        public async Task<CheckInResponse> CheckIn(string code)
        {
            // Only codes that parse as a GUID reach the repository, together with
            // App.LoginInfo.VeranstaltungId. For example, "abc" returns null at once.
            if (Guid.TryParse(code, out var id))
            {
                var repo = new HttpErfassungRepository();
                return await repo.Checkin(id, App.LoginInfo.VeranstaltungId);
            }
            return null;
        }

        private void Scannen_Click(object sender, EventArgs e)
        {
            ShowScanView();
        }
    }
}
