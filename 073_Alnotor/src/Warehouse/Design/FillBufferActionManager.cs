/*
 * Designer manager for fill-buffer actions. It hides the quantity-related error directions when
 * the action does not check quantity.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design {
    class FillBufferActionManager : ActionManager {

        public FillBufferActionManager(FillBufferAction action, DocumentTypesHost host) : base(action, host) {
        }
        public FillBufferAction AcceptAction {
            get { return this.Object as FillBufferAction; }
        }

        public override List<ActionDirection> GetDirections() {
            List<ActionDirection> actions = base.GetDirections();
            // Without a quantity check, the no-product and quantity error branches are not
            // offered. Only the first direction found for each property is removed.
            if (!this.AcceptAction.CheckQuantity) {
                ActionDirection act = actions.Find(a => a.Property != null && a.Property.Name == "NoProductErrorDirection");
                if (act != null) {
                    actions.Remove(act);
                }

                act = actions.Find(a => a.Property != null && a.Property.Name == "QuantityErrorDirection");
                if (act != null) {
                    actions.Remove(act);
                }
            }
            return actions;
        }
    }
}
