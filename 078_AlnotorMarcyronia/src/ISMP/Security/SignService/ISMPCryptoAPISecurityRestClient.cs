/*
 * Signs data by sending it to a remote signing service as a task and waiting for the result. Each
 * public method turns its input into a string and chooses attached signing for auth data or
 * detached signing for documents. PostSignTaskAndGetResult then posts the task and either returns
 * an immediate result or polls the task through WaitingPoll with a 250 ms period and a 60 second
 * limit. A failed post, a task error and a timeout each surface as an exception whose message
 * holds the serialized response.
 */
namespace Alnotor.Marcyronia.ISMP.Security.SignService
{
    using Alnotor.Common;
    using Alnotor.ExtensionServer.v1;
    using Alnotor.ExtensionServiceClient;
    using System;
    using System.Text;
    using System.Threading.Tasks;

    public class ISMPCryptoAPISecurityRestClient : IISMPSecurity
    {
        private SignClient _signClient;
        /// <summary>
        /// Set once from Init's result; while it is false, each of the four signing methods throws
        /// before contacting the service.
        /// </summary>
        private bool _initialized;
        private ConverterData _converter;
        private TimeSpan _maxTimeoutResponse;
        private TimeSpan _repeatePeriod;

        public ISMPCryptoAPISecurityRestClient(string uri)
        {
            _signClient = new SignClient();
            _converter = new ConverterData();
            // new Uri throws on a null or malformed string before Init runs; after that, Init's
            // return value alone decides _initialized.
            _initialized = _signClient.Init(new Uri(uri), string.Empty, string.Empty);
            // A 250 ms poll period against a 60 s ceiling allows roughly 240 status requests per
            // task.
            _repeatePeriod = new TimeSpan(0, 0, 0, 0, 250);
            _maxTimeoutResponse = new TimeSpan(0, 0, 60);
        }

        public string SignAuthData(string data, string certificateThumb)
        {
            return PostSignTaskAndGetResult<string>(data, certificateThumb, _signClient.PostSignAttached<string>);
        }

        public byte[] SignAuthData(byte[] data, string certificateThumb)
        {
            // The bytes are decoded as UTF-8 before posting, and the returned string is re-encoded
            // as UTF-8 bytes rather than decoded from Base64.
            string result = PostSignTaskAndGetResult<string>(Encoding.UTF8.GetString(data), certificateThumb, _signClient.PostSignAttached<string>);
            return Encoding.UTF8.GetBytes(result);
        }

        public string SignDocument(string document, string certificateThumb)
        {
            return PostSignTaskAndGetResult<string>(document, certificateThumb, _signClient.PostSignDetached<string>);
        }

        public string SignDocument(byte[] document, string certificateThumb)
        {
            return PostSignTaskAndGetResult<string>(Encoding.UTF8.GetString(document), certificateThumb, _signClient.PostSignDetached<string>);
        }

        private T PostSignTaskAndGetResult<T>(string data, string certificateThumb, Func<SignedEntity, PostClientResult<TaskExtSer<T>>> post)
        {
            if (_initialized)
            {
                SignedEntity ent = new SignedEntity { CertificateThumb = certificateThumb };
                ent.SetDataBase64FromString(data);
                PostClientResult<TaskExtSer<T>> postedTask = post(ent);
                if (postedTask.Posted == false)
                    throw new Exception(CreateExceptionMessageWrongResponse("The signature task was not posted.", postedTask));
                Log.Write(CreateExceptionMessageWrongResponse("Task posted.", postedTask), Log.LogType.Debug);

                // A task that is already complete when posted is returned without polling; one
                // already in the Exception state throws from inside CheckCompleteResult.
                if (CheckCompleteResult(postedTask))
                {
                    Log.Write(CreateExceptionMessageWrongResponse("Immediately result.", postedTask), Log.LogType.Debug);
                    return postedTask.ObjectResult.Response;
                }
                else
                {
                    // The lambda reuses the id assigned at post time, so every poll asks about the
                    // same task.
                    Func<ClientResult<TaskExtSer<T>>> request = new Func<ClientResult<TaskExtSer<T>>>(() => _signClient.GetTaskResult<T>(postedTask.ObjectResult.Id));
                    return Periodic<T>(request);
                }
            }
            else
                throw new Exception("SecurityRestClient>>> Not initialized. " +
                    $"Uri: '{_signClient.BuilderUri?.UriBase?.ToString()}'.");
        }

        private T Periodic<T>(Func<ClientResult<TaskExtSer<T>>> request)
        {
            ClientResult<TaskExtSer<T>> response = null;
            WaitingPoll poll = new WaitingPoll(_repeatePeriod,
                new Func<bool>(() =>
                {
                    // Assigning the captured variable keeps the last fetched response visible
                    // after polling ends.
                    response = request();
                    if (response.ObjectResult.State == TaskState.Complete || response.ObjectResult.State == TaskState.Exception)
                        return true;
                    return false;
                }));

            // Only when IsTimeout returns false is the last response checked: Complete returns the
            // payload, Exception throws, and any other state falls through to the timeout
            // exception.
            if (poll.IsTimeout(_maxTimeoutResponse) == false)
            {
                if (CheckCompleteResult(response))
                {
                    Log.Write(CreateExceptionMessageWrongResponse("Task result.", response), Log.LogType.Debug);
                    return response.ObjectResult.Response;
                }
            }

            throw new TimeoutException("SecurityRestClient>>> Response " +
                $"'{response.ObjectResult.Id}' was not ready in {_maxTimeoutResponse.ToString()}");
        }

        /// <summary>
        /// Turns a task state into one of three outcomes: true for Complete, an exception for
        /// Exception, and false for any other state, which the callers treat as still pending.
        /// </summary>
        private bool CheckCompleteResult<T>(ClientResult<TaskExtSer<T>> response)
        {
            if (response.ObjectResult.State == TaskState.Complete)
            {
                return true;
            }
            else if (response.ObjectResult.State == TaskState.Exception)
            {
                throw new Exception(CreateExceptionMessageWrongResponse("Error.", response));
            }
            return false;
        }

        /// <summary>
        /// Builds the text used both for debug log entries and for exception messages, appending
        /// the response object serialized to JSON.
        /// </summary>
        private string CreateExceptionMessageWrongResponse<T>(string prefix, T obj)
        {
            return "SecurityRestClient>>> " + prefix + " Response: " + _converter.GetJson<T>(obj);
        }
    }
}
