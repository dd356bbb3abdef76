using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace OCR_Capture
{
    /// <summary>
    /// Talks to the sign-in server (OpenID Connect token and logout endpoints) and to the OCR
    /// service. Tokens come from and go to tokenInfo.json through RsaCredentialManager; the
    /// addresses come from App.config's appSettings.
    /// </summary>
    public class API_helper
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly RsaCredentialManager rsaCredentialManager = new RsaCredentialManager();
        private readonly string authUrl = ConfigurationManager.AppSettings["AuthUrl"];
        private readonly string realm = ConfigurationManager.AppSettings["Realm"];
        private readonly string clientId = ConfigurationManager.AppSettings["ClientId"];
        private readonly string apiUrl = ConfigurationManager.AppSettings["ApiUrl"];

        private string OpenIdUrl(string tokenRealm, string endpoint)
        {
            return authUrl + "realms/" + tokenRealm + "/protocol/openid-connect/" + endpoint;
        }

        /// <summary>
        /// Sends the capture to the OCR service with the saved languages; the caller reads the
        /// status and the body.
        /// </summary>
        public HttpResponseMessage Send_api_request(Bitmap bmp, Settings_Data settings_Data, bool transSelected, bool tableSelected)
        {
            TokenInfo tokenInfo = rsaCredentialManager.LoadTokenInfoFromFile();
            MemoryStream image = new MemoryStream();
            bmp.Save(image, ImageFormat.Png);

            MultipartFormDataContent content = new MultipartFormDataContent();
            ByteArrayContent imageContent = new ByteArrayContent(image.ToArray());
            imageContent.Headers.ContentType = new MediaTypeHeaderValue("image/png");
            content.Add(imageContent, "image", "capture.png");
            content.Add(new StringContent(settings_Data.SourceLanguageCode ?? "auto"), "source_lang");
            content.Add(new StringContent(settings_Data.LanguageCode ?? "en"), "target_lang");
            content.Add(new StringContent(transSelected ? "true" : "false"), "translate");
            content.Add(new StringContent(tableSelected ? "true" : "false"), "table");

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, apiUrl + "extract") { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenInfo?.AccessToken ?? "");
            return client.SendAsync(request).Result;
        }

        /// <summary>
        /// Password grant. Returns the new tokens, or null when the server refuses them;
        /// errorMessage then holds the server's reason.
        /// </summary>
        public TokenInfo Send_login_request(string username, string password, out string errorMessage)
        {
            JObject reply = Send_token_request(realm, new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "client_id", clientId },
                { "username", username },
                { "password", password }
            }, out errorMessage);
            return reply == null ? null : new TokenInfo
            {
                AccessToken = (string)reply["access_token"],
                RefreshToken = (string)reply["refresh_token"],
                Realm = realm
            };
        }

        /// <summary>
        /// Refresh-token grant with the saved tokens; saves the new pair. False when there is no
        /// saved token or the server refuses it.
        /// </summary>
        public bool ValidateToken()
        {
            TokenInfo tokenInfo = rsaCredentialManager.LoadTokenInfoFromFile();
            if (tokenInfo == null || string.IsNullOrEmpty(tokenInfo.RefreshToken))
            {
                return false;
            }
            JObject reply = Send_token_request(tokenInfo.Realm, new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "client_id", clientId },
                { "refresh_token", tokenInfo.RefreshToken }
            }, out _);
            if (reply == null)
            {
                return false;
            }
            tokenInfo.AccessToken = (string)reply["access_token"];
            tokenInfo.RefreshToken = (string)reply["refresh_token"];
            rsaCredentialManager.SaveTokenInfoAsFile(tokenInfo);
            return true;
        }

        /// <summary>
        /// Ends the saved session on the server. False when there is no saved token, the server
        /// can't be reached or it refuses; the local logout goes on either way.
        /// </summary>
        public bool Send_logout_request()
        {
            TokenInfo tokenInfo = rsaCredentialManager.LoadTokenInfoFromFile();
            if (tokenInfo == null)
            {
                return false;
            }
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "client_id", clientId },
                { "refresh_token", tokenInfo.RefreshToken ?? "" }
            });
            try
            {
                return client.PostAsync(OpenIdUrl(tokenInfo.Realm, "logout"), form).Result.IsSuccessStatusCode;
            }
            catch (System.AggregateException)
            {
                return false;
            }
        }

        private JObject Send_token_request(string tokenRealm, Dictionary<string, string> fields, out string errorMessage)
        {
            HttpResponseMessage response = client.PostAsync(OpenIdUrl(tokenRealm, "token"), new FormUrlEncodedContent(fields)).Result;
            string responseString = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                JObject error = responseString.StartsWith("{") ? JObject.Parse(responseString) : new JObject();
                errorMessage = (string)error["error_description"] ?? response.StatusCode.ToString();
                return null;
            }
            errorMessage = null;
            return JObject.Parse(responseString);
        }
    }
}
