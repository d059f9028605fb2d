/*
 * Filters the property list of a server connector. Id becomes read-only; event-handler properties
 * get a server-operation reference editor unless their event type is one of five excluded types,
 * and those five are dropped; other properties pass through unchanged. The rebuilt list then goes
 * to the base designer.
 */
using System;
using System.Collections.Generic;
using Alnotor.Connectivity;
using Special.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using PropertyDescriptor = Special.Design.PropertyDescriptor;

namespace Alnotor.Warehouse.Design
{
    class ServerConnectorDesigner : ConnectorTypicalDesigner
    {
        public ServerConnectorDesigner()
            : base()
        { }

        public ServerConnectorDesigner(ConnectorTypical connector, EnvironmentHost host)
            : base(connector, host)
        {
        }

        /// <summary>
        /// Adds one attribute slot for an EditorAttribute that shows ServerOperationReferenceEditor
        /// as the UITypeEditor for the handler value.
        /// </summary>
        private void AddEventHandlerProperty(PropertyDescriptor prop, List<PropertyDescriptor> filterd1)
        {
            Attribute[] attributes = new Attribute[prop.Attributes.Count + 1];
            prop.Attributes.CopyTo(attributes, 0);
            attributes[prop.Attributes.Count] = new EditorAttribute(
                typeof(ServerOperationReferenceEditor), typeof(UITypeEditor));

            ConnectorTypicalPropertyDescriptor eventPropDescriptor =
            new ConnectorTypicalPropertyDescriptor(
            _host.ServerEvents,
            this.Component,
            prop.Name,
            prop.DisplayName,
            attributes);

            // The original property's converter is carried over to the replacement descriptor.
            eventPropDescriptor.SetConverter(prop.Converter);
            filterd1.Add(eventPropDescriptor);
        }

        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            List<PropertyDescriptor> filterd1 = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in properties)
            {
                // The Id check comes first, so Id is always made read-only and never goes through
                // the event-handler branch.
                if (prop.Name == "Id")
                {
                    Attribute[] attributes = new Attribute[prop.Attributes.Count + 1];
                    prop.Attributes.CopyTo(attributes, 0);
                    attributes[prop.Attributes.Count] = new ReadOnlyAttribute(true);

                    ConnectorTypicalPropertyDescriptor idPropDescriptor =
                        new ConnectorTypicalPropertyDescriptor(
                        _host.ServerEvents,
                        this.Component,
                        prop.Name,
                        prop.DisplayName,
                        attributes);

                    filterd1.Add(idPropDescriptor);
                    continue;
                }
                EventHandlerPropertyAttribute attribute = prop.Attributes[typeof(EventHandlerPropertyAttribute)] as EventHandlerPropertyAttribute;
                if (attribute != null)
                {
                    // An event property whose type is SearchDocuments, GetProduct,
                    // GetProductsList, SearchProducts or FillByBarcode is never added to filterd1,
                    // so it disappears from the grid.
                    if (attribute.EventType != EventType.SearchDocuments
                        && attribute.EventType != EventType.GetProduct
                        && attribute.EventType != EventType.GetProductsList
                        && attribute.EventType != EventType.SearchProducts
                        && attribute.EventType != EventType.FillByBarcode)
                    {
                        AddEventHandlerProperty(prop, filterd1);
                    }
                }
                else
                {
                    filterd1.Add(prop);
                }
            }

            // Clearing and refilling keeps the surviving properties in their original order.
            properties.Clear();
            foreach (PropertyDescriptor descriptor in filterd1)
            {
                properties.Add(descriptor);
            }


            // The base wraps each remaining event-handler property once more in a
            // ConnectorTypicalPropertyDescriptor, copying the attributes added here.
            base.FilterProperties(properties);
        }
    }
}
