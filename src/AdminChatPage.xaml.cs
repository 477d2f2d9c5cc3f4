/*
 * Shows a group's chat to an admin in a Telerik RadChat that is built entirely in code, with
 * theme-aware styles and message templates. The constructor builds the UI first, then binds
 * `_messages` and sets the chat's own author. `LoadMessages` fetches the group's messages over
 * HTTP and rebuilds the list. It runs when the page loads, each time it appears, and after every
 * send attempt.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Chat;

namespace Cyronex.Volunteers.Phone;

public partial class AdminChatPage : ContentPage
{
    private readonly HttpClient _http;
    private readonly GroupViewModel _group;
    private readonly string _adminEmail;
    private readonly ObservableCollection<ChatItem> _messages = new();
    private readonly Author _user;

    private RadChat chat = null!;

    public AdminChatPage(GroupViewModel group, string adminEmail)
    {
        // This must run first because it creates `chat`; the assignments to `chat` below would
        // fail on a null field otherwise.
        InitializeComponent();
        _http = MauiProgram.CreateClientWithCookies();
        _group = group;
        _adminEmail = adminEmail;

        // Titel & Messages
        Title = $"Chat · {_group.Titel}";
        chat.ItemsSource = _messages;
        _user = new Author() { Name = _adminEmail };
        chat.Author = _user;

        // Together with `OnAppearing`, this can fetch the list twice when the page opens; each
        // fetch clears the list before refilling it, so nothing is duplicated.
        Loaded += async (_, _) =>
        {
            await LoadMessages();
        };
    }

    private void InitializeComponent()
    {
        var resources = new ResourceDictionary();
        Resources = resources;

        var focusedState = new VisualState { Name = "Focused" };
        focusedState.Setters.Add(new Setter { Property = RadEntry.BorderBrushProperty, Value = Brush.Transparent });
        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        commonStates.States.Add(focusedState);
        var stateGroups = new VisualStateGroupList();
        stateGroups.Add(commonStates);

        var chatEntryStyle = new Style(typeof(ChatEntry));
        chatEntryStyle.Setters.Add(ThemeSetter(RadEntry.TextColorProperty, Colors.Black, Colors.White));
        chatEntryStyle.Setters.Add(new Setter { Property = RadEntry.BorderThicknessProperty, Value = new Thickness(0) });
        chatEntryStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });
        resources.Add(chatEntryStyle);

        var messageImageStyle = new Style(typeof(Image));
        messageImageStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 24d });
        messageImageStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 24d });
        messageImageStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        resources.Add("MessageImageStyle", messageImageStyle);

        var outgoingMessageImageStyle = new Style(typeof(Image)) { BasedOn = messageImageStyle };
        outgoingMessageImageStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
        outgoingMessageImageStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 4, 10, 4) });
        resources.Add("OutgoingMessageImageStyle", outgoingMessageImageStyle);

        var incomingMessageImageStyle = new Style(typeof(Image)) { BasedOn = messageImageStyle };
        incomingMessageImageStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        incomingMessageImageStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 4, 0, 0) });
        resources.Add("IncomingMessageImageStyle", incomingMessageImageStyle);

        var incomingBorderStyle = new Style(typeof(RadBorder));
        incomingBorderStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty,
            new DynamicResource("PrimaryColor"), new DynamicResource("SecondaryColor")));
        incomingBorderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 70, 0) });
        incomingBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        resources.Add("IncomingBorderStyle", incomingBorderStyle);

        var outgoingBorderStyle = new Style(typeof(RadBorder));
        outgoingBorderStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty,
            new DynamicResource("SecondaryColor"), new DynamicResource("PrimaryColor")));
        outgoingBorderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(70, 0, 20, 0) });
        outgoingBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
        resources.Add("OutgoingBorderStyle", outgoingBorderStyle);

        var defaultLabelStyle = new Style(typeof(Label));
        defaultLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 5, 20, 5) });
        defaultLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
        defaultLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap });
        defaultLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty,
            new DynamicResource("PrimaryColor"), new DynamicResource("SecondaryColor")));
        defaultLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        resources.Add("DefaultLabelStyle", defaultLabelStyle);

        var authorLabelStyle = new Style(typeof(Label));
        authorLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(4, 5, 20, 0) });
        authorLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
        authorLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.NoWrap });
        authorLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        resources.Add("AuthorLabelStyle", authorLabelStyle);

        var outgoingLabelStyle = new Style(typeof(Label)) { BasedOn = defaultLabelStyle };
        outgoingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
        outgoingLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty,
            new DynamicResource("PrimaryColor"), new DynamicResource("SecondaryColor")));
        resources.Add("OutgoingLabelStyle", outgoingLabelStyle);

        var incomingLabelStyle = new Style(typeof(Label)) { BasedOn = defaultLabelStyle };
        incomingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        incomingLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty,
            new DynamicResource("SecondaryColor"), new DynamicResource("PrimaryColor")));
        resources.Add("IncomingLabelStyle", incomingLabelStyle);

        var outgoingSingleTemplate = new DataTemplate(LoadOutgoingSingleTemplate);
        resources.Add("OutgoingSingleTemplate", outgoingSingleTemplate);
        var outgoingFirstTemplate = new DataTemplate(LoadOutgoingFirstTemplate);
        resources.Add("OutgoingFirstTemplate", outgoingFirstTemplate);
        var outgoingMiddleTemplate = new DataTemplate(LoadOutgoingMiddleTemplate);
        resources.Add("OutgoingMiddleTemplate", outgoingMiddleTemplate);
        var outgoingLastTemplate = new DataTemplate(LoadOutgoingLastTemplate);
        resources.Add("OutgoingLastTemplate", outgoingLastTemplate);
        var incomingSingleTemplate = new DataTemplate(LoadIncomingSingleTemplate);
        resources.Add("IncomingSingleTemplate", incomingSingleTemplate);
        var incomingFirstTemplate = new DataTemplate(LoadIncomingFirstTemplate);
        resources.Add("IncomingFirstTemplate", incomingFirstTemplate);
        var incomingMiddleTemplate = new DataTemplate(LoadIncomingMiddleTemplate);
        resources.Add("IncomingMiddleTemplate", incomingMiddleTemplate);
        var incomingLastTemplate = new DataTemplate(LoadIncomingLastTemplate);
        resources.Add("IncomingLastTemplate", incomingLastTemplate);
        var timeBreakViewControlTemplate = new ControlTemplate(LoadTimeBreakViewControlTemplate);
        resources.Add("TimeBreakView_ControlTemplate", timeBreakViewControlTemplate);
        var timeBreakTemplate = new DataTemplate(LoadTimeBreakTemplate);
        resources.Add("TimeBreakTemplate", timeBreakTemplate);

        var itemTemplateSelector = new ChatItemTemplateSelector
        {
            IncomingFirstTextMessageTemplate = incomingFirstTemplate,
            IncomingMiddleTextMessageTemplate = incomingMiddleTemplate,
            IncomingSingleTextMessageTemplate = incomingSingleTemplate,
            IncomingLastTextMessageTemplate = incomingLastTemplate,
            OutgoingFirstTextMessageTemplate = outgoingFirstTemplate,
            OutgoingMiddleTextMessageTemplate = outgoingMiddleTemplate,
            OutgoingSingleTextMessageTemplate = outgoingSingleTemplate,
            OutgoingLastTextMessageTemplate = outgoingLastTemplate,
            TimeBreakTemplate = timeBreakTemplate
        };
        resources.Add("GruppenchatItemTemplateSelector", itemTemplateSelector);

        SetBinding(TitleProperty, new Binding("Titel"));
        this.SetAppThemeColor(BackgroundColorProperty, Colors.WhiteSmoke, Colors.Black);

        chat = new RadChat { StyleId = "chat", ItemTemplateSelector = itemTemplateSelector };
        chat.SendMessage += chat_SendMessage;
        chat.SetAppThemeColor(RadChat.InputAreaBackgroundColorProperty, Colors.White, Colors.DimGray);
        chat.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.WhiteSmoke, Colors.Black);

        Content = chat;
    }

    /// <summary>
    /// `DataTemplate` calls these factories when it creates a view. The views look up the styles
    /// registered earlier in `Resources`, so those styles must be added before these factories.
    /// </summary>
    private object LoadOutgoingSingleTemplate() => ChatTemplates.OutgoingSingle(Resources);
    private object LoadOutgoingFirstTemplate() => ChatTemplates.OutgoingFirst(Resources);
    private object LoadOutgoingMiddleTemplate() => ChatTemplates.OutgoingMiddle(Resources);
    private object LoadOutgoingLastTemplate() => ChatTemplates.OutgoingLast(Resources);
    private object LoadIncomingSingleTemplate() => ChatTemplates.IncomingSingle(Resources);
    private object LoadIncomingFirstTemplate() => ChatTemplates.IncomingFirst(Resources);
    private object LoadIncomingMiddleTemplate() => ChatTemplates.IncomingMiddle(Resources);
    private object LoadIncomingLastTemplate() => ChatTemplates.IncomingLast(Resources);
    private object LoadTimeBreakViewControlTemplate() => ChatTemplates.TimeBreak();
    private object LoadTimeBreakTemplate() => ChatTemplates.TimeBreak();

    /// <summary>
    /// Lets a `Setter` switch its value with the app theme, for example black text in light mode
    /// and white in dark. `ProvideValue` needs a target provider, so `SetterTarget` supplies the
    /// setter itself.
    /// </summary>
    private static Setter ThemeSetter(BindableProperty property, object light, object dark)
    {
        var setter = new Setter { Property = property };
        var theme = new AppThemeBindingExtension { Light = light, Dark = dark };
        setter.Value = ((IMarkupExtension<BindingBase>)theme).ProvideValue(new SetterTarget(setter));
        return setter;
    }

    /// <summary>
    /// A minimal service provider that answers only `IProvideValueTarget`; every other service
    /// request gets null.
    /// </summary>
    private sealed class SetterTarget : IServiceProvider, IProvideValueTarget
    {
        public SetterTarget(Setter setter) => TargetObject = setter;

        public object TargetObject { get; }

        public object TargetProperty => null!;

        public object? GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
    }

    private async void chat_SendMessage(object? sender, EventArgs e)
    {
        // Input that is not a string, or is empty or whitespace, is dropped without any request
        // being made.
        var text = chat.Message as string;
        if (string.IsNullOrWhiteSpace(text))
            return;

        var req = new
        {
            gruppenId = _group.GruppenId,
            email = _adminEmail,
            message = text.Trim()
        };
        // `resp` stays null if the POST throws, so a network failure and an error status lead to
        // the same alert. The list is reloaded in both cases.
        HttpResponseMessage resp = null;
        try
        {
            resp = await _http.PostAsJsonAsync(
                $"{MauiProgram.ApiBaseUrl}/GruppenChat/nachricht", req);
        }
        catch (Exception)
        {
        }
        if (resp == null || !resp.IsSuccessStatusCode)
            await DisplayAlert("Fehler", "Senden fehlgeschlagen.", "OK");

        await LoadMessages();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await LoadMessages();
    }

    private async Task LoadMessages()
    {
        Wrapper wrapper;
        try
        {
            wrapper = await _http.GetFromJsonAsync<Wrapper>(
                $"{MauiProgram.ApiBaseUrl}/GruppenChat/nachrichten?gruppenId={_group.GruppenId}");
        }
        catch (Exception)
        {
            // Unreachable server or error status: the shown messages stay as they were.
            return;
        }

        // The list is rebuilt from the server's reply each time rather than merged with what is
        // shown.
        _messages.Clear();
        foreach (var nachricht in wrapper.Nachrichten)
        {
            // An unparsable timestamp becomes `DateTime.MinValue` and is stored in `Data`.
            var timestamp = DateTime.TryParse(nachricht.Zeitstempel, out var dt) ? dt : DateTime.MinValue;

            // A message whose author `Id` equals the admin email reuses `_user`, the same object
            // set as `chat.Author`. Every other author gets a new `Author` named by its `Id`.
            _messages.Add(new TextMessage
            {
                Author = nachricht.Author.Id == _adminEmail ? _user : new Author { Name = nachricht.Author.Id },
                Text = nachricht.Content,
                Data = timestamp
            });
        }
    }

    /// <summary>
    /// These classes mirror the JSON returned by the messages endpoint. Of the author fields, only
    /// `Id` is read here.
    /// </summary>
    public class Wrapper
    {
        public System.Collections.Generic.List<Nachricht_Raw> Nachrichten { get; set; }
    }
    
    public class Nachricht_Raw
    {
        public User_Raw Author { get; set; }
        public string Content { get; set; }
        public string Zeitstempel { get; set; }
    }

    public class User_Raw
    {
        public string Email { get; set; }
        public string Id { get; set; }
    }
}
