/*
 * Fetches a volunteer's data from the server with HTTP GET requests on relative "rpc/..." routes,
 * using the `client` inherited from HttpRepositoryBase. Einsaetze, Einsatz, Schichtteam and
 * GetStartseiteDto each put one Guid into the route, deserialize the JSON body when the status is
 * a success, and otherwise return null. GetTopNews and GetNews also turn each NewsDto into a
 * Models.News, choosing German or English title and text from the language code and dropping
 * entries without text. The methods keep no state of their own, so they can be called in any
 * order.
 */
using System.Net.Http.Json;
using Cyronex.Volunteers.Phone.Models;
using Microsoft.Maui.ApplicationModel.Communication;


namespace Cyronex.Volunteers.Phone
{
    public class HttpVolunteerRepository : HttpRepositoryBase
    {
        /// <summary>
        /// A non-success status returns null, but a failed request is not caught here and reaches
        /// the caller as an exception.
        /// </summary>
        public async Task<List<EinsatzHeader>?> Einsaetze(Guid volunteerId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Volunteer/Einsaetze/{volunteerId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<EinsatzHeader>>();
            }
            return null;
        }

        public async Task<Einsatz?> Einsatz(Guid einsatzId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Volunteer/Einsatz/{einsatzId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<Einsatz>();
            }
            return null;
        }

        public async Task<List<Volunteer>?> Schichtteam(Guid schichtId)
        {
            HttpResponseMessage response = await client.GetAsync(
                    $"rpc/Volunteer/Schichtteam/{schichtId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<Volunteer>>();
            }
            return null;
        }

        public async Task<StartseiteDto?> GetStartseiteDto(Guid volunteerId)
        {
            HttpResponseMessage response = await client.GetAsync(
                   $"rpc/Volunteer/Startseite/{volunteerId}");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<StartseiteDto>();
            }
            return null;
        }

        /// <summary>
        /// Never returns null. A non-success status, a null JSON body (the foreach then throws) or
        /// a failed request all land in the catch block and return the list built so far, which may
        /// be empty or partly filled.
        /// </summary>
        public async Task<List<Models.News>?> GetTopNews(Guid volunteerId, string lang)
        {
            List<Models.News> newsList = new List<Models.News>();
            try
            {
                HttpResponseMessage response = await client.GetAsync(
                    $"rpc/News/GetTopData/{volunteerId}");

                if (response.IsSuccessStatusCode)
                {
                    List<NewsDto>? dtos = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
                    foreach (NewsDto dto in dtos)
                    {
                        Models.News news = new Models.News() { Id = dto.Id, Datum = dto.Datum, Context = dto.Context, Absendername = dto.Absendername };
                        // A lang such as "de" or "de-DE" picks the German fields. Any other value,
                        // for example "en-US" or "fr", picks the English fields.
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
                        // An entry whose text in the chosen language is null or empty is skipped.
                        // An item with only German text is therefore hidden when lang is English.
                        if (!String.IsNullOrEmpty(news.Text))
                        {
                            newsList.Add(news);
                        }
                    }
                    return newsList;
                }
            }
            catch (Exception)
            {
            }
            return newsList;
        }

        /// <summary>
        /// Same mapping as GetTopNews, but with no catch block, so exceptions reach the caller and
        /// a non-success status returns null rather than an empty list.
        /// </summary>
        public async Task<List<Models.News>?> GetNews(Guid volunteerId, string lang)
        {
            List<Models.News> newsList = new List<Models.News>();
            HttpResponseMessage response = await client.GetAsync(
                 $"rpc/News/GetData/{volunteerId}");

            if (response.IsSuccessStatusCode)
            {
                List<NewsDto>? dtos = await response.Content.ReadFromJsonAsync<List<NewsDto>>();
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
            return null;
        }
    }
}
