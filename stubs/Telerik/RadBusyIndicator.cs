// Stand-in for Telerik UI for .NET MAUI: RadBusyIndicator. Not busy, it shows its Content. Busy, its Content is
// put aside and BusyContentTemplate (or a default template) is applied as its ControlTemplate, in which
// {TemplateBinding AnimationContent} / {TemplateBinding BusyContent} find the indicator's properties.
// AnimationContent defaults to a running ActivityIndicator in AnimationContentColor.
using System.Runtime.CompilerServices;

namespace Telerik.Maui.Controls;

public enum AnimationType
{
    Animation1, Animation2, Animation3, Animation4, Animation5, Animation6, Animation7, Animation8, Animation9, Animation10
}

public class RadBusyIndicator : ContentView
{
    public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(
        nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), false,
        propertyChanged: (b, o, n) => ((RadBusyIndicator)b).Update());

    public static readonly BindableProperty AnimationContentHeightRequestProperty = BindableProperty.Create(
        nameof(AnimationContentHeightRequest), typeof(double), typeof(RadBusyIndicator), -1d);

    public static readonly BindableProperty AnimationContentWidthRequestProperty = BindableProperty.Create(
        nameof(AnimationContentWidthRequest), typeof(double), typeof(RadBusyIndicator), -1d);

    public static readonly BindableProperty AnimationContentColorProperty = BindableProperty.Create(
        nameof(AnimationContentColor), typeof(Color), typeof(RadBusyIndicator));

    /// <summary>
    /// AnimationType is only stored here. The default AnimationContent is the same
    /// ActivityIndicator for every value. Telerik's RadBusyIndicator instead shows a different
    /// built-in animation for each AnimationType.
    /// </summary>
    public static readonly BindableProperty AnimationTypeProperty = BindableProperty.Create(
        nameof(AnimationType), typeof(AnimationType), typeof(RadBusyIndicator), AnimationType.Animation1);

    public static readonly BindableProperty AnimationContentProperty = BindableProperty.Create(
        nameof(AnimationContent), typeof(object), typeof(RadBusyIndicator));

    public static readonly BindableProperty BusyContentProperty = BindableProperty.Create(
        nameof(BusyContent), typeof(object), typeof(RadBusyIndicator));

    public static readonly BindableProperty BusyContentTemplateProperty = BindableProperty.Create(
        nameof(BusyContentTemplate), typeof(ControlTemplate), typeof(RadBusyIndicator),
        propertyChanged: (b, o, n) => ((RadBusyIndicator)b).Update());

    private static readonly ControlTemplate DefaultBusyTemplate = new ControlTemplate(() =>
    {
        var animation = new ContentPresenter();
        animation.SetBinding(ContentPresenter.ContentProperty,
            new Binding(nameof(AnimationContent), source: RelativeBindingSource.TemplatedParent));
        var busy = new ContentPresenter();
        busy.SetBinding(ContentPresenter.ContentProperty,
            new Binding(nameof(BusyContent), source: RelativeBindingSource.TemplatedParent));
        return new VerticalStackLayout { animation, busy };
    });

    private View content;
    private bool updating;

    public RadBusyIndicator()
    {
        var spinner = new ActivityIndicator { IsRunning = true };
        spinner.SetBinding(ActivityIndicator.ColorProperty, new Binding(nameof(AnimationContentColor), source: this));
        spinner.SetBinding(WidthRequestProperty, new Binding(nameof(AnimationContentWidthRequest), source: this));
        spinner.SetBinding(HeightRequestProperty, new Binding(nameof(AnimationContentHeightRequest), source: this));
        AnimationContent = spinner;
    }

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    public double AnimationContentHeightRequest
    {
        get => (double)GetValue(AnimationContentHeightRequestProperty);
        set => SetValue(AnimationContentHeightRequestProperty, value);
    }

    public double AnimationContentWidthRequest
    {
        get => (double)GetValue(AnimationContentWidthRequestProperty);
        set => SetValue(AnimationContentWidthRequestProperty, value);
    }

    public Color AnimationContentColor
    {
        get => (Color)GetValue(AnimationContentColorProperty);
        set => SetValue(AnimationContentColorProperty, value);
    }

    public AnimationType AnimationType
    {
        get => (AnimationType)GetValue(AnimationTypeProperty);
        set => SetValue(AnimationTypeProperty, value);
    }

    public object AnimationContent
    {
        get => GetValue(AnimationContentProperty);
        set => SetValue(AnimationContentProperty, value);
    }

    public object BusyContent
    {
        get => GetValue(BusyContentProperty);
        set => SetValue(BusyContentProperty, value);
    }

    public ControlTemplate BusyContentTemplate
    {
        get => (ControlTemplate)GetValue(BusyContentTemplateProperty);
        set => SetValue(BusyContentTemplateProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Content set from outside is the indicator's own content; Update decides whether it is shown.
        if (propertyName == ContentProperty.PropertyName && !updating)
        {
            content = Content;
            Update();
        }
    }

    private void Update()
    {
        updating = true;
        if (IsBusy)
        {
            Content = null;
            ControlTemplate = BusyContentTemplate ?? DefaultBusyTemplate;
        }
        else if (ControlTemplate != null)
        {
            // A ContentView that loses its template shows its content again only when it is set anew.
            ControlTemplate = null;
            Content = null;
            Content = content;
        }
        else
        {
            Content = content;
        }
        updating = false;
    }
}
