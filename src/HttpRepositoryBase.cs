namespace Cyronex.Volunteers.Phone
{
    /// <summary>
    /// Base of the HTTP repositories: one client whose relative "rpc/..." calls go to MauiProgram.ApiBaseUrl.
    /// </summary>
    public class HttpRepositoryBase
    {
        protected HttpClient client;

        public HttpRepositoryBase()
        {
            client = new HttpClient { BaseAddress = new Uri(MauiProgram.ApiBaseUrl + "/") };
        }
    }
}
