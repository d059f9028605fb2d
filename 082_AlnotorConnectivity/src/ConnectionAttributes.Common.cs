using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Define, that connection-class is abstract
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    [ComVisible(false)]
    public class AbstractConnectorAttribute : Attribute
    {
        
    }

    /// <summary>
    /// To specify the module (connector) run order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    [ComVisible(false)]
    public class ConnectionExecutionOrderAttribute : Attribute
    {
        /// <summary>
        /// Sets the run order of connectors; OrderedConnector declares -1.
        /// </summary>
        public ConnectionExecutionOrderAttribute(int order)
        {
            ExecutionOrder = order;
        }

        public int ExecutionOrder { set; get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    [ComVisible(false)]
    public class EventProcessorAttribute : Attribute
    {
        /// <summary>
        /// Type of operation - see EventType and explanation to it
        /// </summary>
        public EventType EventType { set; get; }

        /// <summary>
        /// Application-ID - optional. Source of event
        /// </summary>
        public string Application { set; get; }

        /// <summary>
        /// How to compare the application name - with Application-ID, or with Application-AppName(FriendlyName) - compare to the combo of name, version, environment and user-namespace
        /// </summary>
        public AppNameMatchingType NameMatching { get; set; }
    }
    
    /// <summary>
    /// Marks a string property that holds the name of the handler method for EventType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [ComVisible(false)]
    public class EventHandlerPropertyAttribute : Attribute
    {
        public EventHandlerPropertyAttribute() { }
        
        /// <summary>
        /// linkWithCommonEvent defaults to true. ConnectorTypical passes false only for the
        /// ProductNotFound properties, which share one event.
        /// </summary>
        public EventHandlerPropertyAttribute(EventType eventType, bool linkWithCommonEvent = true)
        {
            EventType = eventType;
            LinkWithCommonEvent = linkWithCommonEvent;
        }

        public EventType EventType { set; get; }

        public bool LinkWithCommonEvent { set; get; }
    }

    /// <summary>
    /// DocumentType limits a processor to one document template; ConnectorTypical uses "*" to match
    /// every type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [ComVisible(false)]
    public class DocumentEventProcessorAttribute : EventProcessorAttribute
    {
        public string DocumentType { set; get; }
    }
}
