/*
 * Data shapes for the messenger. ChatInfoDto comes from the server, ChatInfo turns it into display
 * strings for one chat row, and ChatResetRequest names a chat by event, volunteer, id and type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// One row of MessengerPage, made from a ChatInfoDto: read when it has no unread message.
    /// </summary>
    public class ChatInfo
    {
        public ChatInfo(ChatInfoDto dto)
        {
            Id = dto.Id;
            PersonId = dto.PersonId;
            Name = dto.Name;
            Typ = dto.Typ;
            // An unread count of zero leaves the description empty. Otherwise Helper picks the
            // singular or plural text; for example, 3 gives the plural text with 3 filled in.
            Description = dto.Anzahl == 0 ? "" : Helper.GetNachrichtentext(dto.Anzahl);
            // A default Datum is treated as absent and shows as empty rather than as 01.01.0001
            // 00:00.
            LastMessageDatetimeString = dto.Datum == default ? "" : dto.Datum.ToString("dd.MM.yyyy HH:mm");
            User = new ChatUser
            {
                Read = dto.Anzahl == 0,
                ImageUri = dto.Typ == MessageTyp.Volunteer ? new Uri(string.Format("https://portal.example/de/person/ImageSm/{0}", dto.PersonId)) : null
            };
        }

        public Guid Id { get; set; }
        public Guid PersonId { get; set; }
        public string Name { get; set; }
        public MessageTyp Typ { get; set; }
        public string Description { get; set; }
        public string LastMessageDatetimeString { get; set; }
        public bool Selected { get; set; }
        public ChatUser User { get; set; }

        /// <summary>
        /// Groups the read state and the avatar that a row template binds through User.
        /// </summary>
        public class ChatUser
        {
            public bool Read { get; set; }
            public Uri ImageUri { get; set; }
        }
    }

    public class ChatInfoDto
    {
        public Guid Id { get; set; }
        public Guid PersonId { get; set; }
        public string Name { get; set; }
        public int Anzahl { get; set; }
        public DateTime Datum { get; set; }
        public MessageTyp Typ { get; set; }
    }

    public class ChatResetRequest
    {
        public Guid VeranstaltungId { get; set; }
        public Guid VolunteerId { get; set; }
        public Guid Id { get; set; }
        public MessageTyp Typ { get; set; }
    }
}
