using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// Organiser calls for the event chosen at login (App.LoginInfo.VeranstaltungId).
    /// </summary>
    public class HttpAdminRepository : HttpRepositoryBase
    {
        public async Task<List<SchichtHeader>> GetSchichten()
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Admin/Schichten/{App.LoginInfo.VeranstaltungId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<SchichtHeader>>();
            }
            return null;
        }

        /// <summary>
        /// The event's shifts that have chat messages, newest message first.
        /// </summary>
        public async Task<List<SchichtChatItem>> GetSchichtChats()
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Admin/SchichtChats/{App.LoginInfo.VeranstaltungId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<SchichtChatItem>>();
            }
            return null;
        }
    }
}
