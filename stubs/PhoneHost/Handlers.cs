// Stand-in for the phone's platform handlers: a handler that only carries the MauiContext, given to the
// window and to each content page so MAUI lets them show alerts. It draws nothing.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;

namespace PhoneHost;

class HeadlessHandler : IViewHandler
{
    public HeadlessHandler(IMauiContext context) => MauiContext = context;

    public IMauiContext MauiContext { get; private set; }
    public IElement VirtualView { get; private set; }
    IView IViewHandler.VirtualView => VirtualView as IView;
    public object PlatformView => null;
    public object ContainerView => null;
    public bool HasContainer { get; set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    public void Invoke(string command, object args = null) { }
    public void DisconnectHandler() => VirtualView = null;
    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
    public void PlatformArrange(Rect frame) { }
}

/// <summary>
/// The app's services plus the two keyed services MAUI asks for to show alerts and action sheets.
/// </summary>
class HostServices : IServiceProvider, IKeyedServiceProvider
{
    readonly IServiceProvider app;
    readonly Func<Page, AlertArguments, Task<bool>> alert;
    readonly Func<Page, ActionSheetArguments, Task<string>> actionSheet;

    public HostServices(IServiceProvider app, Func<Page, AlertArguments, Task<bool>> alert, Func<Page, ActionSheetArguments, Task<string>> actionSheet)
    {
        this.app = app;
        this.alert = alert;
        this.actionSheet = actionSheet;
    }

    public object GetService(Type serviceType) => app.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch
    {
        "Microsoft.Maui.Controls.DisplayAlert" when serviceType == alert.GetType() => alert,
        "Microsoft.Maui.Controls.DisplayActionSheet" when serviceType == actionSheet.GetType() => actionSheet,
        _ => (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
    };

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} for key {serviceKey}");
}
