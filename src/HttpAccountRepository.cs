using System.Net.Http.Json;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// Login and the organiser's event access. Each call returns null on a non-success status.
    /// </summary>
    public class HttpAccountRepository : HttpRepositoryBase
    {
        /// <summary>
        /// A wrong password or an unknown e-mail still answers with success: IsValid is false and
        /// ErrorMessage holds the server's text.
        /// </summary>
        public async Task<LoginResponseDto> Login(string email, string password)
        {
            LoginRequestDto request = new LoginRequestDto() { Email = email, Password = password };
            HttpResponseMessage response = await client.PostAsJsonAsync(
                    "rpc/Account/Login", request);

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<LoginResponseDto>();
            }
            return null;
        }

        public async Task<List<Eventzugriff>> Veranstaltungen(string email)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Account/Veranstaltungen/{Uri.EscapeDataString(email)}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Eventzugriff>>();
            }
            return null;
        }
    }
}
