/*
 * Plain data holder pairing a Benutzername string with a list of Eventzugriff entries.
 */
namespace Cyronex.Volunteers.Phone;

public class EventsAdminViewModel
{
    public string Benutzername { get; set; }
    public List<Eventzugriff> Veranstaltungen { get; set; }
}
