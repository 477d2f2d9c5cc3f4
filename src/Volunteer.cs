/*
 * One volunteer in a shift team list, with contact, check-in and role data. Icon visibility
 * follows IsMobiltelefonVisible: a phone icon when it is set and a chat icon otherwise, with
 * Android variants that are false on every other platform. Only CheckInColor announces its changes
 * through NotifyPropertyChanged.
 */
using Microsoft.Maui.Devices;
using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone;

public class Volunteer : NotificationBase
{
    private Color checkInColor;

    public Guid Id { get; set; }
    public Guid PersonId { get; set; }
    public Guid EinsatzId { get; set; }
    public string Vorname { get; set; }
    public string Nachname { get; set; }
    public string Email { get; set; }
    public string Mobiltelefon { get; set; }
    public string Funktion { get; set; }
    public bool Eingecheckt { get; set; }
    public string Volunteer_Jobtitel { get; set; }

    public bool IsMobiltelefonVisible { get; set; }
    public bool IsMobiltelefonIconVisibleOnAndroid => DeviceInfo.Current.Platform == DevicePlatform.Android & IsMobiltelefonVisible;
    public bool IsChatIconVisibleOnAndroid => DeviceInfo.Current.Platform == DevicePlatform.Android & !IsMobiltelefonVisible;
    public bool IsMobiltelefonIconVisible => IsMobiltelefonVisible;
    public bool IsChatIconVisible => !IsMobiltelefonVisible;


    public Color CheckInColor 
    {
        get
        {
            return checkInColor;
        }
        set
        {
            checkInColor = value;
            NotifyPropertyChanged(nameof(CheckInColor));
        }
    }

    public string VolunteerImage { get; set; }

    public string ImageSm
    {
        get
        {
            // Avatar address built from PersonId, following the same pattern ChatInfo uses for
            // volunteer chats.
            return $"https://portal.example/de/person/ImageSm/{PersonId.ToString()}";
        }
    }

    public string Name
    {
        get
        {
            // Trim drops the spare space when either name part is empty or null.
            return $"{Vorname} {Nachname}".Trim();
        }
    }

    public int DataRowSize { get; set; }
    public bool IsImageVisible { get; set; }
    public bool IsDummyVisible { get; set; }
    public bool IsSchichtleiter => Funktion == "Schichtleiter";

    public Color VolunteerColor
    {
        get
        {
            // Compares Funktion as text. The enum name Schichtleiter yields the same string that
            // IsSchichtleiter compares against, so both flags agree.
            if (Funktion == Einsatzfunktion.Schichtleiter.ToString())
                return Colors.Orange;
            else
                return Color.FromArgb("#009DFF");
        }
    }
}
