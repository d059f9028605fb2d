/*
 * Wraps an HTTP JSON API for orders, code pools, code emission and reports in typed calls. Every
 * call goes through the same pipeline: CombineUri and CombineUriQueryParams build the address,
 * PrepareHeaders attaches a cached ClientToken, and Invoke sends the request through
 * RESTInvokeHelper. When no valid token exists, PrepareToken signs server-issued random data with
 * a certificate and stores the new token in TokenStorage, keyed by AuthUrl and ConnectionId.
 * Invoke parses error bodies and, on an authorization error, resets the token and repeats the
 * request, up to three attempts in total. SUZService and SUZServiceV2 differ in endpoints, the
 * default URL suffix and the request used for the connection check.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography.X509Certificates;
using Alnotor.Marcyronia.SUZModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia
{
    public class SUZService : SUZServiceBase
    {
        public SUZService()
        {
        }

        public SUZService(string url) : base(url)
        {
        }

        public SUZService(string url, string clientToken) : base(url, clientToken)
        {
        }

        public SUZService(ISUZAuthParamsProvider authProvider) : base(authProvider)
        {
        }

        public SUZService(string url, ISUZAuthParamsProvider authProvider) : base(url, authProvider)
        {
        }

        public SUZService(string url, string clientToken, ISUZAuthParamsProvider authProvider)
            : base(url, clientToken, authProvider)
        {
        }

        /// <summary>
        /// Posts the serialized order to "/orders" with timeout 0, which is handed to
        /// RESTInvokeHelper unchanged.
        /// </summary>
        public OrderResponse SendOrder(Order order)
        {
            return Invoke<OrderResponse>(CombineUri("/orders"), "POST", Serialize(order), 0);
        }

        public List<OrderResponseStatus> GetOrder(string productionOrderId)
        {
            return GetOrder(productionOrderId, 0);
        }

        /// <summary>
        /// Queries "/orders" with productionOrderId. An empty or null id is dropped by
        /// CombineUriQueryParams, so the request then carries no query at all.
        /// </summary>
        public List<OrderResponseStatus> GetOrder(string productionOrderId, int timeout)
        {
            var uri = CombineUri("/orders");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"productionOrderId", productionOrderId}
            });
            return Invoke<List<OrderResponseStatus>>(uri, "GET", null, timeout);
        }

        public PoolStatus GetPoolStatus(string orderId, string orderLineId)
        {
            var uri = CombineUri("/poolStatus");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"orderLineId", orderLineId}
            });
            return Invoke<PoolStatus>(uri, "GET", null, 0);
        }

        /// <summary>
        /// Asks "/codes" for quantity codes of one order line. The quantity is always sent, even 0,
        /// because "0" is not an empty string.
        /// </summary>
        public List<string> GetCodes(string orderId, string orderLineId, int quantity)
        {
            var uri = CombineUri("/codes");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"orderLineId", orderLineId},
                {"quantity", quantity.ToString()}
            });
            return Invoke<List<string>>(uri, "GET", null, 0);
        }

        /// <summary>
        /// Login, password and token name travel as request headers with no body. Invoke still runs
        /// PrepareHeaders first, so if no stored token exists, CertificateThumb, AuthUrl and
        /// ConnectionId must already be set or a MarcyroniaException is thrown.
        /// </summary>
        public string GetToken(string login, string password, string tokenName)
        {
            var hdrs = new Dictionary<string, string>();
            hdrs.Add("login", login);
            hdrs.Add("password", password);
            hdrs.Add("tokenName", tokenName);
            return Invoke<string>(CombineUri("/token"), "POST", hdrs, null, 0);
        }

        [Obsolete]
        public string SendReport(Report report)
        {
            return Invoke<string>(CombineUri("/reports"), "POST", Serialize(report), 0);
        }

        public string SendReportDropped(ReportDropped report)
        {
            return Invoke<string>(CombineUri("/reports/dropped"), "POST", Serialize(report), 0);
        }

        public string SendAggregation(AggregationReport report)
        {
            return Invoke<string>(CombineUri("/aggregation"), "POST", Serialize(report), 0);
        }

        public string SendUtilisationReport(PrintedReport report)
        {
            return Invoke<string>(CombineUri("/utilisation"), "POST", Serialize(report), 0);
        }

        public string SendDropout(ReportDropped report)
        {
            return Invoke<string>(CombineUri("/dropout"), "POST", Serialize(report), 0);
        }

        /// <summary>
        /// from and to are optional. Passing DateTime.MinValue leaves the parameter out, and other
        /// values are sent as Unix milliseconds through DateTimeToQuery.
        /// </summary>
        [Obsolete]
        public List<ProductionOrder> GetUsage(string productionOrderId, DateTime from, DateTime to)
        {
            var uri = CombineUri("/usage");
            var prms = new Dictionary<string, string>
            {
                {"productionOrderId", productionOrderId},
            };
            if (from != DateTime.MinValue)
                prms.Add("from", DateTimeToQuery(from));
            if (to != DateTime.MinValue)
                prms.Add("to", DateTimeToQuery(to));
            uri = CombineUriQueryParams(uri, prms);
            return Invoke<List<ProductionOrder>>(uri, "GET", null, 0);
        }

        /// <summary>
        /// The connection check is a real GetOrder call for "all". Any failure surfaces as an
        /// exception for the public CheckConnection to handle.
        /// </summary>
        protected override void CheckConnection(int timeout)
        {
            GetOrder("all", timeout);
        }
    }

    /// <summary>
    /// Holds the connection settings, token handling, URL building and the retrying request
    /// pipeline shared by both service variants. Subclasses supply only endpoints, CheckConnection
    /// and optionally DefaultUrlSuffix.
    /// </summary>
    public abstract class SUZServiceBase
    {
        protected abstract void CheckConnection(int timeout);
        /// <summary>
        /// Signer used both to sign the auth random data in PrepareToken and to fill an empty
        /// X-Signature header in Invoke.
        /// </summary>
        public ISMP.Security.IISMPSecurity SignService { get => _security; set => _security = value; }

        /// <summary>
        /// Returns false without throwing when CheckAuthParams rejects the provider's settings.
        /// Other failures are rethrown when throwException is true, otherwise they are logged and
        /// give false.
        /// </summary>
        public bool CheckConnection(int timeout, bool throwException)
        {
            try
            {
                if (!CheckAuthParams())
                    return false;
                CheckConnection(timeout);
                return true;
            }
            catch (System.Exception ex)
            {
                if (throwException)
                    throw ex;
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Base address used until Url is assigned. Assigned values go through NormalizeUrl, but
        /// this initial value does not.
        /// </summary>
        private string _apiUrl = "http://203.0.113.10:29999/api/";
        /// <summary>
        /// Header name Invoke looks for. Passing it with an empty value asks Invoke to sign the
        /// request body.
        /// </summary>
        private const string SIGNATURE_HEADER = "X-Signature";
        private int _timeout = 10000;
        /// <summary>
        /// Per-instance lock that serializes CheckAuthParams calls.
        /// </summary>
        private object _lockObj = new object();

        /// <summary>
        /// Defaults to a CryptoAPI-based signer; SignService can replace it.
        /// </summary>
        protected ISMP.Security.IISMPSecurity _security = new ISMP.Security.ISMPCryptoAPISecurity();
        private ISUZAuthParamsProvider _authProvider;

        public SUZServiceBase()
        { }

        public SUZServiceBase(string url)
        {
            Url = url;
        }

        public SUZServiceBase(string url, string clientToken)
        {
            ClientToken = clientToken;
            Url = url;
        }

        public SUZServiceBase(ISUZAuthParamsProvider authProvider)
        {
            _authProvider = authProvider;
        }

        public SUZServiceBase(string url, ISUZAuthParamsProvider authProvider) : this(url)
        {
            _authProvider = authProvider;
        }

        public SUZServiceBase(string url, string clientToken, ISUZAuthParamsProvider authProvider) : this(url, clientToken)
        {
            _authProvider = authProvider;
        }

        public string ProductGroup { get; set; }

        private string _certificateThumb;

        public string CertificateThumb { get { return _certificateThumb; } set { _certificateThumb = value; } }

        /// <summary>
        /// Keeps null or empty values as they are and turns anything else into "***", so logs show
        /// whether a token exists without showing it.
        /// </summary>
        private static string MaskToken(string token)
        {
            return string.IsNullOrEmpty(token) ? token : "***";
        }

        /// <summary>
        /// Obtains a fresh token in two steps: a GET to auth/cert/key returns a UUID and random
        /// data, and the data signed with CertificateThumb is then posted to
        /// auth/cert/{ConnectionId}. All three settings are checked up front because both addresses
        /// and the signature depend on them.
        /// </summary>
        private void PrepareToken()
        {
            if (string.IsNullOrEmpty(CertificateThumb))
                throw new MarcyroniaException(LR.Get("Не задан отпечаток сертификата."));
            if (string.IsNullOrEmpty(AuthUrl))
                throw new MarcyroniaException(LR.Get("Не задан url авторизации."));
            if (string.IsNullOrEmpty(ConnectionId))
                throw new MarcyroniaException(LR.Get("Не задан Id соединения."));

            //получаем случайные данные 
            var rndData = RESTInvokeHelper.Instance.Invoke<ISMP.ISMPModel.Auth.RandomDataResponse>(CombineAuthUri("auth/cert/key"), null, "GET", (byte[])null, 3500);
            Log.Write("AUTH: /cert/key ok", Log.LogType.UserNotify);
            //signing random string
            var request = new ISMP.ISMPModel.Auth.TokenRequest();
            request.UUID = rndData.UUID;
            // The UUID ties the signed data to the random data the server issued in the first
            // step.
            request.Data = _security.SignAuthData(rndData.Data, CertificateThumb);
            int empty_get_tokentries = 3;
            // The token request is attempted at most three times. Transport errors wait 300 ms
            // plus 600 ms and try again. A server error code in the response is thrown at once as
            // MarcyroniaException and is not retried. If all three tries fail, no token is stored
            // and the method returns quietly.
            while (empty_get_tokentries-- > 0)
            {
                System.Threading.Thread.Sleep(300);
                try
                {
                    var resp = RESTInvokeHelper.Instance.Invoke<ISMP.ISMPModel.Auth.TokenResponse>(CombineAuthUri("/auth/cert/" + ConnectionId), null, "POST", request);
                    if (string.IsNullOrEmpty(resp.Code))
                        TokenStorage.SetTokenFor(AuthUrl, ConnectionId, resp.EncodedTokenBase64);
                    else
                        throw new MarcyroniaException(string.Format(LR.Get("Ошибка от сервера:{0},{1},{2}"), resp.Code, resp.ErrorMessage, resp.Description));
                    // After a new token is stored, the ping flag for this AuthUrl and ConnectionId
                    // pair is cleared in TokenStorage.
                    TokenStorage.SetPingExecuted(AuthUrl, ConnectionId, false);
                    Log.Write(string.Format(LR.Get("AUTH: Получен новый токен {0} в {1}"), MaskToken(resp.EncodedTokenBase64), TokenIssueTime), Log.LogType.UserNotify);
                }
                catch (MarcyroniaException)
                {
                    throw;
                }
                catch
                {
                    // попробуем снова получить токен
                    System.Threading.Thread.Sleep(600);
                    continue;
                }
                // Reached only after a successful try, ending the loop.
                break;
            }
        }

        protected Uri CombineAuthUri(string method, string changeApiVersionTo = null)
        {
            AuthUrl = AuthUrl.TrimEnd(' ', '/');
            method = method.TrimStart(' ', '/');
            if (!AuthUrl.EndsWith("/api/v3"))
                AuthUrl += "/api/v3";
            var url = AuthUrl;
            if (changeApiVersionTo != null)
            {
                if (url.Contains("/api/v1"))
                    url = url.Replace("/api/v1", changeApiVersionTo);
                if (url.Contains("/api/v2"))
                    url = url.Replace("/api/v2", changeApiVersionTo);
                if (url.Contains("/api/v3"))
                    url = url.Replace("/api/v3", changeApiVersionTo);
            }
            return new Uri(url + "/" + method);
        }

        /// <summary>
        /// Read from TokenStorage on every access; nothing is cached on the instance.
        /// </summary>
        private DateTime TokenIssueTime => TokenStorage.GetTokenIssueTime(AuthUrl, ConnectionId);

        public string ClientToken
        {
            get
            {
                Log.Write(string.Format(LR.Get("GETTOKEN: request for {0}, {1}"), AuthUrl, ConnectionId), Log.LogType.UserNotify);
                // A token counts as expired 20 minutes before its 10-hour lifetime ends. Issued at
                // 08:00, it expires at 18:00, so a read at 17:40 (17:40 plus 20 minutes is 18:00)
                // already resets it. The next PrepareHeaders then finds the token empty and calls
                // PrepareToken.
                if (TokenIssueTime.AddHours(tokenLifeTimeInHours) <= DateTime.Now.AddMinutes(newTokenMinutesShift))
                {
                    var tok = TokenStorage.GetToken(AuthUrl, ConnectionId);
                    Log.Write(string.Format(LR.Get("GETTOKEN: Токен {0}, выпущенный в {1} просрочен."), MaskToken(tok), TokenIssueTime), Log.LogType.UserNotify);
                    ResetToken();
                }
                var res = TokenStorage.GetToken(AuthUrl, ConnectionId);
                Log.Write(string.Format(LR.Get("GETTOKEN: returning {0}"), MaskToken(res)), Log.LogType.UserNotify);
                return res;
            }

            set
            {
            }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public string ConnectionId { get; set; }

        public string AuthUrl { get; set; }

        /// <summary>
        /// The setter runs NormalizeUrl, so the stored value can differ from the assigned one. Null
        /// stays null, which later makes CombineUri throw.
        /// </summary>
        public string Url
        {
            get
            {
                return _apiUrl;
            }
            set
            {
                _apiUrl = NormalizeUrl(value);
            }
        }

        protected virtual string NormalizeUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    var uri = new Uri(url);
                    if (string.IsNullOrEmpty(uri.LocalPath.TrimEnd('/')))
                        return uri.AbsoluteUri.TrimEnd('/') + "/" + DefaultUrlSuffix.TrimStart('/');
                    if (uri.AbsoluteUri.TrimEnd('/').Contains(DefaultUrlSuffix.TrimStart('/').TrimEnd('/')))
                        return uri.AbsoluteUri.TrimEnd('/');

                    return uri.AbsoluteUri.TrimEnd('/') + "/" + DefaultUrlSuffix.TrimStart('/');
                }
                catch (System.Exception)
                {
                    return url;
                }
            }
            return url;
        }

        /// <summary>
        /// Virtual and read from the base constructors through the Url setter. SUZServiceV2's field
        /// initializer runs before the base constructor, so its suffix is already in effect there.
        /// </summary>
        protected virtual string DefaultUrlSuffix => "/api/";

        /// <summary>
        /// Counts milliseconds from 1970-01-01 without converting the DateTime's Kind. For example,
        /// 1970-01-01 00:00:01 gives "1000".
        /// </summary>
        protected string DateTimeToQuery(DateTime date)
        {
            return ((long)date.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Комбинирует ссылку
        /// </summary>
        /// <param name="relativeUri"></param>
        /// <returns></returns>
        protected Uri CombineUri(string relativeUri)
        {
            // When both "/api/v2" and "/api/v3" appear, the "/api/v2" part is removed so only one
            // version segment stays.
            if (relativeUri.Contains("/api/v2") && relativeUri.Contains("/api/v3"))
                relativeUri = relativeUri.Replace("/api/v2", "");
            if (string.IsNullOrEmpty(Url))
            {
                throw new System.Exception(LR.GetLog("Не настроено подключение к СУЗ! Адрес подключения пустой!"));
            }

            return new Uri(Url.TrimEnd('/') + (!string.IsNullOrEmpty(ProductGroup) ? "/" + ProductGroup.TrimStart('/') : "") + "/" + relativeUri.TrimStart('/'));
        }

        /// <summary>
        /// Добавляет в конец ссылки параметры
        /// </summary>
        /// <param name="baseUri"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected Uri CombineUriQueryParams(Uri baseUri, Dictionary<string, string> parameters)
        {
            // Starts with "?" only when the base has no query yet, otherwise with "&". Entries
            // with an empty key or value are skipped, and both sides are escaped.
            bool isFirst = string.IsNullOrEmpty(baseUri.Query);
            string addStr = "";
            foreach (var pair in parameters)
                if (!string.IsNullOrEmpty(pair.Key) && !string.IsNullOrEmpty(pair.Value))
                {
                    if (isFirst)
                    {
                        addStr += "?";
                        isFirst = false;
                    }
                    else
                        addStr += "&";
                    addStr += Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value);
                }
            return new Uri(baseUri.ToString() + addStr);
        }

        /// <summary>
        /// Sends one request with up to three attempts; a repeat happens only after an
        /// authorization error. Any exception other than MarcyroniaException propagates at once
        /// without a repeat.
        /// </summary>
        protected T Invoke<T>(Uri uri, string method, Dictionary<string, string> hdrs, byte[] data, int timeout)
        {
            bool retry = true;
            int tries = 3;
            while (retry && tries > 0)
            {
                // Cleared on every attempt so only an authorization error found below can start
                // another loop.
                retry = false;
                try
                {
                    // build all headers
                    var resultHeaders = new List<KeyValuePair<string, string>>();
                    // May request a new token (see PrepareHeaders), so every attempt after
                    // ResetToken goes out with a freshly obtained token.
                    PrepareHeaders(resultHeaders);

                    if (hdrs != null)
                    {
                        if (hdrs.ContainsKey(SIGNATURE_HEADER))
                        {
                            string currentSignature = hdrs[SIGNATURE_HEADER];
                            // Only an empty value triggers signing. The signature is written back
                            // into the caller's dictionary, so a repeated attempt reuses it
                            // instead of signing again.
                            if (string.IsNullOrEmpty(currentSignature))
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(CertificateThumb))
                                    {
                                        currentSignature = _security.SignDocument(data, CertificateThumb);
                                        hdrs[SIGNATURE_HEADER] = currentSignature;
                                    }
                                    else
                                        hdrs.Remove(SIGNATURE_HEADER);
                                }
                                catch (Exception ex)
                                {
                                    Log.Write(LR.Get("Не удалось подписать тело запроса для СУЗ!"), ex);
                                    // A signing failure is logged and the request still goes out,
                                    // just without the signature.
                                    hdrs.Remove(SIGNATURE_HEADER);
                                }
                            }
                        }

                        // combine user headers
                        resultHeaders.AddRange(hdrs);
                    }

                    return RESTInvokeHelper.Instance.Invoke<T>(uri, resultHeaders, method, data, timeout);
                }
                catch (MarcyroniaException ex)
                {
                    try
                    {
                        // The error body is parsed only when the failure came from the web layer.
                        // Other MarcyroniaExceptions are rethrown as they are.
                        if (ex.InnerException is System.Net.WebException)
                        {
                            ErrorInfoBase eib;
                            try
                            {
                                // The error text is tried as three error shapes in turn. If none
                                // fits, it is wrapped as a plain ErrorInfoBase.
                                eib = DeserializeFromString<ErrorInfoCodeAndDescription>(ex.Message);
                            }
                            catch
                            {
                                try
                                {
                                    eib = DeserializeFromString<ErrorInfoObj>(ex.Message);
                                }
                                catch
                                {
                                    try
                                    {
                                        eib = DeserializeFromString<ErrorInfoString>(ex.Message);
                                    }
                                    catch
                                    {
                                        eib = new ErrorInfoBase() { Error = ex.Message };
                                    }
                                }
                            }

                            var autherror = "Проверка учетных данных УОТ не пройдена";
                            var errObj = eib as ErrorInfoObj;
                            if (errObj != null && errObj.GlobalErrors != null)
                            {
                                foreach (var err in errObj.GlobalErrors)
                                {
                                    // Code 1100 or the known credential-check text marks an
                                    // authorization error: the token is reset and the request is
                                    // repeated.
                                    if (err.ErrorCode == 1100 || err.ErrorText.Contains(autherror))
                                    {
                                        Log.Write(string.Format(LR.Get("AUTHERROR: {0}\r\n Resetting token"), err.ErrorText), Log.LogType.UserNotify);
                                        retry = true;
                                        ResetToken();
                                        break;
                                    }
                                }
                                // tries starts at 3. The first and second authorization errors
                                // bring it to 2 and 1 and repeat the request; the third brings it
                                // to 0, and the code falls through to throw SUZException.
                                if (retry)
                                    if (--tries > 0)
                                        continue;
                            }
                            var errStr = eib as ErrorInfoString;
                            if (errStr != null && errStr.GlobalErrors != null)
                            {
                                foreach (var errString in errStr.GlobalErrors)
                                    if (errString.Contains(autherror))
                                    {
                                        Log.Write(string.Format(LR.Get("AUTHERROR: {0}\r\n Resetting token"), errString), Log.LogType.UserNotify);
                                        retry = true;
                                        ResetToken();
                                        break;
                                    }
                                if (retry)
                                    if (--tries > 0)
                                        continue;
                            }

                            // Every other parsed web error leaves as SUZException, which carries
                            // the parsed info and the original exception.
                            throw new SUZException(eib, ex);
                        }
                    }
                    catch (SUZException ex2)
                    {
                        // The catch-all below would otherwise swallow it. Rethrowing here keeps
                        // SUZException as the result for parsed errors.
                        throw ex2;
                    }
                    catch
                    {
                        // ignore JSON exception
                    }

                    // re-throw at all
                    throw ex;
                }
            }
            throw new System.Exception("Impossible location!");
        }

        /// <summary>
        /// Static, so token preparation is serialized across all service instances in the process.
        /// </summary>
        private static object headersSyncRoot = new object();

        /// <summary>
        /// Clears the token for the current AuthUrl and ConnectionId pair. The next ClientToken
        /// read returns the storage's empty value, which makes PrepareHeaders call PrepareToken.
        /// </summary>
        private void ResetToken()
        {
            Log.Write(string.Format("RESET: resetting token for {0}, {1}", AuthUrl, ConnectionId), Log.LogType.UserNotify);
            TokenStorage.ResetToken(AuthUrl, ConnectionId);
            Log.Write(string.Format("RESET: done. token {0}, time {1}", MaskToken(TokenStorage.GetToken(AuthUrl, ConnectionId)), TokenIssueTime), Log.LogType.UserNotify);
        }

        /// <summary>
        /// Reading ClientToken runs the expiry check. An empty result calls PrepareToken, and the
        /// token is read again before being added as the "ClientToken" header.
        /// </summary>
        protected virtual void PrepareHeaders(List<KeyValuePair<string, string>> headers)
        {
            lock (headersSyncRoot)
            {
                if (string.IsNullOrEmpty(ClientToken))
                {
                    Log.Write(LR.Get("PREPHEADERS: Token null. Will prepare"), Log.LogType.UserNotify);
                    PrepareToken();
                }
                if (!string.IsNullOrEmpty(ClientToken))
                    headers.Add(new KeyValuePair<string, string>("ClientToken", ClientToken));
                else
                    Log.Write(LR.Get("PREPHEADERS: token still null"), Log.LogType.UserNotify);
            }
        }

        protected T Invoke<T>(Uri uri, string method, byte[] data, int timeout)
        {
            return Invoke<T>(uri, method, null, data, timeout);
        }

        protected T DeserializeFromString<T>(string data)
        {
            return RESTInvokeHelper.Instance.DeserializeFromString<T>(data);
        }

        protected static byte[] Serialize<T>(T data)
        {
            return RESTInvokeHelper.Instance.Serialize(data);
        }

        /// <summary>
        /// Hook run by CheckAuthParams after URL and token checks; returning false makes
        /// CheckConnection report failure. The base version accepts everything.
        /// </summary>
        protected virtual bool PrepareAdditionalAuthParams(ISUZAuthParamsProvider provider)
        {
            return true;
        }

        /// <summary>
        /// Without a provider, the current settings are accepted as they are. With one, its URL and
        /// token are compared with the current ones under _lockObj.
        /// </summary>
        private bool CheckAuthParams()
        {
            if (_authProvider == null)
                return true;

            lock (_lockObj)
            {
                try
                {
                    var apiUrl = _authProvider.GetSUZUrl();
                    var apiToken = _authProvider.GetSUZToken();
                    // Reading ClientToken here also runs the getter's expiry check. Url.StartsWith
                    // compares against the provider's raw URL, while Url holds the normalized
                    // form.
                    if (string.IsNullOrEmpty(ClientToken) || ClientToken != apiToken || Url == null || !Url.StartsWith(apiUrl))
                    {
                        if (!string.IsNullOrEmpty(apiUrl) && !string.IsNullOrEmpty(apiToken))
                        {
                            Url = apiUrl;
                            ClientToken = apiToken;
                        }
                        else
                        {
                            // An empty provider URL or token clears the settings and fails, so
                            // later requests throw in CombineUri until the provider returns values
                            // again.
                            Url = null;
                            ClientToken = null;
                            return false;
                        }
                    }
                    return PrepareAdditionalAuthParams(_authProvider);
                }
                catch (System.Exception ex)
                {
                    // Provider exceptions are logged and reported as failure instead of
                    // propagating.
                    Log.Write(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Minutes before expiry at which the ClientToken getter already treats a token as expired.
        /// </summary>
        private int newTokenMinutesShift = 20;
        /// <summary>
        /// Token lifetime counted from TokenIssueTime.
        /// </summary>
        private int tokenLifeTimeInHours = 10;
    }

    public class SUZServiceV2 : SUZServiceBase
    {

        private string _defaultUrlSuffix = "/api/v2/";

        public SUZServiceV2()
        {
        }

        public SUZServiceV2(string url) : base(url)
        {
        }

        public SUZServiceV2(string url, string clientToken) : base(url, clientToken)
        {
        }

        public SUZServiceV2(ISUZAuthParamsProvider authProvider) : base(authProvider)
        {
        }

        public SUZServiceV2(string url, ISUZAuthParamsProvider authProvider) : base(url, authProvider)
        {
        }

        /// <summary>
        /// Affects only Url values assigned later; the stored Url is not normalized again.
        /// </summary>
        public void SetDefaultUrlSuffix(string url)
        {
            _defaultUrlSuffix = url;
        }

        public SUZServiceV2(string url, string clientToken, ISUZAuthParamsProvider authProvider)
            : base(url, clientToken, authProvider)
        {
        }

        protected override string DefaultUrlSuffix => _defaultUrlSuffix;

        protected override void CheckConnection(int timeout)
        {
            // Pings with orderId "ping", gtin "all" and quantity 0. A failed request throws, and
            // CheckConnection(timeout, throwException) turns that into false or rethrows it.
            GetICFromOrder("ping", "all", 0, timeout);
        }

        public SUZModelV2.ReportResponse SendDropout(SUZModelV2.DropoutRequest report)
        {
            return Invoke<SUZModelV2.ReportResponse>(CombineUri("/dropout"), "POST", Serialize(report), 0);
        }

        public string GetToken(string login, string password, string tokenName)
        {
            var hdrs = new Dictionary<string, string>();
            hdrs.Add("login", login);
            hdrs.Add("password", password);
            hdrs.Add("tokenName", tokenName);
            return Invoke<string>(CombineUri("/token"), "POST", hdrs, null, 0);
        }

        public SUZModelV2.ReportResponse SendAggregation(SUZModelV2.Aggregation.AggregationRequest report)
        {
            return Invoke<SUZModelV2.ReportResponse>(CombineUri("/aggregation"), "POST", Serialize(report), 0);
        }

        public SUZModelV2.ReportResponse SendUtilisation(SUZModelV2.Utilisation.UtilisationRequest report)
        {
            return Invoke<SUZModelV2.ReportResponse>(CombineUri("/utilisation"), "POST", Serialize(report), 0);
        }

        public string OrderClose(string orderId)
        {
            var uri = CombineUri("/order/close");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId}
            });
            return Invoke<string>(uri, "GET", null, 0);
        }

        public string PoolCloseGtin(string orderId, string gtin)
        {
            var uri = CombineUri("/pool/close");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"gtin", gtin}
            });
            return Invoke<string>(uri, "GET", null, 0);
        }

        /// <summary>
        /// Same "/codes" request as GetICFromOrder, but selected by order line instead of GTIN.
        /// </summary>
        public IList<string> EmitCIS(string orderId, string orderLineId, int quantity)
        {
            var uri = CombineUri("/codes");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"orderLineId", orderLineId},
                {"quantity", quantity.ToString()}
            });
            return Invoke<List<string>>(uri, "GET", null, 0);
        }

        /// <summary>
        /// Обновить информацию по пулу из СУЗа.
        /// ID заказа и ID строки заказа должны быть указаны
        /// </summary>
        /// <param name="ps">Заказ и строка заказа указаны, остальные параметры будут перезаписаны.</param>
        public void UpdateCISPoolStatus(ref General.SUZPoolStatus ps)
        {
            UpdateCISPoolStatus(ref ps, 0);
        }

        /// <summary>
        /// Обновить информацию по пулу из СУЗа.
        /// ID заказа и ID строки заказа должны быть указаны
        /// </summary>
        /// <param name="ps">Заказ и строка заказа указаны, остальные параметры будут перезаписаны.</param>
        /// <param name="timeout">Таймаут в мс</param>
        public void UpdateCISPoolStatus(ref General.SUZPoolStatus ps, int timeout)
        {
            if (string.IsNullOrEmpty(ps.OrderId))
                throw new ArgumentException("UpdateCISPoolStatus. orderId не указан");
            if (string.IsNullOrEmpty(ps.OrderLineId))
                throw new ArgumentException("UpdateCISPoolStatus. orderLineId не указан");

            var uri = CombineUri("/poolStatus");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", ps.OrderId},
                {"orderLineId", ps.OrderLineId}
            });
            // The whole struct is replaced by the server response, so the fields the caller set
            // come from the response afterwards.
            ps = Invoke<General.SUZPoolStatus>(uri, "GET", null, timeout);
        }

        public List<string> GetICFromOrder(string orderId, string gtin, int quantity)
        {
            return GetICFromOrder(orderId, gtin, quantity, 0);
        }

        /// <summary>
        /// Quantity is always sent as a query value, since its text form is never empty.
        /// </summary>
        public List<string> GetICFromOrder(string orderId, string gtin, int quantity, int timeout)
        {
            var uri = CombineUri("/codes");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"gtin", gtin},
                {"quantity", quantity.ToString()}
            });
            return Invoke<List<string>>(uri, "GET", null, timeout);
        }

        public SUZModelV2.ICStatusResponse GetICArrayStatus(string orderId, string gtin)
        {
            return GetICArrayStatus(orderId, gtin, 0);
        }

        public SUZModelV2.ICStatusResponse GetICArrayStatus(string orderId, string gtin, int timeout)
        {
            // "/pool/status" here differs from the "/poolStatus" path used by UpdateCISPoolStatus.
            var uri = CombineUri("/pool/status");
            uri = CombineUriQueryParams(uri, new Dictionary<string, string>
            {
                {"orderId", orderId},
                {"gtin", gtin}
            });
            return Invoke<SUZModelV2.ICStatusResponse>(uri, "GET", null, timeout);
        }

        public SUZModelV2.OrderResponse SendOrder(SUZModelV2.Order.Order order)
        {
            return Invoke<SUZModelV2.OrderResponse>(CombineUri("/orders"), "POST", Serialize(order), 0);
        }
    }

}
