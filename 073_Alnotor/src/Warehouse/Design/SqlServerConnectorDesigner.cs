/*
 * Filters the property list of an SQL Server connector. Of the event-handler properties, only
 * GetDocumentsList, GetDocument, GetProduct and SaveDocument are kept, each with a description of
 * the stored procedure it expects; non-event properties pass through, and the base designer then
 * wraps the kept event properties.
 */
using System;
using System.Collections.Generic;
using Alnotor.Connectivity;
using Special.Design;

namespace Alnotor.Warehouse.Design
{
    class SqlServerConnectorDesigner : ConnectorTypicalDesigner
    {
        public SqlServerConnectorDesigner()
            : base()
        { }

        public SqlServerConnectorDesigner(ConnectorTypical connector, EnvironmentHost host)
            : base(connector, host)
        {
        }
        /// <summary>
        /// Unlike ServerConnectorDesigner, this filter leaves the Id property editable.
        /// </summary>
        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            List<PropertyDescriptor> filterd1 = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in properties)
            {
                EventHandlerPropertyAttribute attribute = prop.Attributes[typeof(EventHandlerPropertyAttribute)] as EventHandlerPropertyAttribute;

                if (attribute != null)
                {
                    // Any event property whose type is not one of these four is left out of
                    // filterd1 and vanishes from the grid.
                    if (attribute.EventType == EventType.GetDocumentsList
                        || attribute.EventType == EventType.GetDocument
                        || attribute.EventType == EventType.GetProduct
                        || attribute.EventType == EventType.SaveDocument)
                    {
                        Attribute[] attributes = new Attribute[prop.Attributes.Count + 1];
                        prop.Attributes.CopyTo(attributes, 0);

                        // The description is appended as the last attribute and shows the
                        // procedure signature text from GetDescription.
                        attributes[prop.Attributes.Count] = new System.ComponentModel.DescriptionAttribute(GetDescription(attribute.EventType));

                        ConnectorTypicalPropertyDescriptor eventPropDescriptor =
                        new ConnectorTypicalPropertyDescriptor(
                        _host.ServerEvents,
                        this.Component,
                        prop.Name,
                        prop.DisplayName,
                        attributes);

                        filterd1.Add(eventPropDescriptor);
                    }
                }
                else
                {
                    filterd1.Add(prop);
                }
            }

            // Refilling from filterd1 keeps the original order of the properties that remain.
            properties.Clear();
            foreach (PropertyDescriptor descriptor in filterd1)
            {
                properties.Add(descriptor);
            }


            // The base finds the EventHandlerPropertyAttribute still on each kept descriptor and
            // wraps it again, keeping the added DescriptionAttribute.
            base.FilterProperties(properties);
        }

        /// <summary>
        /// Gives an empty string for any event type outside the four handled cases, which
        /// FilterProperties never passes here. Each case passes a key and a default English text to
        /// MultiLang.TR.Translate.
        /// </summary>
        private string GetDescription(EventType eventType)
        {
            string result = "";
            switch (eventType)
            {
                case EventType.GetDocumentsList:
                    {
                        result = MultiLang.TR.Translate("BLIXlQ-1804",
                            "serverevent_GetDocumentsList procedure\r\n @userId nvarchar(50), \r\n @documentTypeName nvarchar(50),\r\n @sessionXml xml,\r\n @resultXml xml out");
                    } break;
                case EventType.GetDocument:
                    {
                        result = MultiLang.TR.Translate("BLIXlg-1805",
                            "serverevent_GetDocument procedure\r\n @userId nvarchar(50), \r\n @documentId nvarchar(50), \r\n @documentTypeName nvarchar(50),\r\n @mode int,\r\n @sessionXml xml,\r\n @resultXml xml out");
                    } break;
                case EventType.GetProduct:
                    {
                        result = MultiLang.TR.Translate("BLIXlw-1806",
                            "serverevent_GetProduct procedure\r\n @productId nvarchar(50), \r\n @packingId nvarchar(50), \r\n @userId nvarchar(50),\r\n @mode int,\r\n @sessionXml xml,\r\n @resultXml xml out");
                    } break;
                case EventType.SaveDocument:
                    {
                        // This text lists two alternative procedures for a completed document, one
                        // taking a document id and one taking the document XML.
                        result = MultiLang.TR.Translate("BLIXlw-1807",
                            "serverevent_DocumentCompleted procedure\r\n @documentId nvarchar(50), \r\n @sessionXml xml,\r\n @resultXml xml out\r\nOr\r\n\r\nserverevent_DocumentCompletedXml procedure\r\n @documentXml xml, \r\n @sessionXml xml,\r\n @result int out");
                    } break;
            }

            return result;
        }
    }
}
