/*
 * Shared HTTP plumbing for the data stores: one static client for the whole process, request
 * bodies sent as UTF-8 JSON, and replies parsed as JSON only after their status is checked.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FieldLinkMobile.Services
{
    /// <summary>
    /// Base of the stores that talk to the backend over HTTP at the setting Api:BaseUrl.
    /// </summary>
    public abstract class ApiDataStore
    {
        /// <summary>
        /// Built on first use of any store from the setting, so a missing or malformed base URL
        /// surfaces there as a type initializer error. Relative paths resolve against it: a base
        /// ending in /api/ with path chains gives /api/chains, but without the trailing slash the
        /// api segment is dropped.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri(AppSettingsManager.Settings["Api:BaseUrl"]) };

        protected static async Task<T> GetAsync<T>(string path, CancellationToken cancellationToken)
        {
            using (var response = await Client.GetAsync(path, cancellationToken))
            {
                return await ReadAsync<T>(response);
            }
        }

        protected static async Task<T> PostAsync<T>(string path, object body, CancellationToken cancellationToken)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using (var response = await Client.PostAsync(path, content, cancellationToken))
            {
                return await ReadAsync<T>(response);
            }
        }

        private static async Task<T> ReadAsync<T>(HttpResponseMessage response)
        {
            // A non-success status throws HttpRequestException before the body is read, so callers
            // get either a parsed value or an exception; a body of JSON null gives default(T).
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
