/*
 * Builds the page's controls in code, stacking toolbar, profile, status, assignment, handbook,
 * check-in and news sections inside a pull-to-refresh scroll view, all bound to the binding
 * context.
 */
using Microsoft.Maui.Platform;
using Cyronex.Converter;
using Cyronex.Volunteers.Phone.Resources;
using Telerik.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public partial class VolunteerPage : ContentPage
{
    private Grid pnlMessages;
    private VerticalStackLayout pnlEinsatz;
    private Grid pnlEinsatzinfo;
    private Button pnlVolunteerhandbuch;
    private VerticalStackLayout pnlSchichtleiterCheckin;
    private Button pnlAlleNews2;
    private Button pnlAlleNews;

    /// <summary>
    /// Looks up application-wide resources and yields null when no application exists or the key is
    /// missing.
    /// </summary>
    private static object ThemeResource(string key)
    {
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
            return value;

        return null;
    }

    private void InitializeComponent()
    {
        Title = "Norlania";
        Resources.Add("StringToVisibleConverter", new StringToVisibleConverter());
        Resources.Add("TrueToFalseConverter", new TrueToFalseConverter());

        // Toolbar
        var profileIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF2BD", Size = 24 };
        profileIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        var profileItem = new ToolbarItem
        {
            Text = "Zum Benutzerprofil wechseln",
            Order = ToolbarItemOrder.Primary,
            IconImageSource = profileIcon
        };
        profileItem.Clicked += btnChangeProfile_Click;
        profileItem.SetBinding(MenuItem.IsEnabledProperty, "IsUserAndVolunteerForSelectedEvent");
        ToolbarItems.Add(profileItem);

        var chatIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF27A", Size = 24 };
        chatIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        var chatItem = new ToolbarItem
        {
            Text = "Volunteer Center Chat",
            Order = ToolbarItemOrder.Primary,
            IconImageSource = chatIcon
        };
        chatItem.Clicked += btnVolunteerCenter_Click;
        ToolbarItems.Add(chatItem);

        var content = new VerticalStackLayout();

        // Logo
        var logoImage = new Image { MaximumHeightRequest = 100 };
        logoImage.SetBinding(Image.SourceProperty, "Anmeldung.Logo");
        content.Children.Add(new VerticalStackLayout
        {
            Padding = new Thickness(20),
            BackgroundColor = Colors.White,
            Children = { logoImage }
        });

        // Benutzer
        var userImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            HeightRequest = 40,
            WidthRequest = 40,
            BackgroundColor = Colors.White
        };
        userImage.SetBinding(Image.SourceProperty, "ImageSm");
        var userImageBorder = new RadBorder
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            CornerRadius = new Thickness(20),
            BorderThickness = new Thickness(2),
            BorderColor = Colors.White,
            Content = userImage
        };
        Grid.SetColumn(userImageBorder, 0);

        var userNameLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Margin = new Thickness(10, 0, 0, 0),
            VerticalOptions = LayoutOptions.Center
        };
        userNameLabel.SetBinding(Label.TextProperty, "Benutzername");
        userNameLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryColor");
        Grid.SetColumn(userNameLabel, 1);

        var userGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition()
            },
            Children = { userImageBorder, userNameLabel }
        };
        var userBorder = new RadBorder
        {
            Padding = new Thickness(20, 15),
            Content = userGrid
        };
        userBorder.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
        content.Children.Add(userBorder);

        // Status und Fachbereich
        var statusGrid = new Grid
        {
            Margin = new Thickness(20, 10),
            RowDefinitions = { new RowDefinition(), new RowDefinition() },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition()
            }
        };
        statusGrid.Add(new Label { Text = AppResources.Dein_Status }, 0, 0);
        var statusLabel = new Label { Margin = new Thickness(10, 0, 0, 0) };
        statusLabel.SetBinding(Label.TextProperty, "Anmeldung.LocalizedStatus");
        statusGrid.Add(statusLabel, 1, 0);
        statusGrid.Add(new Label { Text = AppResources.Fachbereich }, 0, 1);
        var fachbereichLabel = new Label { Margin = new Thickness(10, 0, 0, 0) };
        fachbereichLabel.SetBinding(Label.TextProperty, "Anmeldung.Fachbereich");
        statusGrid.Add(fachbereichLabel, 1, 1);
        content.Children.Add(statusGrid);

        // Nachrichten
        pnlMessages = new Grid
        {
            Padding = new Thickness(20, 10),
            IsVisible = false,
            Margin = new Thickness(0, 0, 0, 10),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(40) },
                new ColumnDefinition()
            }
        };
        var messagesTap = new TapGestureRecognizer { CommandParameter = "messenger" };
        messagesTap.Tapped += Shellcommand_Tapped;
        pnlMessages.GestureRecognizers.Add(messagesTap);

        var messagesIcon = new Label
        {
            FontFamily = "Fa-Solid",
            Text = "\uF086",
            FontSize = 18,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        messagesIcon.SetAppTheme(Label.TextColorProperty, ThemeResource("AccentColorLightMode"), ThemeResource("AccentColorDarkMode"));
        pnlMessages.Add(messagesIcon, 0, 0);

        var messagesLabel = new Label { FontAttributes = FontAttributes.Bold };
        messagesLabel.SetBinding(Label.TextProperty, "Nachrichtentext");
        messagesLabel.SetAppTheme(Label.TextColorProperty, ThemeResource("AccentColorLightMode"), ThemeResource("AccentColorDarkMode"));
        pnlMessages.Add(messagesLabel, 1, 0);
        content.Children.Add(pnlMessages);

        // Einsatz
        pnlEinsatz = new VerticalStackLayout
        {
            Padding = new Thickness(10, 10, 10, 10),
            Margin = new Thickness(0, 0, 0, 10)
        };
        pnlEinsatz.SetAppTheme(VisualElement.BackgroundProperty, ThemeResource("LightBgColor"), ThemeResource("DarkBgColor"));

        var einsatzLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(10, 0, 0, 0)
        };
        einsatzLabel.SetBinding(Label.TextProperty, "Einsatztext");
        einsatzLabel.SetAppTheme(Label.TextColorProperty, ThemeResource("PrimaryColor"), ThemeResource("SecondaryColor"));
        pnlEinsatz.Children.Add(einsatzLabel);

        pnlEinsatzinfo = new Grid
        {
            RowDefinitions = { new RowDefinition { Height = new GridLength(100) } },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(100) },
                new ColumnDefinition(),
                new ColumnDefinition { Width = new GridLength(40) }
            }
        };

        var wochentagLabel = new Label
        {
            FontSize = 9,
            FontAttributes = FontAttributes.Bold,
            HorizontalTextAlignment = TextAlignment.Center
        };
        wochentagLabel.SetBinding(Label.TextProperty, "Einsatz.Wochentag");
        wochentagLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryColor");

        var datumLabel = new Label
        {
            FontSize = 18,
            FontAttributes = FontAttributes.Bold,
            HorizontalTextAlignment = TextAlignment.Center
        };
        datumLabel.SetBinding(Label.TextProperty, new Binding("Einsatz.SchichtBeginn", stringFormat: "{0:dd.MM.}"));
        datumLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryColor");

        var datumPanel = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(5),
            Margin = new Thickness(10, 0, 10, 0),
            Children = { wochentagLabel, datumLabel }
        };
        datumPanel.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
        pnlEinsatzinfo.Add(datumPanel, 0, 0);

        var zeitLabel = new Label();
        zeitLabel.SetBinding(Label.TextProperty, "Einsatz.Zeit");
        var venueLabel = new Label();
        venueLabel.SetBinding(Label.TextProperty, "Einsatz.Venue");
        pnlEinsatzinfo.Add(new VerticalStackLayout
        {
            Margin = new Thickness(5, 0, 0, 0),
            VerticalOptions = LayoutOptions.Center,
            Children = { zeitLabel, venueLabel }
        }, 1, 0);

        var einsatzArrow = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF054", Size = 24 };
        einsatzArrow.SetAppTheme(FontImageSource.ColorProperty, ThemeResource("PrimaryColor"), ThemeResource("PrimaryLightColor"));
        pnlEinsatzinfo.Add(new Image
        {
            Margin = new Thickness(10, 0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Source = einsatzArrow
        }, 2, 0);

        var einsatzFrame = new Frame
        {
            Margin = new Thickness(10, 5),
            Padding = new Thickness(5, 0),
            Content = pnlEinsatzinfo
        };
        einsatzFrame.SetAppTheme(Microsoft.Maui.Controls.Frame.BorderColorProperty, ThemeResource("LightFrameColor"), ThemeResource("DarkFrameColor"));
        einsatzFrame.SetBinding(VisualElement.IsVisibleProperty, "IsEinsatzVorhanden");
        einsatzFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.White, Colors.Black);
        pnlEinsatz.Children.Add(einsatzFrame);
        content.Children.Add(pnlEinsatz);

        // Volunteerhandbuch
        var handbuchIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF02D", Size = 24 };
        handbuchIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        pnlVolunteerhandbuch = new Button
        {
            Text = AppResources.Volunteerhandbuch,
            ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Left, 10),
            Margin = new Thickness(10, 10, 10, 0),
            IsVisible = false,
            ImageSource = handbuchIcon
        };
        pnlVolunteerhandbuch.SetDynamicResource(Button.TextColorProperty, "SecondaryColor");
        pnlVolunteerhandbuch.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
        pnlVolunteerhandbuch.Clicked += btnVolunteerhandbuch_Clicked;
        content.Children.Add(pnlVolunteerhandbuch);

        // Schichtleiter
        pnlSchichtleiterCheckin = new VerticalStackLayout
        {
            Padding = new Thickness(20, 10),
            IsVisible = false
        };
        pnlSchichtleiterCheckin.Children.Add(new Label { Text = AppResources.Du_bist_heute_Schichtleiter });

        var checkinIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF030", Size = 24 };
        checkinIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        var checkinButton = new Button
        {
            Text = AppResources.Volunteers_einchecken,
            Margin = new Thickness(0, 10, 0, 0),
            ImageSource = checkinIcon
        };
        checkinButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
        checkinButton.SetDynamicResource(Button.TextColorProperty, "SecondaryColor");
        checkinButton.Clicked += btnErfassung_Click;
        pnlSchichtleiterCheckin.Children.Add(checkinButton);
        content.Children.Add(pnlSchichtleiterCheckin);

        // News
        var newsPanel = new VerticalStackLayout();

        var newsHeaderIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF05A", Size = 24 };
        newsHeaderIcon.SetAppTheme(FontImageSource.ColorProperty, ThemeResource("PrimaryColor"), ThemeResource("PrimaryLightColor"));
        var newsHeader = new HorizontalStackLayout
        {
            Margin = new Thickness(0, 0, 0, 5),
            Children =
            {
                new Image { Source = newsHeaderIcon },
                new Label
                {
                    Text = "News",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center
                }
            }
        };

        var newsArrow = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF054", Size = 24 };
        newsArrow.SetAppTheme(FontImageSource.ColorProperty, ThemeResource("PrimaryLightColor"), ThemeResource("PrimaryColor"));
        pnlAlleNews2 = new Button
        {
            IsVisible = false,
            Text = "Alle News",
            TextColor = Color.FromArgb("#009DFF"),
            ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 20),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.End,
            ImageSource = newsArrow
        };
        pnlAlleNews2.Clicked += btnNews_Clicked;

        var newsHeaderGrid = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() }
        };
        newsHeaderGrid.Add(newsHeader, 0, 0);
        newsHeaderGrid.Add(pnlAlleNews2, 1, 0);
        newsPanel.Children.Add(newsHeaderGrid);

        var newsList = new VerticalStackLayout
        {
            Spacing = 18,
            Margin = new Thickness(0, 10)
        };
        newsList.SetBinding(BindableLayout.ItemsSourceProperty, "News");
        BindableLayout.SetItemTemplate(newsList, new DataTemplate(LoadNewsTemplate));
        newsPanel.Children.Add(newsList);

        var alleNewsIcon = new FontImageSource { FontFamily = "Fa-Solid", Glyph = "\uF054", Size = 24 };
        alleNewsIcon.SetDynamicResource(FontImageSource.ColorProperty, "SecondaryColor");
        pnlAlleNews = new Button
        {
            IsVisible = true,
            Text = "Alle News",
            ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 20),
            Margin = new Thickness(20, 20, 20, 10),
            ImageSource = alleNewsIcon
        };
        pnlAlleNews.SetDynamicResource(Button.TextColorProperty, "SecondaryColor");
        pnlAlleNews.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
        pnlAlleNews.Clicked += btnNews_Clicked;
        newsPanel.Children.Add(pnlAlleNews);

        var newsFrame = new Frame
        {
            Margin = new Thickness(10, 20),
            Content = newsPanel
        };
        newsFrame.SetAppTheme(Microsoft.Maui.Controls.Frame.BorderColorProperty, ThemeResource("LightFrameColor"), ThemeResource("DarkFrameColor"));
        newsFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.White, Colors.Black);
        content.Children.Add(newsFrame);

        var refreshView = new RefreshView
        {
            Content = new ScrollView { Content = content }
        };
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
        refreshView.Refreshing += RefreshView_Refreshing;

        Content = refreshView;
    }
}
