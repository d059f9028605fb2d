/*
 * Contract for server events: connectors and handlers are registered and cleared, and RunEvent
 * takes an event type with its parameters and returns an object result.
 */
namespace Alnotor.Connectivity
{
    public interface IServerEventsStrategy
    {
        void AddConnector(IConnectivityBase connector);
        void ClearConnections();
        void AddHandler(ServerEventInvokeInfo invokeInfo);
        void ClearHandlers();
        object RunEvent(EventType eventType, ServerEventParams prms);
        bool EventExists(EventType eventType);
    }
}
