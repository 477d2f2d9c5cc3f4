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
                List<NewsDto> dtos = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
                return ToNews(dtos, lang);
            }
            return null;
        }

        public async Task<List<Models.News>> GetNews(Guid veranstaltungId, string lang)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/News/GetDataEvent/{veranstaltungId}");

            if (response.IsSuccessStatusCode)
            {
                List<NewsDto> dtos = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
                return ToNews(dtos, lang);
            }
            return null;
        }

        /// <summary>
        /// A code starting with "de" picks the German fields, every other one the English ones;
        /// items without text in that language are dropped.
        /// </summary>
        private static List<Models.News> ToNews(List<NewsDto> dtos, string lang)
        {
            List<Models.News> newsList = new List<Models.News>();
            foreach (NewsDto dto in dtos)
            {
                Models.News news = new Models.News() { Id = dto.Id, Datum = dto.Datum, Context = dto.Context, Absendername = dto.Absendername };
                if (lang.StartsWith("de"))
                {
                    news.Titel = dto.Titel;
                    news.Text = dto.Text;
                }
                else
                {
                    news.Titel = dto.Titel_en;
                    news.Text = dto.Text_en;
                }
                if (!String.IsNullOrEmpty(news.Text))
                {
                    newsList.Add(news);
                }
            }
            return newsList;
        }
    }
}
