/*
 * An empty class with only a parameterless constructor and no state.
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
