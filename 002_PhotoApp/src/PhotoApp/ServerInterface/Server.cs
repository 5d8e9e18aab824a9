using CodexApiClient.Api.Models;
using Newtonsoft.Json;
using PhotoApp.LocalDatabase;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PhotoApp.ServerInterface
{
    /// <summary>
    /// The Codex services over HTTP, at the base address saved in About
    /// (ArchivDataStore.CODEX_BASE_SERVCIES); no address is built in. A failing call throws with
    /// the server's text, except SendProjektItem, which returns it.
    /// </summary>
    public static class Server
    {
        private static readonly HttpClient _client = new HttpClient();

        private static async Task<Uri> Address(string path)
        {
            string basis = await new ArchivDataStore().GetKonfigurationAsync(ArchivDataStore.CODEX_BASE_SERVCIES);
            if (string.IsNullOrWhiteSpace(basis))
                throw new InvalidOperationException("Es ist keine Serveradresse hinterlegt (Info, Basisadresse).");
            return new Uri(basis.Trim().TrimEnd('/') + "/api/" + path);
        }

        /// <summary>
        /// Ok and the answer's text; a failure without text gets the status as text.
        /// </summary>
        private static async Task<(bool ok, string text)> Call(HttpMethod method, string path, HttpContent content = null, CancellationToken cancel = default)
        {
            using (var request = new HttpRequestMessage(method, await Address(path)) { Content = content })
            using (var response = await _client.SendAsync(request, cancel))
            {
                string text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode && string.IsNullOrWhiteSpace(text))
                    text = $"Der Server antwortet mit {(int)response.StatusCode} {response.ReasonPhrase}.";
                return (response.IsSuccessStatusCode, text);
            }
        }

        private static HttpContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        private static async Task<T> Read<T>(HttpMethod method, string path, HttpContent content = null)
        {
            var (ok, text) = await Call(method, path, content);
            if (!ok)
                throw new HttpRequestException(text);
            return JsonConvert.DeserializeObject<T>(text);
        }

        /// <summary>
        /// Sends the registration; the answer tells the device's licence state.
        /// </summary>
        public static Task<RegistrierungStatus> Registrieren(Registrierung registrierung) => Read<RegistrierungStatus>(HttpMethod.Post, "registrierung", Json(registrierung));

        public static Task<RegistrierungStatus> Lizenzstatus(Guid deviceId) => Read<RegistrierungStatus>(HttpMethod.Get, "lizenz/" + deviceId);

        public static Task<List<Projekte>> GetProjekte() => Read<List<Projekte>>(HttpMethod.Get, "projekte");

        /// <summary>
        /// Null on success, else the server's error text. A missing connection throws.
        /// </summary>
        public static async Task<string> SendProjektItem(ProjektItem item)
        {
            var (ok, text) = await Call(HttpMethod.Post, "projektitem", Json(item));
            return ok ? null : text;
        }

        public static async Task SendLogfile(byte[] logfile)
        {
            var (ok, text) = await Call(HttpMethod.Post, "logfile", new ByteArrayContent(logfile));
            if (!ok)
                throw new HttpRequestException(text);
        }

        /// <summary>
        /// Whether the server at the saved address answers within five seconds. Blocks the caller.
        /// </summary>
        public static bool HasInternetConnection()
        {
            try
            {
                return Task.Run(async () =>
                {
                    using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
                        return (await Call(HttpMethod.Get, "ping", null, cancel.Token)).ok;
                }).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
