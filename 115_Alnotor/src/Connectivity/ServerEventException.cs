/*
 * Exception for server event failures that also carries the name of the failing operation, which
 * is empty when the one-argument constructor is used.
 */
namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ServerEventException : KnownException
    {
        public ServerEventException(string error, string opName)
            : base(error)
        {
            this.OperationName = opName;
        }

        public ServerEventException(string error)
            : this(error, "")
        {
        }

        public string OperationName { get; }
    }

}
