using System;

namespace Cyronex.Volunteers.Phone;

/// <summary>
/// Built from Preferences, the Password from SecureStorage. Email and Password are empty strings, not null, when nothing is saved.
/// </summary>
public class LoginData
{
    public string Email { get; set; }
    public string Password { get; set; }
    public string Language { get; set; }
    /// <summary>
    /// Null when no event has been chosen.
    /// </summary>
    public Guid? VeranstaltungId { get; set; }
}

public class LoginRequestDto
{
    public string Email { get; set; }
    public string Password { get; set; }
    public string AppId { get; set; }
    public string AppVersion { get; set; }
}

/// <summary>
/// TryLogin reads IsValid, the role flags, Name and the ids; the other fields are not read there.
/// </summary>
public class LoginResponseDto
{
    public Guid Id { get; set; }
    public Guid? PersonId { get; set; }
    public Guid? BenutzerId { get; set; }
    public bool IsValid { get; set; }
    public bool IsVolunteer { get; set; }
    public bool IsUser { get; set; }
    public string Name { get; set; }
    public string ErrorMessage { get; set; }
}

public class LoginInfoModel
{
    public Guid PersonId { get; set; }
    public string Email { get; set; }
    public string Benutzername { get; set; }
}
