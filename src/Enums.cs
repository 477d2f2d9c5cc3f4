/*
 * Defines the shared enumerations for device platform, message and chat state, access mode,
 * registration and assignment status, role, check-in channel and visual theme. Every enum except
 * Theme gives its members explicit numbers, so their integer values do not depend on declaration
 * order. RegistrationStatus also carries localized display names.
 */
using System.ComponentModel.DataAnnotations;
using Cyronex.Volunteers.Phone.Resources;

namespace Cyronex.Volunteers.Phone
{ 
  public enum Devices
  {
    Unknown = 0,
    Android = 1,
    iOS = 2
  }
  public enum MessageTyp
  {
    Volunteer = 0,
    Zentrale = 1,
    Schicht = 2,
  }

  public enum MessageStatus
  {
    Gesendet = 0,
    Gelesen = 1
  }

  public enum ChatStatus
  {
    Ungelesen = 0,
    Gelesen = 1,
    Erledigt = 2
  }


  public enum Accessmodus
  {
    Volunteer = 0,
    User = 1,
  }

  public enum RegistrationStatus
  {
    /// <summary>
    /// With ResourceType set, each Display Name is a key into AppResources, so the label that is
    /// read back follows the current UI culture.
    /// </summary>
    [Display(Name = "Status_Ausstehend", ResourceType = typeof(AppResources))]
    Ausstehend = 0,
    [Display(Name = "Status_Zusage", ResourceType = typeof(AppResources))]
    Zusage = 1,
    [Display(Name = "Status_Warteliste", ResourceType = typeof(AppResources))]
    Warteliste = 2,
    [Display(Name = "Status_Absage", ResourceType = typeof(AppResources))]
    Absage = 3,
    [Display(Name = "Status_Storno", ResourceType = typeof(AppResources))]
    Storno = 4
  }

  public enum Einsatzstatus
  {
    Geplant = 0,
    Versendet = 1,
    Bestätigt = 2,
    Abgesagt = 3,
    Storniert = 4
  }

  public enum Einsatzfunktion
  {
    Volunteer = 0,
    Leitungsteam = 1,
    Schichtleiter = 2
  }

  public enum CheckInModus
  {
    Volunteercenter = 0,
    Schichtleiter = 1,
    App = 2,
  }
  
  /// <summary>
  /// These members have no explicit values, so each takes its position: Norlania is 0 and RedTheme
  /// is 6. Inserting a member shifts every value after it.
  /// </summary>
  public enum Theme
  {
    Norlania,
    SkiWM2025,
  Turnfest2025,
    BlueTheme,
    GreenTheme,
    YellowTheme,
    RedTheme,
  }

}
