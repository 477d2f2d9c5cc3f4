/*
 * Builds the page's XAML controls, then binds them to the supplied view model.
 */
namespace Cyronex.Volunteers.Phone;

public partial class AdminSchichtPage : ContentPage {
    public AdminSchichtPage(AdminSchichtViewModel viewModel) {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
