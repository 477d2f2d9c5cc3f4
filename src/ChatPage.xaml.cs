/*
 * Builds a chat page entirely in code: InitializeComponent puts bubble styles, lazily built data
 * templates and a template selector into the page resources, then hosts a RadChat as the content.
 * InitChat, which needs vm set first, loads one chat from ChatRepository and fills the control
 * with day separators and text messages. Sending runs through chat_SendMessage, which posts a
 * Volunteermessage via HttpMessengerRepository and shows it only after a successful send. IsCenter
 * is shared by loading and sending, so both switch together to answering as the Volunteer Center.
 */
using Microsoft.Maui.Controls.Xaml;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Chat;

namespace Cyronex.Volunteers.Phone
{
    public partial class ChatPage : ContentPage
    {
        /// <summary>
        /// Created in InitializeComponent; InitChat and the send handler both use it, so the
        /// constructor must have run first.
        /// </summary>
        private RadChat chat;

        /// <summary>
        /// The chat to show; set by the opening page before InitChat.
        /// </summary>
        public ChatViewModel vm { get; set; }

        public ChatPage()
        {
            InitializeComponent();

            
        }

        /// <summary>
        /// The styles must be in the dictionary before any template is built, because each loader
        /// reads root.Resources only when the chat instantiates a template, which is after
        /// Resources is assigned below.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var chatEntryStyle = new Style(typeof(ChatEntry));
            chatEntryStyle.Setters.Add(ThemeSetter(RadEntry.TextColorProperty, Colors.Black, Colors.White));
            chatEntryStyle.Setters.Add(new Setter { Property = RadEntry.BorderThicknessProperty, Value = new Thickness(0) });
            chatEntryStyle.Setters.Add(new Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = new VisualStateGroupList
                {
                    new VisualStateGroup
                    {
                        Name = "CommonStates",
                        States =
                        {
                            new VisualState
                            {
                                Name = "Focused",
                                Setters = { new Setter { Property = RadEntry.BorderBrushProperty, Value = Brush.Transparent } }
                            }
                        }
                    }
                }
            });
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
            incomingBorderStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, Resource("PrimaryColor"), Resource("SecondaryColor")));
            incomingBorderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 70, 0) });
            incomingBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            resources.Add("IncomingBorderStyle", incomingBorderStyle);

            var outgoingBorderStyle = new Style(typeof(RadBorder));
            outgoingBorderStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, Resource("SecondaryColor"), Resource("PrimaryColor")));
            outgoingBorderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(70, 0, 20, 0) });
            outgoingBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            resources.Add("OutgoingBorderStyle", outgoingBorderStyle);

            var defaultLabelStyle = new Style(typeof(Label));
            defaultLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 5, 20, 5) });
            defaultLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            defaultLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap });
            defaultLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty, Resource("PrimaryColor"), Resource("SecondaryColor")));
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
            outgoingLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty, Resource("PrimaryColor"), Resource("SecondaryColor")));
            resources.Add("OutgoingLabelStyle", outgoingLabelStyle);

            var incomingLabelStyle = new Style(typeof(Label)) { BasedOn = defaultLabelStyle };
            incomingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            incomingLabelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty, Resource("SecondaryColor"), Resource("PrimaryColor")));
            resources.Add("IncomingLabelStyle", incomingLabelStyle);

            var outgoingSingleTemplate = new DataTemplate(new OutgoingSingleTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("OutgoingSingleTemplate", outgoingSingleTemplate);
            var outgoingFirstTemplate = new DataTemplate(new OutgoingFirstTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("OutgoingFirstTemplate", outgoingFirstTemplate);
            var outgoingMiddleTemplate = new DataTemplate(new OutgoingMiddleTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("OutgoingMiddleTemplate", outgoingMiddleTemplate);
            var outgoingLastTemplate = new DataTemplate(new OutgoingLastTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("OutgoingLastTemplate", outgoingLastTemplate);
            var incomingSingleTemplate = new DataTemplate(new IncomingSingleTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("IncomingSingleTemplate", incomingSingleTemplate);
            var incomingFirstTemplate = new DataTemplate(new IncomingFirstTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("IncomingFirstTemplate", incomingFirstTemplate);
            var incomingMiddleTemplate = new DataTemplate(new IncomingMiddleTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("IncomingMiddleTemplate", incomingMiddleTemplate);
            var incomingLastTemplate = new DataTemplate(new IncomingLastTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("IncomingLastTemplate", incomingLastTemplate);
            var timeBreakViewControlTemplate = new ControlTemplate(new TimeBreakViewControlTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("TimeBreakView_ControlTemplate", timeBreakViewControlTemplate);
            var timeBreakTemplate = new DataTemplate(new TimeBreakTemplateLoader { root = this }.LoadDataTemplate);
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
            Resources = resources;

            chat = new RadChat();
            chat.ItemTemplateSelector = itemTemplateSelector;
            chat.SendMessage += chat_SendMessage;
            chat.SetAppThemeColor(RadChat.InputAreaBackgroundColorProperty, Colors.White, Colors.DimGray);
            chat.SetAppThemeColor(RadChat.BackgroundColorProperty, Colors.WhiteSmoke, Colors.Black);
            Content = chat;
        }

        /// <summary>
        /// Resolves the key by name when the style is applied, so PrimaryColor and SecondaryColor
        /// must be found in the resources visible to the styled element.
        /// </summary>
        private static Microsoft.Maui.Controls.Internals.DynamicResource Resource(string key)
        {
            return new Microsoft.Maui.Controls.Internals.DynamicResource(key);
        }

        /// <summary>
        /// Calls ProvideValue on the app-theme extension directly, with the setter as target, so
        /// the setter receives a binding that switches between the light and dark value.
        /// </summary>
        private static Setter ThemeSetter(BindableProperty property, object light, object dark)
        {
            var setter = new Setter { Property = property };
            var extension = new AppThemeBindingExtension { Light = light, Dark = dark };
            setter.Value = ((IMarkupExtension<BindingBase>)extension).ProvideValue(new SetterValueTarget(setter));
            return setter;
        }

        /// <summary>
        /// Only answers requests for IProvideValueTarget; every other service type gets null.
        /// </summary>
        private sealed class SetterValueTarget : IServiceProvider, IProvideValueTarget
        {
            public SetterValueTarget(Setter setter)
            {
                TargetObject = setter;
                TargetProperty = setter.Property;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object? GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }

        /// <summary>
        /// Loads the chat of vm.MessageTyp with its day separators; the own messages (the chat's Author) are outgoing.
        /// </summary>
        /// <summary>
        /// An organiser answers in a volunteer's Volunteer Center chat as the Volunteer Center.
        /// </summary>
        private bool IsCenter => vm.MessageTyp == MessageTyp.Zentrale && Shell.Current is AdminShell;

        public async Task InitChat()
        {
            // Zentrale opens the admin variant only for an organiser, and every type other than
            // Zentrale and Volunteer falls through to the Schicht chat.
            Chat data = await (vm.MessageTyp switch
            {
                MessageTyp.Zentrale when IsCenter => ChatRepository.GetAdminCenterChat(vm.VolunteerId, vm.VolunteerName),
                MessageTyp.Zentrale => ChatRepository.GetCenterChat(vm.VolunteerId, vm.VolunteerName),
                MessageTyp.Volunteer => ChatRepository.GetVolunteerChat(vm.VolunteerId, vm.VolunteerName, vm.PartnerId, vm.PartnerPersonId, vm.PartnerName),
                _ => ChatRepository.GetSchichtChat(vm.VolunteerId, vm.VolunteerName, vm.PartnerId, vm.PartnerName)
            });

            // The chat shows messages whose Author equals this value as outgoing, so an organiser
            // speaks as the chat's Partner.
            chat.Author = IsCenter ? data.Partner : data.Volunteer;
            foreach (Message message in data.Messages)
            {
                // Data keeps the original Message for the templates; separators carry only the
                // formatted date text.
                chat.Items.Add(message.IsTimeBreak
                    ? new TimeBreak { Text = message.Datum.ToString("dddd, dd.MM.yyyy") }
                    : new TextMessage { Author = message.Author, Text = message.Text, Data = message });
            }
        }

        /// <summary>
        /// Each loader holds the page so its template can read the page styles; both time-break
        /// loaders build the same ChatTemplates.TimeBreak view.
        /// </summary>
        private sealed class OutgoingSingleTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.OutgoingSingle(root.Resources); }
        private sealed class OutgoingFirstTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.OutgoingFirst(root.Resources); }
        private sealed class OutgoingMiddleTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.OutgoingMiddle(root.Resources); }
        private sealed class OutgoingLastTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.OutgoingLast(root.Resources); }
        private sealed class IncomingSingleTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.IncomingSingle(root.Resources); }
        private sealed class IncomingFirstTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.IncomingFirst(root.Resources); }
        private sealed class IncomingMiddleTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.IncomingMiddle(root.Resources); }
        private sealed class IncomingLastTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.IncomingLast(root.Resources); }
        private sealed class TimeBreakViewControlTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.TimeBreak(); }
        private sealed class TimeBreakTemplateLoader { public ChatPage root; public object LoadDataTemplate() => ChatTemplates.TimeBreak(); }

        /// <summary>
        /// Runs as async void, so only exceptions raised inside the try are turned into an alert.
        /// </summary>
        private async void chat_SendMessage(object? sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("Ausgelöst");

            // Read before the first await: the chat clears its Message once this handler returns.
            var message = chat.Message as string;
            if (!string.IsNullOrWhiteSpace(message))
            {
                try
                {
                    System.Diagnostics.Debug.WriteLine(message);

                    // Sent as the center, the sender id stays null and the volunteer is the
                    // recipient; otherwise the volunteer sends to the partner.
                    Volunteermessage messageItem = new Volunteermessage()
                    {
                        Id = Guid.NewGuid(),
                        VeranstaltungId = vm.VeranstaltungId,
                        AbsenderId = IsCenter ? null : vm.VolunteerId,
                        EmpfaengerId = IsCenter ? vm.VolunteerId : vm.PartnerId,
                        Absendername = vm.Absendername,
                        PersonId = vm.PersonId,
                        Text = message.Trim(),
                        Datum = DateTime.Now,
                        Typ = vm.MessageTyp,
                        Status = MessageStatus.Gesendet
                    };

                    // The message appears locally only after the server accepts it; a false result
                    // and an exception show the same alert, and the unsent text is not restored.
                    if (await new HttpMessengerRepository().Send(messageItem))
                        chat.Items.Add(new TextMessage { Author = chat.Author, Text = messageItem.Text, Data = messageItem });
                    else
                        await DisplayAlert("Fehler", "Senden fehlgeschlagen.", "OK");
                }
                catch (Exception) { await DisplayAlert("Fehler", "Senden fehlgeschlagen.", "OK"); }
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Der Text ist null");
            }
        }
    }
}
