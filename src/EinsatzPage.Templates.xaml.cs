/*
 * Builds the item views for this page's list: one view comes from the XAML resource
 * "SchichtleiterTemplate", and the volunteer row is built in code. The volunteer row is a
 * three-column grid. Its visibility, colours, text and row height all bind to properties of the
 * item in its binding context. Its tap and swipe gestures pass that item to the page's handlers.
 * Icons are font glyphs tinted by the app theme.
 */
using Microsoft.Maui.Layouts;
using Telerik.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

#region Code behind

public partial class EinsatzPage : ContentPage
{
	#region Templates

	private object LoadSchichtleiterTemplate()
	{
		// The lookup cast assumes the resource exists and is a DataTemplate; otherwise this line
		// fails instead of returning null.
		return ((DataTemplate)Resources["SchichtleiterTemplate"]).CreateContent();
	}

	private object LoadVolunteerTemplate()
	{
		// Every call builds a new DataTemplate and inflates a new grid from it, so nothing is
		// cached or shared between rows.
		return CreateVolunteerTemplate().CreateContent();
	}

	private DataTemplate CreateVolunteerTemplate()
	{
		return new DataTemplate(() =>
		{
			var grid = new Grid
			{
				Margin = new Thickness(0, 0, 0, 0),
				Padding = new Thickness(0, 10)
			};
			grid.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.White, Colors.Black);

			var tapGesture = new TapGestureRecognizer();
			// Binding "." makes the whole binding context the CommandParameter, so the tap handler
			// receives the item itself.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			tapGesture.Tapped += TapGestureRecognizer_Tapped;
			grid.GestureRecognizers.Add(tapGesture);
			// Swiping right checks the volunteer in, swiping left cancels the check-in.
			foreach (var direction in new[] { SwipeDirection.Left, SwipeDirection.Right })
			{
				// Both swipe recognizers feed one handler, so that handler must tell left from
				// right on its own.
				var swipeGesture = new SwipeGestureRecognizer { Direction = direction };
				swipeGesture.SetBinding(SwipeGestureRecognizer.CommandParameterProperty, new Binding("."));
				swipeGesture.Swiped += SwipeGestureRecognizer_Swiped;
				grid.GestureRecognizers.Add(swipeGesture);
			}

			var row = new RowDefinition();
			// Each item supplies its own row height through DataRowSize.
			row.SetBinding(RowDefinition.HeightProperty, "DataRowSize");
			grid.RowDefinitions.Add(row);

			// Column 0 is a fixed 80 units for the photo, column 1 takes the remaining width for
			// the text, and column 2 is a fixed 40 units for the icons.
			grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(80)));
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(40)));

			// Volunteer photo
			var imageLayout = new VerticalStackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 5, 10, 0)
			};
			imageLayout.SetBinding(VisualElement.IsVisibleProperty, "IsImageVisible");
			var volunteerImage = new Image
			{
				MaximumHeightRequest = 80,
				MaximumWidthRequest = 80,
				VerticalOptions = LayoutOptions.Center
			};
			volunteerImage.SetBinding(Image.SourceProperty, "VolunteerImage");
			imageLayout.Children.Add(volunteerImage);
			grid.Add(imageLayout, 0);

			// Placeholder icon
			var dummyLayout = new VerticalStackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 5, 10, 0)
			};
			dummyLayout.SetBinding(VisualElement.IsVisibleProperty, "IsDummyVisible");
			dummyLayout.Children.Add(new Image { Source = CreateIcon("\uF007", 36) });
			// The placeholder shares column 0 with the photo. Their visibility comes from separate
			// properties, so the item should keep only one of them true, or the two images
			// overlap.
			grid.Add(dummyLayout, 0);

			// Name, check-in state and job title
			var textLayout = new VerticalStackLayout
			{
				Margin = new Thickness(10, 0, 0, 0),
				VerticalOptions = LayoutOptions.Center
			};
			var nameLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
			};
			nameLabel.SetBinding(Label.TextProperty, "Name");
			textLayout.Children.Add(nameLabel);

			var statusLayout = new HorizontalStackLayout { Spacing = 6 };
			var checkInBorder = new RadBorder
			{
				WidthRequest = 10,
				HeightRequest = 10
			};
			checkInBorder.SetBinding(VisualElement.BackgroundColorProperty, "CheckInColor");
			// With a 10×10 size, a corner radius of 10 rounds the border into a small dot showing
			// the check-in colour.
			checkInBorder.SetValue(RadBorder.CornerRadiusProperty, new Thickness(10));
			statusLayout.Children.Add(checkInBorder);

			var jobLabel = new Label { FontSize = 12 };
			jobLabel.SetBinding(Label.TextProperty, "Volunteer_Jobtitel");
			jobLabel.SetAppThemeColor(Label.TextColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("PrimaryLightColor"));
			statusLayout.Children.Add(jobLabel);

			textLayout.Children.Add(statusLayout);
			grid.Add(textLayout, 1);

			// Chat icon
			var chatImage = new Image
			{
				Margin = new Thickness(10, 0),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = CreateIcon("\uF27A", 24)
			};
			chatImage.SetBinding(VisualElement.IsVisibleProperty, "IsChatIconVisibleOnAndroid");
			grid.Add(chatImage, 2);

			// Phone icon
			var phoneImage = new Image
			{
				Margin = new Thickness(10, 0),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = CreateIcon("\uF098", 24)
			};
			phoneImage.SetBinding(VisualElement.IsVisibleProperty, "IsMobiltelefonIconVisibleOnAndroid");
			// The phone icon shares column 2 with the chat icon, and both are end-aligned, so they
			// overlap whenever both flags are true.
			grid.Add(phoneImage, 2);

			return grid;
		});
	}

	private static FontImageSource CreateIcon(string glyph, double size)
	{
		var icon = new FontImageSource
		{
			FontFamily = "Fa-Solid",
			Glyph = glyph,
			Size = size
		};
		// The icon uses PrimaryColor in the light theme and PrimaryLightColor in the dark theme,
		// matching the job label.
		icon.SetAppThemeColor(FontImageSource.ColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("PrimaryLightColor"));
		return icon;
	}

	#endregion
}

#endregion
