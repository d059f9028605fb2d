/*
 * An empty class with only a parameterless constructor.
 */
namespace Alnotor.Warehouse
{
    public class SessionId
    {
        public SessionId()
        {
        }
    }
}
