/*
 * Event arguments and delegates for domain object notifications: the base arguments carry the
 * affected object, and the changed variant adds the name of the property that changed, both set at
 * construction and exposed read-only.
 */
using System;

namespace Alnotor.Eaf {
    public delegate void DomainObjectChangedEventHandler(object sender, DomainObjectChangedEventArgs e);

    public delegate void DomainObjectEventHandler(object sender, DomainObjectEventArgs e);

    public class DomainObjectEventArgs : EventArgs {
        DomainObject domainObj;

        public DomainObjectEventArgs(DomainObject domainObj) {
            this.domainObj = domainObj;
        }

        public DomainObject DomainObj {
            get { return domainObj; }
        }
    }

    public class DomainObjectChangedEventArgs : DomainObjectEventArgs {
        string propertyName;
        public DomainObjectChangedEventArgs(DomainObject domainObj, string propertyName)
            : base(domainObj) {
            this.propertyName = propertyName;
        }

        public string PropertyName {
            get { return propertyName; }
        }
    }
}
