/*
 * Sends JSON POST calls to a web service at Url plus "/" plus a method name and returns the UTF-8
 * reply body. Each request carries either a Basic Authorization header or the Windows credentials
 * of a user logged on through LogonUser. SetUserNamePassword comes first and routes "win:" names
 * to SetUserNamePasswordWin, which performs the logon. InvokeWithInpersonation then runs Invoke
 * under that identity when one exists. Invoke builds its request in GetWebRequest, which sets
 * timeout, cache bypass, credentials and a one-shot IBSession header, and reads the reply through
 * GetWebResponse. The logon token and identity are shared state, released by DisposeImpersonate
 * before each new logon and on Dispose.
 */
using Alnotor;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace Alnotor.Connectivity.OneC.Http1CClient
{
    public class AlnotorHttpExtension : IWebClient, IDisposable
    {


        /// <summary>
        /// SetLastError is on so that impersonateValidUser can read the failure code with
        /// Marshal.GetLastWin32Error and raise a Win32Exception.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUser", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool LogonUser(String lpszUsername, String lpszDomain, String lpszPassword,
                                            int dwLogonType, int dwLogonProvider, out SafeTokenHandle phToken);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);



        /// <summary>
        /// Logon type and provider passed to LogonUser: 2 requests an interactive logon, and 0
        /// selects the default provider.
        /// </summary>
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_PROVIDER_DEFAULT = 0;
        #region Properties

        /// <summary>
        /// When true, the next request gets "IBSession: stop" and the flag resets to false. IsStart
        /// is checked first, so if both are set, only start is sent on that request.
        /// </summary>
        public bool IsStop { get; set; }
        /// <summary>
        /// Holds the complete header value, "Basic " followed by base64. It is empty under Windows
        /// auth, so GetWebRequest adds no Authorization header.
        /// </summary>
        public string BasicAuthorizationStr;
        public bool UseWinAuth;

        private string username;
        private string password;
        private string domain;

        public void SetUserNamePasswordWin(string username, string password, string domain)
        {
            UseWinAuth = true;
            this.username = username;
            this.password = password;
            this.domain = domain;
            // Clearing the Basic header keeps a request from carrying both schemes at once.
            BasicAuthorizationStr = "";
            // Logs on at once. A failure is only logged, and InvokeWithInpersonation retries the
            // logon later.
            impersonateValidUser();
        }


        private SafeTokenHandle safeTokenHandle;
        private WindowsIdentity newId;
        /// <summary>
        /// Connecting credetntial autorisation
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public void SetUserNamePassword(string username, string password)
        {
            // Example: "win:user@DOM" gives user "user" and domain "DOM"; "win:user" keeps the
            // domain "". Everything after the second '@', if any, is dropped.
            if (username != null && username.StartsWith("win:"))
            {
                string sUserName = username.Substring("win:".Length);
                string sDomain = "";
                string[] s = sUserName.Split('@');
                if (s.Length > 1)
                {
                    sUserName = s[0];
                    sDomain = s[1];
                }
                SetUserNamePasswordWin(sUserName, password, sDomain);
                return;
            }
    
            UseWinAuth = false;
            this.username = username;
            this.password = password;
            domain = "";
            // Example: username "u" with password "p" gives "u:p", whose UTF-8 bytes encode to
            // "Basic dTpw".
            var userCredentials = username + ":" + password;
            var bytes = Encoding.UTF8.GetBytes(userCredentials);
            BasicAuthorizationStr = "Basic " + Convert.ToBase64String(bytes);
        }


        private void impersonateValidUser()
        {
            try
            {
                // Any earlier identity and token are released first, so repeated logons do not
                // hold on to old handles.
                DisposeImpersonate();
                bool returnValue = LogonUser(username, domain, password, LOGON32_LOGON_INTERACTIVE,
                                              LOGON32_PROVIDER_DEFAULT, out safeTokenHandle);
                if (false == returnValue)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                // The identity is built from the logon token; Impersonate later switches the
                // calling thread to it.
                newId = new WindowsIdentity(safeTokenHandle.DangerousGetHandle());


            }
            catch (Exception ex)
            {
                // A failed logon is only logged and leaves newId null; the next call retries the
                // logon and, failing again, is not sent (GetWebRequest).
                Alnotor.Log.Write(ex);

            }
        }

        /// <summary>
        /// URL Web-service
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// With Windows auth and no identity yet, the logon is retried. If an identity exists,
        /// Invoke runs impersonated, and the thread reverts when the using block ends. Otherwise
        /// Invoke runs under the current identity; under Windows auth, GetWebRequest then refuses
        /// to send.
        /// </summary>
        public string InvokeWithInpersonation(string MethodName, string Params, string IdBaseSmarts)
        {
            if (UseWinAuth && newId == null)
            {
                impersonateValidUser();
            }

            if (newId == null)
            {
                return Invoke(MethodName, Params, IdBaseSmarts);
            }
            using (newId.Impersonate())
            {
                return Invoke(MethodName, Params, IdBaseSmarts);
            }
        }


     
        #region Invoke methode

        public string Invoke(string methodName, string Params, string idBaseSmarts)
        {

            WebResponse response = null;
            WebRequest request = null;

            string responseData = String.Empty;

            request = GetWebRequest(new Uri(Url + "/" + methodName));

            request.Method = "POST";
            request.ContentType = "application/json";


            // The body is written and its stream closed before GetWebResponse, and the finally
            // block closes the stream even when Write throws.
            Stream postStream = request.GetRequestStream();
            try
            {
                var byteArray = Encoding.UTF8.GetBytes(Params);
                postStream.Write(byteArray, 0, byteArray.Length);

            }
            finally
            {
                postStream.Close();
            }
  
            // Error statuses that come with a response are returned here as well, so a 4xx or 5xx
            // body comes back as ordinary text.
            response = GetWebResponse(request);

            Stream responseReader = null;

            // The body is read only when the Content-Length header is positive. An absent length
            // (-1) or a zero length returns the empty string.
            if (response.ContentLength > 0)
            {
                try
                {
                    var temp = new byte[response.ContentLength];
                    responseReader = response.GetResponseStream();
                    int offset = 0;
                    int recv = 0;
                    // Read may return fewer bytes than asked, so the loop keeps reading until it
                    // returns 0. Once the buffer is full, the requested count is 0 and the loop
                    // ends.
                    while ((recv = responseReader.Read(temp, offset, temp.Length - offset)) > 0)
                    {
                        offset += recv;
                    }
                    if (offset > 0)
                    {
                        // The whole buffer is decoded, sized by the header rather than by the
                        // bytes actually received.
                        responseData = Encoding.UTF8.GetString(temp);
                    }
                }
                finally
                {
                    if (responseReader != null)
                    {
                        responseReader.Close();
                    }
                }
            }

            return responseData;
        }
        #endregion

        /// <summary>
        /// Return the response of a WebRequest
        /// </summary>
        /// <param name="request"></param>
        /// <returns>WebResponse</returns>
        private WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = null;

            try
            {
                // Timeouts, connection and name-resolution failures raise a WebException with no
                // Response, and those are rethrown. HTTP error replies carry a response, which is
                // returned instead.
                response = request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                    throw ex;
                response = ex.Response;
            }
            return response;
        }

        /// <summary>
        /// Create and return WebRequest
        /// </summary>
        /// <param name="uri"></param>
        /// <returns>WebRequest</returns>
        private WebRequest GetWebRequest(Uri uri)
        {
            if (uri == null)
                throw new InvalidOperationException("Missing web request path");

            WebRequest request = WebRequest.Create(uri);
            // Uses the value stored through the Timeout property, already clamped to -1 or more.
            request.Timeout = timeout;
            request.CachePolicy = BypassCache;

            ///For Windows audorisation
            if (UseWinAuth == true)
            {
                // DefaultCredentials belong to the current thread's identity, which inside
                // InvokeWithInpersonation is the impersonated user. Without a logon they would be
                // the process's own, so the request is not sent.
                if (newId == null)
                    throw new InvalidOperationException("The Windows logon of '" + username + "' failed; the request is not sent");
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            }

            if (!string.IsNullOrEmpty(BasicAuthorizationStr))
            {
                request.Headers.Add("Authorization", BasicAuthorizationStr);
            }

            // IsStart starts true, so the first request built carries "IBSession: start". Each
            // flag is cleared on use, so each header goes out on only one request.
            if (IsStart)
            {
                IsStart = false;

                request.Headers.Add("IBSession", "start");
            }
            else if (IsStop)
            {
                IsStop = false;

                request.Headers.Add("IBSession", "stop");
            }

            return request;
        }

        /// <summary>
        /// Client operation timeout in milliseconds (-1 disabled)
        /// </summary>
        public int Timeout
        {

            get { return timeout; }
            set
            {
                // Values below -1 clamp to -1, the no-timeout setting; for example, -5 becomes -1,
                // while 0 and positive values are kept.
                timeout = (value < -1) ? -1 : value;

            }
        }

        /// <summary>
        /// Bypass cache for webrequest
        /// </summary>
        RequestCachePolicy BypassCache
        {
            get
            {
                // The policy is created on first use and then shared by every later request.
                if (bypassCache == null)
                    bypassCache = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                return bypassCache;
            }

        }

        //======================================================================
        #endregion
        #region Fields
        public bool IsStart { get; set; } = true;
        private int timeout;
        private RequestCachePolicy bypassCache = null;

        #endregion

        #region Lets clean 

        /// <summary>
        /// Identity and token are released in separate try blocks, so an exception from one is
        /// swallowed and does not skip the other. The fields are set to null only after a
        /// successful disposal.
        /// </summary>
        private void DisposeImpersonate()
        {
            if (newId != null)
            {
                try
                {
                    newId.Dispose();
                    newId = null;
                }
                catch
                {

                }
            }

            if (safeTokenHandle != null)
            {
                try
                {
                    safeTokenHandle.Dispose();
                    safeTokenHandle = null;
                }
                catch
                {

                }
            }
        }

        protected void Dispose(bool disposing)
        {
            DisposeImpersonate();

        }
        public void Dispose()
        {
            // Releases the logon identity and token; nothing else is held between calls.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion



    }

}
