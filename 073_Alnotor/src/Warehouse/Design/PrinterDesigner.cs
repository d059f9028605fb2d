/*
 * Adjusts a printer's property list for a property grid: the Id property is swapped for a
 * read-only copy bound to the host, and the DevModeData property is removed when the printer's
 * connection string equals the literal compared below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Special.Design;
using System.ComponentModel;

namespace Alnotor.Warehouse.Design
{
    class PrinterDesigner : IDesigner
    {
        Printer printer;

        protected EnvironmentHost _host;


        public PrinterDesigner()
        {
        }

        public PrinterDesigner(Printer printer, EnvironmentHost host)
        {
            this.printer = printer;
            _host = host;
        }

        public object Component
        {
            get { return printer; }
        }

        public virtual void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            // SingleOrDefault throws if more than one EnvPropertyDescriptor is named Id, and it
            // gives null when there is none, in which case this step is skipped.
            EnvPropertyDescriptor pdId = properties.OfType<EnvPropertyDescriptor>().Where(p => p.Name == "Id").SingleOrDefault();

            if (pdId != null)
            {
                // The array is one slot longer than the original attributes so that
                // ReadOnlyAttribute can go in the last slot.
                Attribute[] attributes = new Attribute[pdId.Attributes.Count + 1];
                pdId.Attributes.CopyTo(attributes, 0);
                attributes[pdId.Attributes.Count] = new ReadOnlyAttribute(true);
                EnvPropertyDescriptor idPropDescriptor = new EnvPropertyDescriptor(_host, printer, pdId.Name, pdId.DisplayName, attributes);

                properties.Remove(pdId);
                properties.Add(idPropDescriptor);
            }

            // Reads printer directly, so an instance built with the parameterless constructor,
            // where printer is null, throws here.
            if (printer.ConnectionString == "Печать в изображение")
            {
                var printerSendString = properties.OfType<EnvPropertyDescriptor>().Where(p => p.Name == "DevModeData").SingleOrDefault();

                if (printerSendString!= null)
                {
                    properties.Remove(printerSendString);
            }
        }
    }
}
}
