using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UniversalSample.Commons
{
    /// <summary>
    /// Speaks bit.ly's v3 API at the address in BITLY_API_URL: signs in for an access token, then
    /// shortens URLs with it.
    /// </summary>
    public class BitlyHelper
    {
        private static BitlyHelper _instance;
        private readonly HttpClient _client = new HttpClient();
        private string _accessToken;

        public static BitlyHelper Instance
        {
            get { return _instance ?? (_instance = new BitlyHelper()); }
        }

        private static string ApiUrl
        {
            get { return (Environment.GetEnvironmentVariable("BITLY_API_URL") ?? "https://api-ssl.bitly.com").TrimEnd('/'); }
        }

        /// <summary>
        /// Signs in with HTTP Basic authentication and keeps the access token of a 200 answer;
        /// answers whether it got one.
        /// </summary>
        public async Task<bool> BitlyAuthAsync(string user, string password)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, ApiUrl + "/oauth/access_token");
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            try
            {
                using (var response = await _client.SendAsync(request))
                {
                    if (!response.IsSuccessStatusCode)
                        return false;
                    _accessToken = await response.Content.ReadAsStringAsync();
                    return true;
                }
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }

        /// <summary>
        /// Answers the short link for the long URL, or null when the service refuses it.
        /// </summary>
        public async Task<string> GetShortenUrl(string longUrl)
        {
            var url = ApiUrl + "/v3/shorten?access_token=" + Uri.EscapeDataString(_accessToken ?? string.Empty)
                + "&longUrl=" + Uri.EscapeDataString(longUrl) + "&format=txt";
            try
            {
                using (var response = await _client.GetAsync(url))
                {
                    if (!response.IsSuccessStatusCode)
                        return null;
                    return (await response.Content.ReadAsStringAsync()).Trim();
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }
    }
}
