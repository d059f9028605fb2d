/*
 * Supplies a design-time list editor that offers the warehouses linked to the edited environment
 * and stores the chosen warehouse's Id as the property value. GetListValues wraps each linked
 * warehouse in an entry that displays its Name, and EditValue turns the picked entry back into
 * that warehouse's Id.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    class WarehouseSelector : UIListEditor
    {
        public WarehouseSelector() { }

        protected override System.Collections.ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            WarehouseCollection whsc = null;
            if (context.Instance is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper wrap = context.Instance as EnvPropertiesWrapper;
                whsc = wrap.EnvHost.LinkWarehouses();
            }
            // Any instance other than an EnvPropertiesWrapper, or a null linked collection, yields
            // null instead of a list.
            if (whsc == null) return null;

            WarehouseEntry[] res = new WarehouseEntry[whsc.Count];
            for (int i = 0; i < whsc.Count; i++)
                res[i] = new WarehouseEntry(whsc[i]);

            return res;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object res = base.EditValue(context, provider, value);
            // Results that are not entries are returned unchanged.
            if (res is WarehouseEntry)
                return (res as WarehouseEntry).whs.Id;

            return res;
        }

        internal class WarehouseEntry
        {
            public Alnotor.Warehouse.Warehouse whs;
            public WarehouseEntry(Alnotor.Warehouse.Warehouse whs)
            {
                this.whs = whs;
            }
            public override string ToString() { return whs.Name; }
        }
    }
}
