/*
 * Shows the check-in page, whose button handler pushes a new ScanPage onto the navigation stack.
 */
using Cyronex.Volunteers.Phone.Models;

namespace Cyronex.Volunteers.Phone;

public partial class CheckInPage : ContentPage
{

    public CheckInPage()
	{
		InitializeComponent();
	}

    async void btnErfassung_Click(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new ScanPage());
    }

}
