/*
 * Reads a person's registrations and registers a device token for push notifications, both through
 * the shared client of HttpRepositoryBase against relative rpc/Person routes.
 */
using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// A person's registrations and the device token for push notifications.
    /// </summary>
    public class HttpPersonRepository : HttpRepositoryBase
    {
        public async Task<List<Anmeldung>> Anmeldungen(Guid personId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Person/Anmeldungen/{personId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Anmeldung>>();
            }
            // A failed status gives null rather than an empty list, so callers can tell a failed
            // call from a person with no registrations.
            return null;
        }

        /// <summary>
        /// True when the server stored the token.
        /// </summary>
        public async Task<bool> RegisterNotification(Guid personId, string deviceToken, Devices device)
        {
            NotificationRequest request = new NotificationRequest() { PersonId = personId, NotificationId = deviceToken, Device = device };
            HttpResponseMessage response = await client.PostAsJsonAsync(
                    "rpc/Person/RegisterNotification", request);

            // Only the status is checked here. A network failure is not caught, so it surfaces as
            // an exception from the awaited post, unlike the bool Checkin of
            // HttpErfassungRepository.
            return response.IsSuccessStatusCode;
        }
    }
}
