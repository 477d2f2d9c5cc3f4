using System.Net.Http.Json;
using Cyronex.Volunteers.Phone.Models;

namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// News of an event, for organisers. Same language mapping and filter as
    /// HttpVolunteerRepository.GetNews; a failed status returns null.
    /// </summary>
    public class HttpNewsRepository : HttpRepositoryBase
    {
        public async Task<List<Models.News>> GetTopNews(Guid veranstaltungId, string lang)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/News/GetTopDataEvent/{veranstaltungId}");

            if (response.IsSuccessStatusCode)
            {
                List<NewsDto> obj = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
                return ToNews(obj, lang);
            }
            return null;
        }

        public async Task<List<Models.News>> GetNews(Guid veranstaltungId, string lang)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/News/GetDataEvent/{veranstaltungId}");

            if (response.IsSuccessStatusCode)
            {
                List<NewsDto> obj = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
                return ToNews(obj, lang);
            }
            return null;
        }

        /// <summary>
        /// A code starting with "de" picks the German fields, every other one the English ones;
        /// items without text in that language are dropped.
        /// </summary>
        private static List<Models.News> ToNews(List<NewsDto> obj, string lang)
        {
            List<Models.News> idList = new List<Models.News>();
            foreach (NewsDto item in obj)
            {
                Models.News n = new Models.News() { Id = item.Id, Datum = item.Datum, Context = item.Context, Absendername = item.Absendername };
                if (lang.StartsWith("de"))
                {
                    n.Titel = item.Titel;
                    n.Text = item.Text;
                }
                else
                {
                    n.Titel = item.Titel_en;
                    n.Text = item.Text_en;
                }
                if (!String.IsNullOrEmpty(n.Text))
                {
                    idList.Add(n);
                }
            }
            return idList;
        }
    }
}
