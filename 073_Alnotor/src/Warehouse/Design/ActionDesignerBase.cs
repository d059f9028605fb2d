/*
 * Base designer for an action: it requires a non-null action and host, exposes the action as
 * Component and the host to subclasses, and offers FilterProperties as an empty virtual hook.
 */
using System;

namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ActionDesignerBase : IDesigner
    {
        private Action action;
        private EnvironmentHost host;

        public ActionDesignerBase(Action action, EnvironmentHost host)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (host == null)
                throw new ArgumentNullException("host");

            this.action = action;
            this.host = host;
        }

        public object Component
        {
            get { return this.action; }
        }

        protected EnvironmentHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Leaves the grid unchanged; derived designers override this and call the base first.
        /// </summary>
        public virtual void FilterProperties(PropertyDescriptorCollectionEx properties) { }
    }
}
