/*
 * ServerEventException subtype with matching constructors; a catch for ServerEventException still
 * catches it, but it can be caught separately.
 */
namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ServerEventOperationException : ServerEventException
    {
        public ServerEventOperationException(string error, string opName) : base(error, opName) { }
        public ServerEventOperationException(string error) : this(error, "") { }
    }
}
