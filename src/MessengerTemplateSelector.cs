/*
 * Chooses the chat row template from ChatInfo.Typ: the volunteer, central or shift layout, with
 * unknown types shown as volunteer.
 */
using Microsoft.Maui.Controls;

namespace Cyronex.Volunteers.Phone
{
    public class MessengerTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VolunteerTemplate { get; set; }
        public DataTemplate SchichtTemplate { get; set; }
        public DataTemplate CenterTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The cast throws for items that are not ChatInfo, so the bound list must hold only
            // ChatInfo.
            switch (((ChatInfo)item).Typ)
            {
                case MessageTyp.Volunteer:
                    return VolunteerTemplate;
                case MessageTyp.Zentrale:
                    return CenterTemplate;
                case MessageTyp.Schicht:
                    return SchichtTemplate;
                default:
                    return VolunteerTemplate;
            }
        }
    }
}
