using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// What ChatPage needs to load and send one chat: the kind of chat, the own volunteer (or user) and the
    /// partner (a volunteer, the shift, or nobody for the Volunteer Center).
    /// </summary>
    public class ChatViewModel : NotificationBase
    {
        private string titel;

        public MessageTyp MessageTyp { get; set; }

        public string Titel
        {
            get { return titel; }
            set
            {
                titel = value;
                NotifyPropertyChanged(nameof(Titel));
            }
        }

        public Guid VeranstaltungId { get; set; }
        public Guid VolunteerId { get; set; }
        public string VolunteerName { get; set; }
        public Guid PartnerId { get; set; }
        public Guid PartnerPersonId { get; set; }
        public string PartnerName { get; set; }
        public string Absendername { get; set; }
        public Guid PersonId { get; set; }
    }
}
