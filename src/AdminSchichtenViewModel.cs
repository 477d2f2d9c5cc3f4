/*
 * Holds a VeranstaltungId, a Schichten list and a bindable SelectedItem; only SelectedItem raises
 * a change notification.
 */
using Cyronex.Wpf;
using System;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone
{
    public class AdminSchichtenViewModel : NotificationBase
    {
        private SchichtHeader selectedItem;

        public Guid VeranstaltungId { get; set; }

        public List<SchichtHeader> Schichten { get; set; }

        public SchichtHeader SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
                // Fires on every assignment, even when the same item is set again.
                this.NotifyPropertyChanged("SelectedItem");
            }
        }


    }
}
