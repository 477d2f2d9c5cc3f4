/*
 * Holds the id and title of one group chat. Only a change of Titel raises PropertyChanged, so a
 * later change of GruppenId does not reach bindings.
 */
using System;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// The group whose chat AdminChatPage shows.
    /// </summary>
    public class GroupViewModel : NotificationBase
    {
        private string titel;

        public Guid GruppenId { get; set; }

        public string Titel
        {
            get { return titel; }
            set
            {
                titel = value;
                NotifyPropertyChanged(nameof(Titel));
            }
        }
    }
}
