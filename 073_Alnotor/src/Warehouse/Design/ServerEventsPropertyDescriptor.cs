/*
 * Wraps a server-event property so that setting a handler id writes it to the component and
 * subscribes that handler in ServerEvents for the event type given by the property's
 * EventHandlerPropertyAttribute.
 */
using System;
using System.Linq;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Свойство-обёртка для всех свойств серверных событий, отслеживающая смену ИД обработчика.
    /// </summary>
    class ServerEventsPropertyDescriptor : EnvPropertyDescriptor
    {
        ServerEvents _serverEvents;

        public ServerEventsPropertyDescriptor(ServerEvents serverEvents, object propertyOwner, string name, string displayName, Attribute[] attributes)
            : base(null, propertyOwner, name, displayName, attributes)
        {
            this._serverEvents = serverEvents;
        }

        /// <summary>
        /// A value that is not a string becomes a null handler, and that null is passed to
        /// SubscribeConnectorServerEventHandler.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            string newHandler = value as string;
            string oldHandler = this.GetValue(this._serverEvents) as string;

            EventHandlerPropertyAttribute[] arr = this.Attributes.OfType<EventHandlerPropertyAttribute>().ToArray();

            base.SetValue(component, value);
            // Only the first EventHandlerPropertyAttribute is used; without one, the value is
            // still written but nothing is subscribed.
            if (arr.Length != 0)
            {
                var attr = arr[0];
                _serverEvents.SubscribeConnectorServerEventHandler(attr.EventType, newHandler);
            }
        }
    }
}
