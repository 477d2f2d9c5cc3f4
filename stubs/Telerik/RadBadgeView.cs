// Stand-in for Telerik UI for .NET MAUI: RadBadgeView, its content followed by a label with the badge text.
using System.Runtime.CompilerServices;

namespace Telerik.Maui.Controls;

public enum BadgePosition
{
    Start, Center, End
}

public class RadBadgeView : ContentView
{
    public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(
        nameof(BadgeText), typeof(string), typeof(RadBadgeView));

    public static readonly BindableProperty BadgeBackgroundColorProperty = BindableProperty.Create(
        nameof(BadgeBackgroundColor), typeof(Color), typeof(RadBadgeView));

    /// <summary>
    /// BadgeVerticalPosition, BadgeOffsetX and BadgeOffsetY are only stored here. The badge always
    /// sits after the content in a horizontal row. Telerik's RadBadgeView instead places the badge
    /// over its content at the set position, shifted by the offsets.
    /// </summary>
    public static readonly BindableProperty BadgeVerticalPositionProperty = BindableProperty.Create(
        nameof(BadgeVerticalPosition), typeof(BadgePosition), typeof(RadBadgeView), BadgePosition.Start);

    public static readonly BindableProperty BadgeOffsetXProperty = BindableProperty.Create(
        nameof(BadgeOffsetX), typeof(double), typeof(RadBadgeView), 0d);

    public static readonly BindableProperty BadgeOffsetYProperty = BindableProperty.Create(
        nameof(BadgeOffsetY), typeof(double), typeof(RadBadgeView), 0d);

    private readonly HorizontalStackLayout box;

    public RadBadgeView()
    {
        var badge = new Label();
        badge.SetBinding(Label.TextProperty, new Binding(nameof(BadgeText), source: this));
        badge.SetBinding(BackgroundColorProperty, new Binding(nameof(BadgeBackgroundColor), source: this));
        box = new HorizontalStackLayout { badge };
        Content = box;
    }

    public string BadgeText
    {
        get => (string)GetValue(BadgeTextProperty);
        set => SetValue(BadgeTextProperty, value);
    }

    public Color BadgeBackgroundColor
    {
        get => (Color)GetValue(BadgeBackgroundColorProperty);
        set => SetValue(BadgeBackgroundColorProperty, value);
    }

    public BadgePosition BadgeVerticalPosition
    {
        get => (BadgePosition)GetValue(BadgeVerticalPositionProperty);
        set => SetValue(BadgeVerticalPositionProperty, value);
    }

    public double BadgeOffsetX
    {
        get => (double)GetValue(BadgeOffsetXProperty);
        set => SetValue(BadgeOffsetXProperty, value);
    }

    public double BadgeOffsetY
    {
        get => (double)GetValue(BadgeOffsetYProperty);
        set => SetValue(BadgeOffsetYProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Content set from outside goes in front of the badge; what is shown stays the box.
        if (propertyName == ContentProperty.PropertyName && box != null && !ReferenceEquals(Content, box))
        {
            var view = Content;
            Content = box;
            if (box.Count > 1)
                box.RemoveAt(0);
            if (view != null)
                box.Insert(0, view);
        }
    }
}
