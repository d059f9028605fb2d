/*
 * Prepares the ServerEvents object for a property grid. Each event-handler property is swapped for
 * a ServerEventsPropertyDescriptor that shows a server-event handler editor, so edits in the grid
 * reach the ServerEvents registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse.Design
{
    class ServerEventsDesigner : IDesigner
    {
        ServerEvents _serverEvents;
        EnvironmentHost _host;

        public ServerEventsDesigner()
        {
        }

        public ServerEventsDesigner(ServerEvents serverEvents, EnvironmentHost host)
        {
            _serverEvents = serverEvents;
            _host = host;
        }

        public object Component
        {
            get { return _serverEvents; }
        }

        /// <summary>
        /// Not virtual, unlike ConnectorTypicalDesigner.FilterProperties. Replacements are
        /// collected first so the collection is not changed while it is enumerated.
        /// </summary>
        public void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            var descriptorsForReplace = new List<System.ComponentModel.PropertyDescriptor>();
            foreach (System.ComponentModel.PropertyDescriptor descr in properties)
            {
                if (descr.Attributes[typeof(EventHandlerPropertyAttribute)] != null)
                    descriptorsForReplace.Add(descr);
            }

            foreach (System.ComponentModel.PropertyDescriptor descriptor in descriptorsForReplace)
            {
                properties.Remove(descriptor);
                // One extra slot holds an EditorAttribute for ServerEventHandlerEditor; all
                // existing attributes, EventHandlerPropertyAttribute included, are kept.
                Attribute[] attributes = new Attribute[descriptor.Attributes.Count + 1];
                descriptor.Attributes.CopyTo(attributes, 0);
                attributes[descriptor.Attributes.Count] = new EditorAttribute(
                    typeof(ServerEventHandlerEditor), typeof(UITypeEditor));

                // Bound to the designer's own ServerEvents object rather than to the host, so the
                // host is not needed here.
                ServerEventsPropertyDescriptor serverEventsPropDescriptor =
                    new ServerEventsPropertyDescriptor(
                    _serverEvents,
                    this.Component,
                    descriptor.Name,
                    descriptor.DisplayName,
                    attributes);

                properties.Add(serverEventsPropDescriptor);
            }
        }
    }
}
