/*
 * One shift row in the shift chat list, whose display text is built from the times and task fields
 * on every read.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class SchichtChatItem
    {
        public Guid Id { get; set; }
        public string Venue { get; set; }
        public string Fachbereich { get; set; }
        public string Jobtitel { get; set; }
        public string Schichtleiter { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public int Anzahl { get; set; }
        public DateTime Datum_Messenger { get; set; }
        public string Wochentag => Beginn.ToString("dddd");
        public string Tag => Beginn.ToString("dd.MM.");
        /// <summary>
        /// Under an en-US culture, a Monday on day 7 of month 4 from 08:00 to 12:00 gives "Monday,
        /// 07.04. 08:00-12:00 Uhr".
        /// </summary>
        public string Zeitraum => $"{Wochentag}, {Tag} {Zeit}";
        public string Aufgabenbereich
        {
            get
            {
                // Unlike Einsatz, this joins Jobtitel with a plain space rather than " | ".
                if (!string.IsNullOrEmpty(Jobtitel))
                    return $"{Fachbereich} {Jobtitel.ToString()}";
                return Fachbereich;
            }
        }
        public string Zeit => $"{Beginn.ToString("HH:mm")}-{Ende.ToString("HH:mm")} Uhr";
    }
}
