/*
 * Adapts a connector's property list for a property grid. Each property that carries an
 * EventHandlerPropertyAttribute is swapped for a ConnectorTypicalPropertyDescriptor bound to the
 * host's ServerEvents, so handler edits reach that registry; derived designers filter the list
 * first and then call this method.
 */
using System;
using System.Collections.Generic;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse.Design
{
    class ConnectorTypicalDesigner : IDesigner
    {
        /// <summary>
        /// Returned as the designed component and passed as the owner of each replacement
        /// descriptor; left null by the parameterless constructor.
        /// </summary>
        IConnectivityBase _connector;
        protected EnvironmentHost _host;

        public ConnectorTypicalDesigner()
        {
        }

        public ConnectorTypicalDesigner(IConnectivityBase connector, EnvironmentHost host)
        {
            _connector = connector;
            _host = host;
        }

        public object Component
        {
            get { return _connector; }
        }

        public virtual void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            // Matches are gathered first and replaced in a second loop, because removing from the
            // collection while enumerating it would break the enumeration.
            List<System.ComponentModel.PropertyDescriptor> descriptorsForReplace = new List<System.ComponentModel.PropertyDescriptor>();
            foreach (System.ComponentModel.PropertyDescriptor descr in properties)
            {
                if (descr.Attributes[typeof(EventHandlerPropertyAttribute)] != null)
                    descriptorsForReplace.Add(descr);
            }

            // Needs an instance built with a host: with the parameterless constructor _host is
            // null, and _host.ServerEvents throws as soon as one event property is found.
            foreach (System.ComponentModel.PropertyDescriptor descriptor in descriptorsForReplace)
            {
                properties.Remove(descriptor);
                // The copy keeps every original attribute, including
                // EventHandlerPropertyAttribute, which the replacement's SetValue reads to find
                // the event type.
                Attribute[] attributes = new Attribute[descriptor.Attributes.Count];
                descriptor.Attributes.CopyTo(attributes, 0);

                ConnectorTypicalPropertyDescriptor serverEventsPropDescriptor =
                    new ConnectorTypicalPropertyDescriptor(
                    _host.ServerEvents,
                    this.Component,
                    descriptor.Name,
                    descriptor.DisplayName,
                    attributes);

                properties.Add(serverEventsPropDescriptor);
            }
        }
    }
}
