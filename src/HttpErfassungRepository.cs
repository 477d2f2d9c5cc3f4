using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// Check-in of an assignment, and the QR check-in of a scanned volunteer id.
    /// </summary>
    public class HttpErfassungRepository : HttpRepositoryBase
    {
        /// <summary>
        /// Checks the assignment in (true) or cancels its check-in (false). True when the server
        /// stored it; false also when the server cannot be reached.
        /// </summary>
        public async Task<bool> Checkin(Guid einsatzId, bool eingecheckt)
        {
            CheckInRequest request = new CheckInRequest() { EinsatzId = einsatzId, Eingecheckt = eingecheckt };
            try
            {
                HttpResponseMessage response = await client.PostAsJsonAsync(
                        "rpc/Erfassung/Checkin", request);

                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks in the volunteer's assignment of today. Null when the volunteer id is unknown for
        /// the event; otherwise the flags tell checked in now, already checked in or not assigned
        /// today.
        /// </summary>
        public async Task<CheckInResponse> Checkin(Guid volunteerId, Guid veranstaltungId)
        {
            CheckInRequestQR request = new CheckInRequestQR() { VolunteerId = volunteerId, VeranstaltungId = veranstaltungId, Eingecheckt = true };
            HttpResponseMessage response = await client.PostAsJsonAsync(
                    "rpc/Erfassung/CheckinQR", request);

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<CheckInResponse>();
            }
            return null;
        }
    }
}
