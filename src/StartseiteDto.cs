/*
 * Start page data: registration status, an optional assignment and a message count.
 */
namespace Cyronex.Volunteers.Phone;

public class StartseiteDto
{
    public string Fachbereich { get; set; }
    public RegistrationStatus Status { get; set; }
    public Einsatz? Einsatz { get; set; }
    public int Messages { get; set; }
    public bool IsSchichtleiterCheckin { get; set; }
}
