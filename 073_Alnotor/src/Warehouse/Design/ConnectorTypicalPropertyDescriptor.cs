/*
 * Wraps a connector's client-event property so that a new handler id is written to the component
 * and then, for events flagged LinkWithCommonEvent, also pushed into the shared ServerEvents
 * registry under the connector's id. Designers create it with the ServerEvents instance and the
 * connector as property owner.
 */
using System;
using System.Linq;
using Alnotor.Connectivity;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Свойство-обёртка для любого свойства клиентских событий в коннекторе, отслеживающая смену ид обработчика в компоненте.
    /// </summary>
    class ConnectorTypicalPropertyDescriptor : EnvPropertyDescriptor
    {
        ServerEvents _serverEvents;

        /// <summary>
        /// The base gets a null host; the ServerEvents reference kept here is the only route for
        /// the registry update.
        /// </summary>
        public ConnectorTypicalPropertyDescriptor(ServerEvents serverEvents, object propertyOwner, string name, string displayName, Attribute[] attributes)
            : base(null, propertyOwner, name, displayName, attributes)
        {
            this._serverEvents = serverEvents;
        }

        public override void SetValue(object component, object value)
        {
            // The value is written to the component before the registry update, so the component
            // holds the new handler even when the owner is not a connector and the method returns
            // early.
            base.SetValue(component, value);

            var connector = this.PropertyOwner as IConnectivityBase;

            if (connector == null)
            {
                return;
            }

            string handler = value as string;

            // Only the first EventHandlerPropertyAttribute is read. A value that is not a string
            // reaches UpdateCommonServerEventHandler as a null handler.
            EventHandlerPropertyAttribute[] arr = this.Attributes.OfType<EventHandlerPropertyAttribute>().ToArray();
            if (arr.Length != 0 && arr[0].LinkWithCommonEvent)
            {
                String handlerName = value as String;
                _serverEvents.UpdateCommonServerEventHandler(arr[0].EventType, connector.Id, handler);
            }
        }

        public override object GetValue(object component)
        {
            return base.GetValue(component);
        }

    }
}
