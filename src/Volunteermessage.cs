/*
 * Settable data record for one message's text, date, type and status. VeranstaltungId, AbsenderId,
 * EmpfaengerId and PersonId are nullable and may each be absent.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class Volunteermessage
    {
        public Guid Id { get; set; }
        public Guid? VeranstaltungId { get; set; }
        public Guid? AbsenderId { get; set; }
        public Guid? EmpfaengerId { get; set; }
        public DateTime Datum { get; set; }
        public string Text { get; set; }
        public MessageTyp Typ { get; set; }
        public MessageStatus Status { get; set; }
        public string Absendername { get; set; }
        public Guid? PersonId { get; set; }
    }
}
