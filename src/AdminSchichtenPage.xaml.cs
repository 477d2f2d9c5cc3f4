/*
 * On first appearance, builds the view model, loads shifts through HttpAdminRepository, then shows
 * either the list or the empty panel. Selecting a shift loads its detail view model before pushing
 * AdminSchichtPage, then clears the selection.
 */
using Telerik.Maui;
using Telerik.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public partial class AdminSchichtenPage : ContentPage
{
	public AdminSchichtenViewModel vm { get; set; }
	
	public AdminSchichtenPage()
	{
		InitializeComponent();
	}

    protected override async void OnAppearing()
    {
        // Loading happens only once, so returning from a pushed detail page keeps the existing
        // list.
        if (vm == null)
		{
			vm = new AdminSchichtenViewModel();
			vm.VeranstaltungId = App.LoginInfo.Eventzugriff.VeranstaltungId;
			
			HttpAdminRepository admRepo = new HttpAdminRepository();
			vm.Schichten = await admRepo.GetSchichten();
			BindingContext = vm;
			
			BusyIndicator.IsBusy = false;
			BusyIndicator.IsVisible = false;
			pnlContent.IsVisible = vm.Schichten.Count > 0;
			pnlEmpty.IsVisible = vm.Schichten.Count == 0;
		}
		
		base.OnAppearing();
    }

	private async void CollectionView_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
	{
		// If clearing the selection below raises this event again, the null check makes that pass
		// do nothing.
		if (vm.SelectedItem != null)
		{
			SchichtHeader schicht = vm.SelectedItem;
			
			AdminSchichtPage page = new AdminSchichtPage();
			AdminSchichtViewModel vmSchicht = new AdminSchichtViewModel();
			vmSchicht.SchichtId = schicht.Id;
			vmSchicht.Schicht = schicht;
			await vmSchicht.LoadData();
			
			page.vm = vmSchicht;
			page.BindingContext = vmSchicht;
			await Navigation.PushAsync(page);
			
			((RadCollectionView)sender).SelectedItem = null;
			vm.SelectedItem = null;
		}
	}
}
