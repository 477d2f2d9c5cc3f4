/*
 * Holds one event's shift chats and the chat the organiser picked. Chats and SelectedItem raise
 * PropertyChanged on every set, while VeranstaltungId raises nothing.
 */
using System;
using System.Collections.ObjectModel;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// The shift chats of one event for the organiser's SchichtMessengerPage.
    /// </summary>
    public class SchichtMessengerViewModel : NotificationBase
    {
        private ObservableCollection<SchichtChatItem> chats;
        private SchichtChatItem selectedItem;

        public Guid VeranstaltungId { get; set; }

        public ObservableCollection<SchichtChatItem> Chats
        {
            get { return chats; }
            set
            {
                chats = value;
                // Replacing the whole collection needs this notice; adds and removes inside the
                // ObservableCollection are reported by the collection itself.
                NotifyPropertyChanged(nameof(Chats));
            }
        }

        public SchichtChatItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));
            }
        }
    }
}
