/*
 * Builds the whole page in code and sets it as the page's Content. The tree nests as a
 * pull-to-refresh view around a scroll view around one vertical stack, which holds, in order:
 * header, shift card, check-in button, note, team header, team lists, contact card and footer.
 * Nearly every changing value is a binding. Paths without a prefix resolve against the page's
 * BindingContext, and paths starting with "Einsatz." resolve against its Einsatz property. Colors
 * come in two ways: SetAppThemeColor with values read once through GetResourceColor, or
 * SetDynamicResource, which follows later changes to the resource dictionaries.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone;

/// <summary>
/// Interaction logic for EinsatzPage.xaml
/// </summary>
public partial class EinsatzPage : ContentPage
{
    /// <summary>
    /// Creates every control, binding and event subscription anew on each call and assigns Content
    /// only at the end. Because ToolbarItems.Add appends, a second call would add the four toolbar
    /// items again next to the first set.
    /// </summary>
    private void BuildPage()
    {
        Title = AppResources.Einsatz_Title;

        // The order of these Add calls is the order of the items in the primary toolbar, since all
        // four share Priority 0. The "Team" item calls the same handler as the team button further
        // down, so both open the same action.
        ToolbarItems.Add(CreateToolbarItem("Team", "\uF500", Button_Team_Clicked));
        ToolbarItems.Add(CreateToolbarItem(AppResources.Messenger, "\uF27A", Messenger_Clicked));
        ToolbarItems.Add(CreateToolbarItem("Maps-App", "\uF3C5", Map_Clicked));
        ToolbarItems.Add(CreateToolbarItem(AppResources.Aktualisieren, "\uF2F1", mnuRefresh));

        var refreshView = new RefreshView();
        // The spinner stays shown while IsRefreshing is true. Pulling raises Refreshing, which
        // goes to RefreshView_Refreshing, and IsRefreshing has to be set back to false somewhere
        // for the spinner to go away.
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing"));
        refreshView.Refreshing += RefreshView_Refreshing;

        var scrollView = new ScrollView { Margin = new Thickness(0, 0, 0, 20) };

        var mainLayout = new VerticalStackLayout
        {
            Margin = new Thickness(10, 20, 10, 10),
            Spacing = 6
        };

        // Header
        var headerGrid = new Grid();
        // A ColumnDefinition with no width is star-sized, so the title takes all width left over
        // after the fixed 40-unit column that holds the checked-in icon.
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

        var headerLabel = new Label
        {
            Text = AppResources.Einsatz_Dein_Einsatz,
            FontSize = 24,
            Margin = new Thickness(0, 0, 0, 10)
        };
        Grid.SetColumn(headerLabel, 0);
        // The first color applies in the light theme and the second in the dark theme. Both are
        // read once here, so later changes to those resource keys do not reach this label. If a
        // key is missing, GetResourceColor yields null.
        headerLabel.SetAppThemeColor(Label.TextColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("SecondaryColor"));
        headerGrid.Children.Add(headerLabel);

        var checkedInIcon = CreateIcon("\uF058");
        checkedInIcon.SetAppThemeColor(FontImageSource.ColorProperty, Colors.Green, Colors.LightGreen);
        var checkedInImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            WidthRequest = 25,
            HeightRequest = 25,
            Source = checkedInIcon
        };
        Grid.SetColumn(checkedInImage, 1);
        // The icon's visibility is driven only by IsCheckedInIconVisible. Its column still
        // reserves 40 units when the icon is hidden.
        checkedInImage.SetBinding(IsVisibleProperty, new Binding("IsCheckedInIconVisible"));
        headerGrid.Children.Add(checkedInImage);
        mainLayout.Children.Add(headerGrid);

        // Shift card
        var shiftBorder = new Telerik.Maui.Controls.RadBorder { Padding = new Thickness(10) };
        // With a dynamic resource, the card background updates if the "PrimaryColor" entry is
        // replaced while the app runs.
        shiftBorder.SetDynamicResource(BackgroundColorProperty, "PrimaryColor");

        var shiftLayout = new VerticalStackLayout { Spacing = 6 };

        var dateLayout = new HorizontalStackLayout { Spacing = 6 };
        var dateLabel = new Label
        {
            FontSize = 14,
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold
        };
        // The dddd and MMMM specifiers write the full weekday and month names of the current
        // culture, so the header line reads as weekday, day number and month name.
        dateLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.SchichtBeginn", stringFormat: "{0:dddd, dd. MMMM}"));
        dateLayout.Children.Add(dateLabel);

        var beginSpan = new Span { FontSize = 14 };
        // Both spans sit in one label, so a 08:00 start and a 16:30 end show together as "08:00 -
        // 16:30 Uhr". The dash and "Uhr" come from the second span's format string.
        beginSpan.SetBinding(Span.TextProperty, new Binding("Einsatz.SchichtBeginn", stringFormat: "{0:HH:mm}"));
        var endSpan = new Span { FontSize = 14 };
        endSpan.SetBinding(Span.TextProperty, new Binding("Einsatz.SchichtEnde", stringFormat: " - {0:HH:mm} Uhr"));
        var timeText = new FormattedString();
        timeText.Spans.Add(beginSpan);
        timeText.Spans.Add(endSpan);
        var timeLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 14,
            TextColor = Colors.White,
            FormattedText = timeText
        };
        dateLayout.Children.Add(timeLabel);
        shiftLayout.Children.Add(dateLayout);

        var venueLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 14,
            TextColor = Colors.White
        };
        venueLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Venue"));
        // Visibility is bound separately from the text, so Einsatz.IsVenueVisible alone decides
        // whether the venue line takes space.
        venueLabel.SetBinding(IsVisibleProperty, new Binding("Einsatz.IsVenueVisible"));
        shiftLayout.Children.Add(venueLabel);

        var jobBorder = new Telerik.Maui.Controls.RadBorder
        {
            Padding = new Thickness(10),
            Margin = new Thickness(5, 0, 0, 0),
            CornerRadius = new Thickness(0, 10, 10, 10)
        };
        jobBorder.SetAppThemeColor(BackgroundColorProperty, Colors.White, Colors.Black);

        var jobLayout = new VerticalStackLayout { Spacing = 6 };
        // Fixed captions from AppResources alternate with bold bound values, giving caption/value
        // pairs for Fachbereich and Jobtitel.
        jobLayout.Children.Add(new Label { Text = AppResources.Fachbereich });
        var fachbereichLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = 16 };
        fachbereichLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Fachbereich"));
        jobLayout.Children.Add(fachbereichLabel);
        jobLayout.Children.Add(new Label { Text = AppResources.Jobtitel });
        var jobtitelLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = 16 };
        jobtitelLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Jobtitel"));
        jobLayout.Children.Add(jobtitelLabel);
        jobBorder.Content = jobLayout;
        shiftLayout.Children.Add(jobBorder);

        var checkinStatusLabel = new Label
        {
            TextColor = Colors.White,
            Margin = new Thickness(10, 0, 0, 0),
            FontSize = 12
        };
        // CheckinStatus is bound on the page's context itself, not under Einsatz like the fields
        // around it.
        checkinStatusLabel.SetBinding(Label.TextProperty, new Binding("CheckinStatus"));
        shiftLayout.Children.Add(checkinStatusLabel);

        shiftBorder.Content = shiftLayout;
        mainLayout.Children.Add(shiftBorder);

        // Check-in
        var checkInLayout = new VerticalStackLayout();
        var checkInButton = new Button
        {
            Margin = new Thickness(50, 20, 50, 0),
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold
        };
        // Text, background, enabled state and visibility all come from the binding context, so the
        // button's look follows the check-in state without code here. A disabled button does not
        // raise Clicked, so IsCheckInEnabled also gates CheckIn_Clicked.
        checkInButton.SetBinding(Button.TextProperty, new Binding("CheckInButtonText"));
        checkInButton.SetBinding(BackgroundColorProperty, new Binding("ButtonColor"));
        checkInButton.SetBinding(IsEnabledProperty, new Binding("IsCheckInEnabled"));
        checkInButton.SetBinding(IsVisibleProperty, new Binding("IsCheckInButtonVisible"));
        checkInButton.Clicked += CheckIn_Clicked;
        checkInLayout.Children.Add(checkInButton);
        mainLayout.Children.Add(checkInLayout);

        // Note
        var hinweisLayout = new VerticalStackLayout
        {
            Margin = new Thickness(0, 20, 0, 0),
            Spacing = 6
        };
        // One flag on the container hides the note title and its text together.
        hinweisLayout.SetBinding(IsVisibleProperty, new Binding("Einsatz.IsVolunteerhinweisVisible"));
        var hinweisTitle = new Label { Text = AppResources.Hinweis, FontSize = 24 };
        hinweisTitle.SetAppThemeColor(Label.TextColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("SecondaryColor"));
        hinweisLayout.Children.Add(hinweisTitle);
        var hinweisLabel = new Label { FontSize = 14 };
        hinweisLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Volunteerhinweis"));
        hinweisLayout.Children.Add(hinweisLabel);
        mainLayout.Children.Add(hinweisLayout);

        // Team header
        var teamGrid = new Grid { Margin = new Thickness(0, 20, 0, 0) };
        teamGrid.ColumnDefinitions.Add(new ColumnDefinition());
        // The fixed 80-unit column holds the icon button, and the star column gives the rest of
        // the width to the team title.
        teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

        var teamLabel = new Label
        {
            Text = AppResources.Volunteer_Team,
            FontSize = 24,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(teamLabel, 0);
        teamLabel.SetAppThemeColor(Label.TextColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("SecondaryColor"));
        teamGrid.Children.Add(teamLabel);

        var teamIcon = CreateIcon("\uF054");
        teamIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        // The empty text makes this an icon-only button. The horizontal padding widens its tap
        // area inside the 80-unit column.
        var teamButton = new Button
        {
            Text = "",
            Padding = new Thickness(20, 0),
            ImageSource = teamIcon
        };
        Grid.SetColumn(teamButton, 1);
        teamButton.SetDynamicResource(Button.TextColorProperty, "SecondaryColor");
        teamButton.SetDynamicResource(BackgroundColorProperty, "PrimaryColor");
        teamButton.Clicked += Button_Team_Clicked;
        teamGrid.Children.Add(teamButton);
        mainLayout.Children.Add(teamGrid);

        // Team lists
        var teamLayout = new VerticalStackLayout
        {
            Margin = new Thickness(0, 20, 0, 0),
            Padding = new Thickness(10),
            Spacing = 6
        };
        // The light and dark background colors are read from application resources once, at build
        // time.
        teamLayout.SetAppThemeColor(BackgroundColorProperty, GetResourceColor("LightBgColor"), GetResourceColor("DarkBgColor"));

        var schichtleiterTitle = new Label
        {
            Text = AppResources.Schichtleiter,
            FontAttributes = FontAttributes.Bold,
            FontSize = 20,
            Margin = new Thickness(0, 5, 0, 10)
        };
        // The title and the list below are bound to the same flag, so the section heading never
        // shows without its list.
        schichtleiterTitle.SetBinding(IsVisibleProperty, new Binding("IsTeam_SchichtleiterVisible"));
        teamLayout.Children.Add(schichtleiterTitle);

        var schichtleiterList = new VerticalStackLayout { Spacing = 6 };
        // BindableLayout adds one child per item of Team_Schichtleiter. Each child is built by the
        // template's loader, LoadSchichtleiterTemplate. If the source raises collection-change
        // notifications, children are added and removed to match.
        schichtleiterList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Team_Schichtleiter"));
        schichtleiterList.SetBinding(IsVisibleProperty, new Binding("IsTeam_SchichtleiterVisible"));
        BindableLayout.SetItemTemplate(schichtleiterList, new DataTemplate(LoadSchichtleiterTemplate));
        teamLayout.Children.Add(schichtleiterList);

        // The wrapper is always visible; its title and list are hidden by their own
        // IsTeam_VolunteersVisible bindings.
        var volunteersLayout = new VerticalStackLayout { IsVisible = true };
        var volunteersTitle = new Label
        {
            Text = AppResources.Volunteers,
            FontAttributes = FontAttributes.Bold,
            FontSize = 20,
            Margin = new Thickness(0, 10, 0, 10)
        };
        volunteersTitle.SetBinding(IsVisibleProperty, new Binding("IsTeam_VolunteersVisible"));
        volunteersLayout.Children.Add(volunteersTitle);

        var volunteersList = new VerticalStackLayout { Spacing = 6 };
        volunteersList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Team_Volunteers"));
        volunteersList.SetAppThemeColor(BackgroundColorProperty, Colors.WhiteSmoke, Colors.DimGray);
        volunteersList.SetBinding(IsVisibleProperty, new Binding("IsTeam_VolunteersVisible"));
        // Each volunteer entry is created by LoadVolunteerTemplate, separately from the
        // Schichtleiter entries above.
        BindableLayout.SetItemTemplate(volunteersList, new DataTemplate(LoadVolunteerTemplate));
        volunteersLayout.Children.Add(volunteersList);
        teamLayout.Children.Add(volunteersLayout);
        mainLayout.Children.Add(teamLayout);

        // Contact person
        var contactLayout = new VerticalStackLayout
        {
            Margin = new Thickness(0, 20, 0, 0),
            Spacing = 6
        };
        // Einsatz.IsAnsprechpartnerVisible hides the whole contact section, title and card
        // together.
        contactLayout.SetBinding(IsVisibleProperty, new Binding("Einsatz.IsAnsprechpartnerVisible"));

        var contactTitle = new Label
        {
            Text = AppResources.Ansprechpartner,
            FontSize = 24,
            Margin = new Thickness(0, 0, 0, 10)
        };
        contactTitle.SetDynamicResource(Label.TextColorProperty, "Secondary");
        contactLayout.Children.Add(contactTitle);

        var contactBorder = new Telerik.Maui.Controls.RadBorder { Padding = new Thickness(10) };
        contactBorder.SetDynamicResource(BackgroundColorProperty, "PrimaryColor");

        var contactInnerLayout = new VerticalStackLayout { Spacing = 6 };
        var contactNameLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = 14 };
        contactNameLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Ansprechpartner"));
        contactNameLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryColor");
        contactInnerLayout.Children.Add(contactNameLabel);

        var hotlineBorder = new Telerik.Maui.Controls.RadBorder
        {
            Padding = new Thickness(10, 15),
            Margin = new Thickness(5, 0, 0, 0),
            CornerRadius = new Thickness(0, 10, 10, 10)
        };
        Grid.SetColumn(hotlineBorder, 1);
        hotlineBorder.SetAppThemeColor(BackgroundColorProperty, Colors.White, Colors.Black);
        // The tap recognizer sits on the border, so a single tap anywhere in the hotline box, icon
        // included, calls btnTelefonAnsprechpartner.
        var hotlineTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        hotlineTap.Tapped += btnTelefonAnsprechpartner;
        hotlineBorder.GestureRecognizers.Add(hotlineTap);

        var hotlineGrid = new Grid();
        hotlineGrid.ColumnDefinitions.Add(new ColumnDefinition());
        hotlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

        var hotlineTextLayout = new VerticalStackLayout();
        Grid.SetColumn(hotlineTextLayout, 0);
        var hotlineLabel = new Label { FontSize = 14 };
        hotlineLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.Hotline"));
        // The number and the phone icon share Einsatz.IsHotlineVisible. The bordered box around
        // them stays visible and tappable when both are hidden.
        hotlineLabel.SetBinding(IsVisibleProperty, new Binding("Einsatz.IsHotlineVisible"));
        hotlineTextLayout.Children.Add(hotlineLabel);
        hotlineGrid.Children.Add(hotlineTextLayout);

        var phoneIcon = CreateIcon("\uF098");
        phoneIcon.SetAppThemeColor(FontImageSource.ColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("PrimaryLightColor"));
        var phoneImage = new Image
        {
            WidthRequest = 25,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Source = phoneIcon
        };
        Grid.SetColumn(phoneImage, 1);
        phoneImage.SetBinding(IsVisibleProperty, new Binding("Einsatz.IsHotlineVisible"));
        hotlineGrid.Children.Add(phoneImage);

        hotlineBorder.Content = hotlineGrid;
        contactInnerLayout.Children.Add(hotlineBorder);
        contactBorder.Content = contactInnerLayout;
        contactLayout.Children.Add(contactBorder);
        mainLayout.Children.Add(contactLayout);

        // Footer
        var einsatzplanHinweisLabel = new Label
        {
            FontSize = 12,
            Margin = new Thickness(0, 20, 0, 0)
        };
        // Binding paths resolve to properties, so GetEinsatzplan_Hinweistext is read as a property
        // of Einsatz.
        einsatzplanHinweisLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.GetEinsatzplan_Hinweistext"));
        mainLayout.Children.Add(einsatzplanHinweisLabel);

        // The transparent background and zero-width border make the button look like plain link
        // text. WordWrap lets the long localized text span several lines instead of being cut off.
        var cancelCheckInButton = new Button
        {
            Margin = new Thickness(0, 10, 0, 0),
            BackgroundColor = Colors.Transparent,
            BorderColor = Colors.Transparent,
            BorderWidth = 0,
            Text = AppResources.Einsatz_Versehentlich_eingecheckt,
            LineBreakMode = LineBreakMode.WordWrap
        };
        cancelCheckInButton.SetAppThemeColor(Button.TextColorProperty, GetResourceColor("PrimaryColor"), GetResourceColor("PrimaryLightColor"));
        cancelCheckInButton.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Button));
        // IsCancelCheckInEnabled controls visibility here, not IsEnabled, so when it is false the
        // button is removed from the layout entirely.
        cancelCheckInButton.SetBinding(IsVisibleProperty, new Binding("IsCancelCheckInEnabled"));
        cancelCheckInButton.Clicked += CancelCheckIn_Clicked;
        mainLayout.Children.Add(cancelCheckInButton);

        // The RefreshView wraps the ScrollView, so the pull gesture starts from the scrolled
        // content.
        scrollView.Content = mainLayout;
        refreshView.Content = scrollView;
        Content = refreshView;
    }

    /// <summary>
    /// Every icon on the page comes from this factory at size 24. A glyph renders only if a font is
    /// registered under the alias "Fa-Solid".
    /// </summary>
    private static FontImageSource CreateIcon(string glyph)
    {
        return new FontImageSource
        {
            FontFamily = "Fa-Solid",
            Glyph = glyph,
            Size = 24
        };
    }

    /// <summary>
    /// Returns a new item with its own icon on each call. The handler is attached once here, so one
    /// tap runs the handler once. The icon color follows the "SecondaryColor" resource dynamically.
    /// </summary>
    private static ToolbarItem CreateToolbarItem(string text, string glyph, EventHandler clicked)
    {
        var icon = CreateIcon(glyph);
        icon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");

        var item = new ToolbarItem
        {
            Text = text,
            Priority = 0,
            Order = ToolbarItemOrder.Primary,
            IconImageSource = icon
        };
        item.Clicked += clicked;
        return item;
    }

    /// <summary>
    /// Searches only the application-level resources, so entries defined on the page or on a
    /// control are not found. The result is null when there is no current Application, the key is
    /// absent, or the stored value is not a Color, because the as cast yields null for other types.
    /// </summary>
    private static Color GetResourceColor(string key)
    {
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
        {
            return value as Color;
        }
        return null;
    }
}
