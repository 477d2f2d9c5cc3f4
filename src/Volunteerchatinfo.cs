/*
 * Settable data record with a name, a date, two flags, a count and a MessageTyp, and no logic of
 * its own.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class Volunteerchatinfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public DateTime Datum { get; set; }
        public bool IstFreigegeben { get; set; }
        public bool IstBlockiert { get; set; }
        public int Anzahl { get; set; }
        public MessageTyp Typ { get; set; }
    }
}
