namespace Alnotor.ExtensionServer.v1
{
    /// <summary>
    /// A task of the extension server (the signing service) as its JSON carries it: written from its one caller, 078's
    /// ISMPCryptoAPISecurityRestClient, which posts a task and reads its id, state and result.
    /// </summary>
    public class TaskExtSer<T>
    {
        public string Id { get; set; }
        public TaskState State { get; set; }
        public T Response { get; set; }
    }

    /// <summary>
    /// A task's state: Complete and Exception end it; while it is Running the caller polls again.
    /// </summary>
    public enum TaskState
    {
        Running,
        Complete,
        Exception
    }
}
