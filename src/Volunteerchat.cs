/*
 * Settable data record that ties a text and date to VeranstaltungId and VolunteerId, with name
 * parts, an optional Fachbereich and an optional status.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class Volunteerchat
    {
        public Guid Id { get; set; }
        public Guid VeranstaltungId { get; set; }
        public Guid VolunteerId { get; set; }
        public DateTime Datum { get; set; }
        public string Text { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public Guid? FachbereichId { get; set; }
        public string Fachbereich { get; set; }
        public ChatStatus? Status_Messenger { get; set; }
        /// <summary>
        /// A null name part becomes empty, so a missing Vorname leaves a leading space.
        /// </summary>
        public string Name { get { return $"{Vorname} {Nachname}"; } }
    }
}
