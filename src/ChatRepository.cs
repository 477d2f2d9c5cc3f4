/*
 * Turns fetched message lists into chat models for four kinds of conversation: the center chat,
 * the admin view of the center chat, a one-to-one chat and a shift group chat. Each static builder
 * creates a Chat, sets up its Author objects and awaits one fetch from HttpMessengerRepository. It
 * then walks the messages in order, putting a time-break Message before the first message of each
 * new calendar day. After the loop it adds one for today unless the last break already falls on
 * today. The builders differ only in which fetch they call and how they pick each message's
 * Author.
 */
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Chat;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// One chat row: either a real message with Author and Text, or a day separator with
    /// IsTimeBreak set, where only Datum (the date at midnight) is filled and Author and Text stay
    /// null.
    /// </summary>
    public class Message
    {

        public Message()
        {
        }

        public Message(Author author, string text, DateTime datum)
        {
            Datum = datum;
            Text = text;
            Author = author;
        }
        public DateTime Datum { get; set;}
        public string Text { get; set;}
        public Author Author { get; set;}
        public bool IsTimeBreak { get; set; }
    }

    /// <summary>
    /// Messages starts empty and is filled in display order; Autoren is set only by GetSchichtChat
    /// and Benutzer only by GetCenterChat, so both are null in chats from the other builders, and
    /// GetCenterChat leaves Partner null.
    /// </summary>
    public class Chat
    {
        public Chat()
        {
            Messages = new List<Message>();
        }

        public Author Volunteer { get; set;}
        public Author Partner { get; set;}
        public List<Message> Messages { get; set;}
        public Dictionary<System.Guid, Author> Autoren { get; set;}
        public Dictionary<string, Author> Benutzer { get; set;}
    }

    public class ChatRepository
    {
        public static async Task<Chat> GetCenterChat(Guid volunteerId, string volunteerName)
        {
            Chat chat = new Chat();
            chat.Volunteer = new Author()
            {
                Name = volunteerName,
                Avatar = string.Format("https://portal.example/de/person/ImageSm/{0}", App.LoginInfo.PersonId.ToString())
            };
            // Senders without an id are collected here by name, so all messages from the same name
            // share one Author, and the lookup further down always finds its key.
            chat.Benutzer = new Dictionary<string, Author>();

            HttpMessengerRepository repo = new HttpMessengerRepository();
            var data = await repo.GetDataCenter(volunteerId);
            // lastMarkerDate starts at DateTime.MinValue, so the first message always gets a day marker.
            // The loop assumes the data arrives in ascending date order.
            DateTime lastMarkerDate = new DateTime();

            foreach (Volunteermessage message in data)
            {
                if (!message.AbsenderId.HasValue && !chat.Benutzer.ContainsKey(message.Absendername))
                {
                    chat.Benutzer.Add(message.Absendername, new Author()
                    {
                        Name = message.Absendername
                    });
                }

                // Example: messages at day 3 10:00, day 3 14:00 and day 5 09:00 give break(day 3),
                // msg, msg, break(day 5), msg; the second day-3 message adds no break because its
                // date is not later than the marker's.
                if (message.Datum.Date > lastMarkerDate.Date)
                {
                    chat.Messages.Add(new Message { IsTimeBreak= true, Datum=message.Datum.Date });
                    lastMarkerDate = message.Datum;
                }

                // A message with any sender id is taken as the volunteer's own; every other
                // message is shown under the Author registered for its sender name.
                chat.Messages.Add(new Message()
                {
                    Author = (message.AbsenderId.HasValue) ? chat.Volunteer : chat.Benutzer[message.Absendername],
                    Datum = message.Datum,
                    Text = message.Text,
                });
            }

            // With an empty list lastMarkerDate is still DateTime.MinValue, so the chat holds only
            // this one break for today; if the last message was on an earlier day, today's break
            // ends the list so new messages appear under it.
            if (lastMarkerDate.Date < DateTime.Today.Date)
            {
                chat.Messages.Add(new Message { IsTimeBreak = true, Datum = DateTime.Today.Date });
            }
            return chat;
        }

        /// <summary>
        /// Same walk over the same center data as GetCenterChat, but every message without a sender
        /// id goes to one shared Partner, and no avatars are set.
        /// </summary>
        public static async Task<Chat> GetAdminCenterChat(Guid volunteerId, string volunteerName)
        {
            Chat chat = new Chat();
            chat.Volunteer = new Author()
            {
                Name = volunteerName,
            };

            chat.Partner = new Author()
            {
                Name = "Volunteer Center"
            };

            HttpMessengerRepository repo = new HttpMessengerRepository();
            var data = await repo.GetDataCenter(volunteerId);
            DateTime lastMarkerDate = new DateTime();

            foreach (Volunteermessage message in data)
            {
                if (message.Datum.Date > lastMarkerDate.Date)
                {
                    chat.Messages.Add(new Message { IsTimeBreak = true, Datum = message.Datum.Date });
                    lastMarkerDate = message.Datum;
                }

                chat.Messages.Add(new Message()
                {
                    Author = (message.AbsenderId.HasValue) ? chat.Volunteer : chat.Partner,
                    Datum = message.Datum,
                    Text = message.Text,
                });
            }

            if (lastMarkerDate.Date < DateTime.Today.Date)
            {
                chat.Messages.Add(new Message { IsTimeBreak = true, Datum = DateTime.Today.Date });
            }
            return chat;
        }


        /// <summary>
        /// partnerId selects the conversation in the fetch, while partnerPersonId only builds the
        /// partner's avatar address.
        /// </summary>
        public static async Task<Chat> GetVolunteerChat(Guid volunteerId, string volunteerName, Guid partnerId, Guid partnerPersonId, string partnerName )
        {
            Chat chat = new Chat();
            chat.Volunteer = new Author()
            {
                Name = volunteerName,
                Avatar = string.Format("https://portal.example/de/person/ImageSm/{0}", App.LoginInfo.PersonId.ToString())
            };

            chat.Partner = new Author()
            {
                Name = partnerName,
                Avatar = string.Format("https://portal.example/de/person/ImageSm/{0}", partnerPersonId.ToString())
            };

            HttpMessengerRepository repo = new HttpMessengerRepository();
            var data = await repo.GetDataVolunteer(volunteerId, partnerId);
            DateTime lastMarkerDate = new DateTime();

            foreach (Volunteermessage message in data)
            {
                if (message.Datum.Date > lastMarkerDate.Date)
                {
                    chat.Messages.Add(new Message { IsTimeBreak = true, Datum = message.Datum.Date });
                    lastMarkerDate = message.Datum;
                }

                // The sender id is compared with volunteerId instead of being checked for
                // presence, so a null id or any other id is shown as the partner.
                chat.Messages.Add(new Message()
                {
                    Author = (message.AbsenderId == volunteerId) ? chat.Volunteer : chat.Partner,
                    Datum = message.Datum,
                    Text = message.Text,
                });
            }

            if (lastMarkerDate.Date < DateTime.Today.Date)
            {
                chat.Messages.Add(new Message { IsTimeBreak = true, Datum = DateTime.Today.Date });
            }

            return chat;
        }

        /// <summary>
        /// Group chat for a shift. Each sender with an id becomes one Author, keyed by that id and
        /// added the first time the sender appears; a message without sender id (center staff) is
        /// shown under its sender name.
        /// </summary>
        public static async Task<Chat> GetSchichtChat(Guid volunteerId, string volunteerName, Guid schichtId, string schichtName)
        {
            Chat chat = new Chat();
            chat.Volunteer = new Author()
            {
                Name = volunteerName,
                Avatar = string.Format("https://portal.example/de/person/ImageSm/{0}", App.LoginInfo.PersonId.ToString())
            };

            chat.Partner = new Author()
            {
                Name = schichtName,
            };

            chat.Autoren = new Dictionary<Guid, Author>();

            HttpMessengerRepository repo = new HttpMessengerRepository();
            // Only schichtId is sent; volunteerId serves just to recognise the volunteer's own
            // messages below.
            var data = await repo.GetDataSchicht(schichtId);
            DateTime lastMarkerDate = new DateTime();

            foreach (Volunteermessage message in data)
            {
                if (message.AbsenderId.HasValue)
                {
                    // The volunteer's own id is registered here too, but its messages still show
                    // chat.Volunteer because the author choice below tests volunteerId first.
                    if (!chat.Autoren.ContainsKey(message.AbsenderId.Value))
                    {
                        chat.Autoren.Add(message.AbsenderId.Value, new Author() { Name = message.Absendername, Avatar = string.Format("https://portal.example/de/person/ImageSm/{0}", message.PersonId) });
                    }
                }

                if (message.Datum.Date > lastMarkerDate.Date)
                {
                    chat.Messages.Add(new Message { IsTimeBreak = true, Datum = message.Datum.Date });
                    lastMarkerDate = message.Datum;
                }

                // A message without a sender id gets a new Author each time, so two such messages
                // with the same name do not share one object.
                chat.Messages.Add(new Message()
                {
                    Author = (message.AbsenderId == volunteerId) ? chat.Volunteer
                        : message.AbsenderId.HasValue ? chat.Autoren[message.AbsenderId.Value] : new Author() { Name = message.Absendername },
                    Datum = message.Datum,
                    Text = message.Text,
                });
            }

            if (lastMarkerDate.Date < DateTime.Today.Date)
            {
                chat.Messages.Add(new Message { IsTimeBreak = true, Datum = DateTime.Today.Date });
            }

            return chat;
        }
    }
}
