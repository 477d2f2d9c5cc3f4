// Stand-in for Telerik UI for .NET MAUI: RadBorder, a ContentView with corner radius and border.
namespace Telerik.Maui.Controls;

/// <summary>
/// The three properties are only stored. This stub draws neither border nor rounded corners, unlike
/// Telerik's RadBorder.
/// </summary>
public class RadBorder : ContentView
{
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
        nameof(CornerRadius), typeof(Thickness), typeof(RadBorder), default(Thickness));

    public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(
        nameof(BorderThickness), typeof(Thickness), typeof(RadBorder), default(Thickness));

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
        nameof(BorderColor), typeof(Color), typeof(RadBorder));

    public Thickness CornerRadius
    {
        get => (Thickness)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public Thickness BorderThickness
    {
        get => (Thickness)GetValue(BorderThicknessProperty);
        set => SetValue(BorderThicknessProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }
}
