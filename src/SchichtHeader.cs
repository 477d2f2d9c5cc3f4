/*
 * Holds one record's raw data as settable properties and builds display text from Beginn, Ende,
 * Fachbereich and Jobtitel. Every derived property is recomputed on each read, so changing a
 * source property changes the text at once.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class SchichtHeader
    {
        public Guid Id { get; set; }
        public Guid? VenueId { get; set; }
        public string Venue { get; set; }
        public Guid? FachbereichId { get; set; }
        public string Fachbereich { get; set; }
        public Guid? JobtitelId { get; set; }
        public string Jobtitel { get; set; }
        public string Info { get; set; } 
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public int Anzahl { get; set; }
        public int Volunteers { get; set; }
        /// <summary>
        /// Uses the current culture, so the weekday name follows the device language.
        /// </summary>
        public string Wochentag { get { return Beginn.ToString("dddd"); } }
        public string Tag { get { return Beginn.ToString("dd.MM."); } }
        public string Zeitraum { get { return $"{Wochentag}, {Tag} {Zeit}"; } }
        /// <summary>
        /// Shows clock times only, so Beginn 22:00 with Ende 02:00 reads "22:00-02:00 Uhr" with no
        /// date change.
        /// </summary>
        public string Zeit { get { return $"{Beginn.ToString("HH:mm")}-{Ende.ToString("HH:mm")} Uhr"; } }
        /// <summary>
        /// Adds Jobtitel only when it is non-empty; otherwise returns Fachbereich unchanged, which
        /// may itself be null.
        /// </summary>
        public string Aufgabenbereich { get
            {
                if (!string.IsNullOrEmpty(Jobtitel))
                {
                    return $"{Fachbereich} {Jobtitel.ToString()}";
                }
                return Fachbereich;
            } }

    }
}
