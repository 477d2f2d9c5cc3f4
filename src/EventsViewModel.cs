/*
 * Holds a person's name, id, volunteer and user flags, and two lists, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone
{
    public class EventsViewModel
    {
        public string? Benutzername { get; set; }
        public Guid PersonId { get; set; }
        public bool IsVolunteer { get; set; }
        public bool IsUser { get; set; }
        public List<Anmeldung> Anmeldungen { get; set; }
        public List<Eventzugriff> Veranstaltungen { get; set; }

        /// <summary>
        /// Both lists stay null until a caller assigns them.
        /// </summary>
        public EventsViewModel() { }
    }
}
