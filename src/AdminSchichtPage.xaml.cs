using System;
using System.Threading.Tasks;

namespace Cyronex.Volunteers.Phone;

public partial class AdminSchichtPage : ContentPage
{
    public AdminSchichtViewModel vm { get; set; }

    public AdminSchichtPage()
    {
        InitializeComponent();
        Shell.SetTabBarIsVisible(this, false);
    }
    /// <summary>
    /// Tap on a volunteer in the list - show a menu
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        var x = (Volunteer)e.Parameter;
        await ShowVolunteerMenu(x);
    }

    private async Task<bool> ShowVolunteerMenu(Volunteer volunteer)
    {
        return true;
    }

    /// <summary>
    /// Messenger button has been clicked
    /// </summary>
    private async void Messenger_Clicked(object? sender, EventArgs e)
    {

    }

}
