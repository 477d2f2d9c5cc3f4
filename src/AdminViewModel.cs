/*
 * Carries the state for an admin view: user name and id, last refresh time, event access, news and
 * a refresh flag. Only Eventzugriff, News and IsRefreshing raise change notices when they are set,
 * so bindings to the other properties don't update after a later assignment.
 */
using Cyronex.Volunteers.Phone.Models;
using Cyronex.Wpf;
using System;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone;

public class AdminViewModel : NotificationBase
{

    public string Benutzername { get; set; }
    public Guid BenutzerId { get; set; }
    public DateTime LastRefresh { get; set; }
    Eventzugriff eventzugriff;
    public Eventzugriff Eventzugriff
    {
        get { return eventzugriff; }
        set
        {
            eventzugriff = value;
            NotifyPropertyChanged(nameof(Eventzugriff));
        }
    }

    List<News> news;
    public List<News> News
    {
        get { return news; }
        set
        {
            news = value;
            NotifyPropertyChanged(nameof(News));
        }
    }

    bool isRefreshing;
    public bool IsRefreshing
    {
        get { return isRefreshing; }
        set
        {
            isRefreshing = value;
            NotifyPropertyChanged(nameof(IsRefreshing));
        }
    }

    public bool IsUserAndVolunteerForSelectedEvent { get; set; }
}
