/*
 * Builds, in code, the item template for a list of volunteers on the shift admin page. Each item
 * is a three-column grid: an avatar icon, a block with a shift-lead label, the name, a check-in
 * dot and the job title, and chat and phone icons. Tapping an item sends it to the page's tap
 * handler. Text and icon colors come from named app resources, with one value for the light theme
 * and one for the dark theme.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Cyronex.Volunteers.Phone.Resources;
using Telerik.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public partial class AdminSchichtPage : ContentPage
{
    private DataTemplate CreateVolunteerItemTemplate()
    {
        // The factory runs once for each item the list creates a view for. Every control gets its
        // own instance and binds to that item's properties.
        return new DataTemplate(() =>
        {
            var grid = new Grid { Padding = new Thickness(5) };

            var tapGesture = new TapGestureRecognizer();
            // Binding to "." makes the item itself the gesture's command parameter, so the tap
            // handler can tell which volunteer was tapped.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            tapGesture.Tapped += TapGestureRecognizer_Tapped;
            grid.GestureRecognizers.Add(tapGesture);

            grid.RowDefinitions.Add(new RowDefinition());
            // Column 0 is fixed at 80 for the avatar. Column 1 takes the remaining width for the
            // text. Column 2 is fixed at 40 for the action icons.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            var avatarLayout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 5, 10, 0)
            };
            Grid.SetColumn(avatarLayout, 0);
            avatarLayout.Children.Add(new Image { Source = CreateIcon("\uF007", 36) });
            grid.Children.Add(avatarLayout);

            var infoLayout = new VerticalStackLayout
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(infoLayout, 1);

            var schichtleiterLabel = new Label
            {
                Text = AppResources.Schichtleiter,
                FontAttributes = FontAttributes.Bold,
                FontSize = 12
            };
            // The label is shown only while the item's IsSchichtleiter value is true.
            schichtleiterLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSchichtleiter"));
            SetThemeColor(schichtleiterLabel, Label.TextColorProperty, "AccentColorLightMode", "AccentColorDarkMode");
            infoLayout.Children.Add(schichtleiterLabel);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            nameLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            infoLayout.Children.Add(nameLabel);

            var statusLayout = new HorizontalStackLayout { Spacing = 6 };

            var checkInBorder = new RadBorder
            {
                WidthRequest = 10,
                HeightRequest = 10,
                CornerRadius = new Thickness(10)
            };
            // The 10×10 border with a corner radius of 10 draws as a dot, and its fill comes from
            // the item's CheckInColor.
            checkInBorder.SetBinding(VisualElement.BackgroundColorProperty, new Binding("CheckInColor"));
            statusLayout.Children.Add(checkInBorder);

            var jobtitelLabel = new Label { FontSize = 12 };
            jobtitelLabel.SetBinding(Label.TextProperty, new Binding("Volunteer_Jobtitel"));
            SetThemeColor(jobtitelLabel, Label.TextColorProperty, "PrimaryColor", "PrimaryLightColor");
            statusLayout.Children.Add(jobtitelLabel);

            infoLayout.Children.Add(statusLayout);
            grid.Children.Add(infoLayout);

            // Both action icons go into the same cell in column 2, and each item's visibility
            // flags decide which of them appear.
            grid.Children.Add(CreateActionIcon("\uF27A", "IsChatIconVisible"));
            grid.Children.Add(CreateActionIcon("\uF098", "IsMobiltelefonIconVisible"));

            return grid;
        });
    }

    /// <summary>
    /// Returns an icon at size 24, right-aligned and centered in column 2, whose visibility is
    /// bound to the given property path.
    /// </summary>
    private static Image CreateActionIcon(string glyph, string visibilityPath)
    {
        var image = new Image
        {
            Margin = new Thickness(10, 0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(image, 2);
        image.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
        image.Source = CreateIcon(glyph, 24);
        return image;
    }

    /// <summary>
    /// Draws the glyph from the font family named "Fa-Solid" and gives it the same themed colors
    /// used for the job title.
    /// </summary>
    private static FontImageSource CreateIcon(string glyph, double size)
    {
        var icon = new FontImageSource
        {
            FontFamily = "Fa-Solid",
            Glyph = glyph,
            Size = size
        };
        SetThemeColor(icon, FontImageSource.ColorProperty, "PrimaryColor", "PrimaryLightColor");
        return icon;
    }

    private static void SetThemeColor(BindableObject target, BindableProperty property, string lightKey, string darkKey)
    {
        // Stores both colors on the property, so the value switches when the app theme changes
        // between light and dark.
        target.SetAppThemeColor(property, GetResourceColor(lightKey), GetResourceColor(darkKey));
    }

    private static Color GetResourceColor(string key)
    {
        // Returns null when there is no current application, the key is missing, or the resource
        // is not a Color.
        if (Application.Current != null
            && Application.Current.Resources.TryGetValue(key, out var value)
            && value is Color color)
        {
            return color;
        }

        return null;
    }
}
