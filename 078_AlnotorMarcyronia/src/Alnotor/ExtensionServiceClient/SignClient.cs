using System;
using System.IO;
using System.Net;
using System.Text;
using Alnotor.ExtensionServer.v1;
using Newtonsoft.Json;

namespace Alnotor.ExtensionServiceClient
{
    /// <summary>
    /// The client of the extension server's signing tasks, written from its one caller (078's
    /// ISMPCryptoAPISecurityRestClient): a signing task is posted as JSON, the server answers with the task, and an
    /// unfinished task is read again by its id. The paths under the base address (sign/attached, sign/detached,
    /// tasks/{id}) are this file's: no part names them.
    /// </summary>
    public class SignClient
    {
        private readonly ConverterData _converter = new ConverterData();
        private string _login;
        private string _password;

        public BuilderUri BuilderUri { get; private set; }

        /// <summary>
        /// Keeps the server's base address and the account (sent as Basic authorization when a login is given).
        /// </summary>
        public bool Init(Uri uriBase, string login, string password)
        {
            BuilderUri = new BuilderUri(uriBase);
            _login = login;
            _password = password;
            return true;
        }

        public PostClientResult<TaskExtSer<T>> PostSignAttached<T>(SignedEntity entity)
        {
            return Post<TaskExtSer<T>>("sign/attached", entity);
        }

        public PostClientResult<TaskExtSer<T>> PostSignDetached<T>(SignedEntity entity)
        {
            return Post<TaskExtSer<T>>("sign/detached", entity);
        }

        public ClientResult<TaskExtSer<T>> GetTaskResult<T>(string id)
        {
            HttpWebRequest request = CreateRequest("tasks/" + Uri.EscapeDataString(id), "GET");
            using (var response = (HttpWebResponse)request.GetResponse())
                return new ClientResult<TaskExtSer<T>> { ObjectResult = Read<TaskExtSer<T>>(response) };
        }

        /// <summary>
        /// A server that answers with an error status leaves Posted false.
        /// </summary>
        private PostClientResult<R> Post<R>(string path, object body)
        {
            HttpWebRequest request = CreateRequest(path, "POST");
            request.ContentType = "application/json; charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(_converter.GetJson(body));
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                    return new PostClientResult<R> { Posted = true, ObjectResult = Read<R>(response) };
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                ex.Response.Close();
                return new PostClientResult<R> { Posted = false };
            }
        }

        private HttpWebRequest CreateRequest(string path, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(BuilderUri.UriBase, path));
            request.Method = method;
            request.Accept = "application/json";
            if (!string.IsNullOrEmpty(_login))
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_login + ":" + _password));
            return request;
        }

        private R Read<R>(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return JsonConvert.DeserializeObject<R>(reader.ReadToEnd());
        }
    }

    /// <summary>
    /// The server's base address; relative paths are taken under it.
    /// </summary>
    public class BuilderUri
    {
        public BuilderUri(Uri uriBase)
        {
            string text = uriBase.ToString();
            UriBase = text.EndsWith("/") ? uriBase : new Uri(text + "/");
        }

        public Uri UriBase { get; private set; }
    }
}
