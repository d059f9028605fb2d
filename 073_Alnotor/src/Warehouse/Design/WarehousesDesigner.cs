/*
 * Narrows a warehouse collection's property grid to at most one entry. All descriptors are cleared
 * first. A descriptor is then added when the host environment's runtime type has a public
 * CellSearchOrder property; it is built with the host and environment and carries that property's
 * attributes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
    class WarehousesDesigner : IDesigner
    {
        private WarehouseCollection _warehouses;
        private EnvironmentHost _host;

        public WarehousesDesigner(WarehouseCollection warehouses, EnvironmentHost host)
        {
            _warehouses = warehouses;
            _host = host;
        }

        public object Component
        {
            get
            {
                return _warehouses;
            }
        }


        public void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            properties.Clear();

            PropertyInfo cellSearchOrder = _host.Environment.GetType().GetProperty("CellSearchOrder");
            if (cellSearchOrder != null)
            {
                // Passing true includes inherited attributes; OfType keeps those that are
                // Attribute instances.
                var attribs = cellSearchOrder.GetCustomAttributes(true);
                var orders = new EnvPropertyDescriptor(_host, _host.Environment, "CellSearchOrder", "CellSearchOrder", 
                    attribs.OfType<Attribute>().ToArray());
                properties.Add(orders);
            }

        }
    }
}
