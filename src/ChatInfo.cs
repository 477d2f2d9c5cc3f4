using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cyronex.Volunteers.Phone
{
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
        /// <summary>
        /// Uses the same MessageTyp values that MessengerTemplateSelector switches on.
        /// </summary>
        public MessageTyp Typ { get; set; }
    }
}
