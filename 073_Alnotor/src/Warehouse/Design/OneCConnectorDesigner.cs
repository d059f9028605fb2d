/*
 * Filters the design-time properties shown for the 1C connector. The designer wraps a
 * OneC_8_Connector. On each FilterProperties pass it applies the base filtering first, then hides
 * properties that do not apply to the connector's current OneCTypeName. Web connections drop the
 * database, path, console credentials, pool and async settings, while application connections drop
 * only the pool settings. The two small classes tie NeedExchangeForDocumentType to an enum editor
 * and a string enum converter.
 */
using System.Collections.Generic;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;

using System.Windows.Forms;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using System;

namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OneC_8_ConnectorDesigner : ConnectorTypicalDesigner
    {
        /// <summary>
        /// Set only by the two-argument constructor, and FilterProperties dereferences it, so a
        /// designer made with the parameterless constructor must not be filtered.
        /// </summary>
        private OneC_8_Connector oneC_8_Connector;

        /// <summary>
        /// Each comma-separated list is split once when the type loads; names are trimmed again at
        /// lookup, so spaces around commas would do no harm.
        /// </summary>
        private static string[] removedPropWebConnection = "Database,Path,ConsoleUser,ConsolePassword,ComConnectorPoolTimeout,PermanentConnectionCount,ReservConnectionCount,AutoCloseHungSession,OneCVer,InvokeAsync,DataProcessorPath".Split(',');
        private static string[] removedPropApplication = "ComConnectorPoolTimeout,PermanentConnectionCount,ReservConnectionCount".Split(',');

        public OneC_8_ConnectorDesigner()
        {
        }

        public OneC_8_ConnectorDesigner(Alnotor.Connectivity.OneC.OneC_8_Connector oneC_8_Connector, EnvironmentHost host)
            :base(oneC_8_Connector,host)
        {
            this.oneC_8_Connector = oneC_8_Connector;

            
        }

        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            base.FilterProperties(properties);
            
            PropertyDescriptor oneCTypeProperty = properties["OneCTypeName"];

            if (oneCTypeProperty != null)
            {
                // The flag exists only on EnvPropertyDescriptor, so other descriptor types are
                // left as they are; it is set because which properties stay visible depends on
                // this property's value.
                if ((oneCTypeProperty) as EnvPropertyDescriptor != null)
                    (oneCTypeProperty as EnvPropertyDescriptor).NeedUpdateSelectionAfterChange = true;
            }


            // Stays null for any other connector type, which leaves the base-filtered set
            // unchanged.
            string[] removedProp = null;
            if (oneC_8_Connector.OneCTypeName == OneC_8_Connector.ConnectorTypeName.WebConnector)
            {
                removedProp = removedPropWebConnection;
            }
            else if (oneC_8_Connector.OneCTypeName == OneC_8_Connector.ConnectorTypeName.Application)
            {
                removedProp = removedPropApplication;
            }

            //Hide unavailable property
            if (removedProp != null)
            {
                foreach (string name  in removedProp)
                {
                    // Names absent from the collection are skipped rather than treated as errors.
                    PropertyDescriptor removedProperty = properties.Find(name.Trim(),true);
                    if (removedProperty!=null)
                        properties.Remove(removedProperty);
                }
            }

        }

    }

    internal class NeedExchangeForDocumentTypeEditor : EnumTypeEditor
    {
        public NeedExchangeForDocumentTypeEditor()
            : base(typeof(NeedExchangeForDocumentType))
        {
        }
    }

    class NeedExchangeForDocumentTypeConverter : StringEnumConverter
    {
        public NeedExchangeForDocumentTypeConverter()
            : base(typeof(NeedExchangeForDocumentType))
        {
        }
    }


}
