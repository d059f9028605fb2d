namespace Alnotor.ExtensionServiceClient
{
    /// <summary>
    /// The extension server's answer to a request: the object read from its JSON (written from 078's
    /// ISMPCryptoAPISecurityRestClient).
    /// </summary>
    public class ClientResult<T>
    {
        public T ObjectResult { get; set; }
    }

    /// <summary>
    /// The answer to a posted task: Posted is false when the server refused it.
    /// </summary>
    public class PostClientResult<T> : ClientResult<T>
    {
        public bool Posted { get; set; }
    }
}
