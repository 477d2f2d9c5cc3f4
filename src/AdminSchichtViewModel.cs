/*
 * Holds the team of one shift for display. LoadData fetches the volunteers for SchichtId, gives
 * each one a check-in color, and then assigns the list through Volunteers, whose setter raises
 * change notices for the list and for both visibility flags. The three team lists are rebuilt from
 * Volunteers on every read rather than stored, so they always reflect the current list.
 */
using Microsoft.Maui.Graphics;
using Cyronex.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyronex.Volunteers.Phone;

public class AdminSchichtViewModel : NotificationBase
{
    List<Volunteer> volunteers;
    bool isRefreshing;

    public AdminSchichtViewModel()
    {
        Volunteers = new();
    }

    public Guid SchichtId { get; set; }
    public SchichtHeader Schicht { get; set; }

    public List<Volunteer> Volunteers
    {
        get { return volunteers; }
        set
        {
            volunteers = value;

            NotifyPropertyChanged(nameof(Volunteers));
            NotifyPropertyChanged(nameof(IsTeam_SchichtleiterVisible));
            NotifyPropertyChanged(nameof(IsTeam_VolunteersVisible));
        }
    }

    public List<Volunteer> Team_Gesamt
    {
        // The list is sorted by the role string first, so members with the same role sit together,
        // and then by first name and last name.
        get { return Volunteers.OrderBy(x => x.Funktion).ThenBy(x => x.Vorname).ThenBy(x => x.Nachname).ToList(); }
    }

    public List<Volunteer> Team_Schichtleiter
    {
        get { return Volunteers.Where(x => x.Funktion == "Schichtleiter").ToList(); }
    }

    public List<Volunteer> Team_Volunteers
    {
        get { return Volunteers.Where(x => x.Funktion == "Volunteer").ToList(); }
    }


    /// <summary>
    /// Schicht must be set before this call, because its start date decides the colors. For a shift
    /// that starts today, checked-in volunteers get green and the rest get red. On any other day,
    /// every volunteer gets the DisabledColor resource from the application.
    /// </summary>
    public async Task<bool> LoadData()
    {
        var rep = new HttpVolunteerRepository();

        var vols = await rep.Schichtteam(SchichtId);

        var disabledColor = (Color)Application.Current.Resources["DisabledColor"];

        foreach (var v in vols)
        {
            if (Schicht.Beginn.Date == DateTime.Today)
            {
                v.CheckInColor = v.Eingecheckt ? Colors.Green : Colors.Red;
            }
            else
            {
                v.CheckInColor = disabledColor;
            }
        }

        // Assigning through the property rather than the field raises the notices, so bound views
        // refresh.
        Volunteers = vols;

        return true;

    }

    public bool IsRefreshing
    {
        get { return isRefreshing; }
        set
        {
            isRefreshing = value;
            NotifyPropertyChanged(nameof(IsRefreshing));
        }
    }

    public bool IsTeam_SchichtleiterVisible
    {
        get { return Team_Schichtleiter?.Count > 0; }
    }

    public bool IsTeam_VolunteersVisible
    {
        get { return Team_Volunteers?.Count > 0; }
    }


}
