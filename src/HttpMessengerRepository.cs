using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// Messages of the Volunteer Center, volunteer and shift chats, oldest first. The lists return
    /// null on a non-success status.
    /// </summary>
    public class HttpMessengerRepository : HttpRepositoryBase
    {
        public async Task<List<Volunteermessage>> GetDataCenter(Guid volunteerId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Messenger/GetDataCenter/{volunteerId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Volunteermessage>>();
            }
            return null;
        }

        public async Task<List<Volunteermessage>> GetDataVolunteer(Guid volunteerId, Guid partnerId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Messenger/GetDataVolunteer/{volunteerId}/{partnerId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Volunteermessage>>();
            }
            return null;
        }

        public async Task<List<Volunteermessage>> GetDataSchicht(Guid schichtId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Messenger/GetDataSchicht/{schichtId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Volunteermessage>>();
            }
            return null;
        }

        /// <summary>
        /// The person's chats that have messages, newest first. Id is the chat's key: the own
        /// volunteer id for the Volunteer Center, the partner's volunteer id, or the shift id.
        /// Anzahl is the number of unread messages.
        /// </summary>
        public async Task<List<ChatInfoDto>> GetChats(Guid personId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Messenger/GetChats/{personId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<ChatInfoDto>>();
            }
            return null;
        }

        /// <summary>
        /// Posts a message: Typ says the chat, AbsenderId the sender (volunteer id, or for
        /// organisers the BenutzerId; none for the Volunteer Center), EmpfaengerId the volunteer,
        /// partner or shift.
        /// </summary>
        public async Task<bool> Send(Volunteermessage message)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync(
                    "rpc/Messenger/Send", message);

            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Marks the chat's messages as read by request.VolunteerId; false when the server did not
        /// store it or cannot be reached.
        /// </summary>
        public async Task<bool> Reset(ChatResetRequest request)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsJsonAsync(
                        "rpc/Messenger/Reset", request);

                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
