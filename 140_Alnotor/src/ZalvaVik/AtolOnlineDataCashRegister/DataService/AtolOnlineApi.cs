/*
 * Client for the online cash-register HTTP API. It authenticates once in the constructor, then
 * posts receipts and polls processing results using the token it obtained. The token request also
 * decides which FfdVersion the account uses, and that version controls how payment-subject types
 * are serialized in each receipt. All requests go through one static HttpClient, and the raw JSON
 * responses are deserialized by the calling methods.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using ZalvaVik.AtolOnlineDataCashRegister.EnumConverters;
using ZalvaVik.AtolOnlineDataCashRegister.DTO.Response;
using ZalvaVik.AtolOnlineDataCashRegister.Models;
using Newtonsoft.Json;
using Alnotor;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Security;
using Authorization = ZalvaVik.AtolOnlineDataCashRegister.Models.Authorization;

namespace ZalvaVik.AtolOnlineDataCashRegister.DataService
{
    public class AtolOnlineApi : IAtolOnlineApi
    {
        /// <summary>
        /// A single static HttpClient is shared by all instances, so connections are reused across
        /// requests.
        /// </summary>
        private static HttpClient httpClient = new HttpClient();
        public Alnotor.Warehouse.AtolOnline.FfdVersion FFDVersion { get; private set; }

        private readonly string _token;
        private readonly string _baseUrl;
        private readonly string _group;

        public AtolOnlineApi(AtolOnline settings)
        {
            _baseUrl = settings.BaseURL;
            _group = settings.Group;
            // The stored password is decrypted before the credentials are built. The token request
            // runs here, so construction blocks on the network and throws
            // UnauthorizedAccessException on failure.
            _token = GetToken(new Authorization(settings.Login, Encryptor.DecryptString(settings.Password, "ENCRYPTION_KEY_PLACEHOLDER")));
        }

        private string GetToken(Authorization authorization)
        {
            string url = _baseUrl + "getToken";
            TokenResponse response = TryGetToken(authorization, url);

            // A null response, or any error other than the unsupported-protocol code, counts as
            // unauthorized; only that one code falls through to the second attempt.
            if (response == null || (response.Error != null && response.Error.Code != Convert.ToInt32(ApiErrorCode.UnsupportedProtocolVersionErrorCode)))
                throw new UnauthorizedAccessException(LR.Get("User is not authorized."));
            if (!string.IsNullOrEmpty(response.Token))
            {
                // Getting a token on the first attempt selects FFD 1.2; getting one only on the
                // second attempt selects 1.05.
                FFDVersion = Alnotor.Warehouse.AtolOnline.FfdVersion.Version12;
                return response.Token;
            }

            // The second request is identical to the first; a null response here is the
            // authorization error too.
            response = TryGetToken(authorization, url);
            if (response != null && !string.IsNullOrEmpty(response.Token))
            {
                FFDVersion = Alnotor.Warehouse.AtolOnline.FfdVersion.Version105;
                return response.Token;
            }

            throw new UnauthorizedAccessException(LR.Get("User is not authorized."));
        }
        private TokenResponse TryGetToken(Authorization authorization, string url)
        {
            StringContent stringContent = new StringContent(JsonConvert.SerializeObject(authorization));
            // The async POST is blocked on with GetAwaiter().GetResult(), so exceptions arrive
            // unwrapped, not as AggregateException.
            TokenResponse response = JsonConvert.DeserializeObject<TokenResponse>(PostAsync(url, stringContent).GetAwaiter().GetResult());

            return response;
        }

        public async Task<DocumentProcessingResultResponse> CreateReceiptAPI<T>(T check, string operation)
        {
            // Segments are joined without separators. Base URL B ending in a slash, group G and
            // operation sell give B + "G/sell". Without that trailing slash the segments run
            // together.
            var url = _baseUrl + _group + "/" + operation;

            // This converter writes payment-subject values for the FFD version chosen at login.
            var v_Intermediate_Converter = new PaymentSubjectTypeConverter(this.FFDVersion);
            var v_Serializer_Settings = new JsonSerializerSettings();
            v_Serializer_Settings.Converters.Add(v_Intermediate_Converter);
            var jsonStr =  JsonConvert.SerializeObject(check, v_Serializer_Settings);
            var content = new StringContent(jsonStr);
            Log.Write(LR.Get("Creating a receipt: ") + jsonStr, Log.LogType.DEBUG);
            // The token is sent in a custom Token header on the content.
            content.Headers.Add("Token", this._token);
            var response = JsonConvert.DeserializeObject<DocumentProcessingResultResponse>(await PostAsync(url, content));
            return response;
        }

        public async Task<DocumentProcessingResultResponse> GetDocumentProcessingResultById(string id)
        {
            var url = _baseUrl + _group + "/report/" + id ;
            using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, url))
            {
                requestMessage.Headers.Add("Token", this._token);
                string json = await GetAsync(requestMessage);
                var response = JsonConvert.DeserializeObject<DocumentProcessingResultResponse>(json);

                ///Костыль в связи с тем, что облако на запрос с токеном в заголовке может ответить ошибкой авторизации
                if (response.Error != null)
                {
                    // The retry sends the token as a query parameter. Its result replaces the
                    // first one even if it also carries an error.
                    url = url + "?token=" + this._token;
                    using (var requestMessageMore = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        json = await GetAsync(requestMessageMore);
                        response = JsonConvert.DeserializeObject<DocumentProcessingResultResponse>(json);
                    }
                }


                // Only the most recent JSON received is logged.
                Log.Write(LR.Get("Getting the processing result from atol online:") + json, Log.LogType.DEBUG);
                return response;
            }
        }

        private async Task<string> PostAsync(string url, HttpContent content)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));

            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // The content type is forced to application/json on every POST, replacing the one
            // StringContent set.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using (HttpResponseMessage response = await httpClient.PostAsync(url, content))
            {
                // The body is returned whatever the HTTP status. Callers find errors through the
                // Error field of the deserialized response.
                return await response.Content.ReadAsStringAsync();
            }
        }

        private async Task<string> GetAsync(HttpRequestMessage requestMessage)
        {
            using (HttpResponseMessage response = await httpClient.SendAsync(requestMessage))
            {
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
