/*
 * Builds a news item view in code: a date label, a bold title and a body label, bound to the
 * item's Datum, Titel and Text. The title's color is a dynamic resource whose key follows the app
 * theme, reapplied on load and on each theme change while loaded.
 */
using Microsoft.Maui.Controls;

namespace Cyronex.Volunteers.Phone;

public partial class VolunteerPage : ContentPage
{
    private static View LoadNewsTemplate()
    {
        var layout = new VerticalStackLayout();

        var dateLabel = new Label();
        // Shows day.month.year with 24-hour time.
        dateLabel.SetBinding(Label.TextProperty, new Binding("Datum", stringFormat: "{0:dd.MM.yyyy HH:mm}"));
        layout.Children.Add(dateLabel);

        var titleSpan = new Span { FontAttributes = FontAttributes.Bold };
        titleSpan.SetBinding(Span.TextProperty, new Binding("Titel"));

        // Dark picks the dark key; any other theme, or no current application, picks the light
        // key.
        void ApplyAccentColor() =>
            titleSpan.SetDynamicResource(
                Span.TextColorProperty,
                Application.Current?.RequestedTheme == AppTheme.Dark ? "AccentColorDarkMode" : "AccentColorLightMode");

        void OnRequestedThemeChanged(object? sender, AppThemeChangedEventArgs e) => ApplyAccentColor();

        ApplyAccentColor();
        // Reapplying here catches theme changes made while unloaded; subscribing only while loaded
        // keeps the app-wide event from holding the span afterwards.
        layout.Loaded += (_, _) =>
        {
            ApplyAccentColor();
            if (Application.Current != null)
                Application.Current.RequestedThemeChanged += OnRequestedThemeChanged;
        };
        // Removal works because both delegates come from the same local function and closure.
        layout.Unloaded += (_, _) =>
        {
            if (Application.Current != null)
                Application.Current.RequestedThemeChanged -= OnRequestedThemeChanged;
        };

        var titleText = new FormattedString();
        titleText.Spans.Add(titleSpan);
        var titleLabel = new Label { FormattedText = titleText };
        layout.Children.Add(titleLabel);

        var textLabel = new Label();
        textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
        layout.Children.Add(textLabel);

        return layout;
    }
}
