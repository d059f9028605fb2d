/*
 * Keeps handlers for domain objects per exact type and calls those registered for an object's
 * runtime type. Subscribing adds to the chain for that type; invoking looks up only the object's
 * own type, not its base types.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Eaf
{
    internal class ServerData_DomainObjectEvent
    {
        private Dictionary<Type, Delegate> objectCreatedEventHandlers = new Dictionary<Type, Delegate>();

        public ServerData_DomainObjectEvent() { }

        public void Subscribe<TDomainObject>(Action<TDomainObject> handler)
            where TDomainObject : DomainObject
        {
            Delegate del;
            // The first subscription for a type seeds the chain with an empty handler, which the
            // new handler is then appended to.
            if (!objectCreatedEventHandlers.TryGetValue(typeof(TDomainObject), out del))
                del = new Action<TDomainObject>(Handler<TDomainObject>);

            // Handlers run in the order they were subscribed.
            objectCreatedEventHandlers[typeof(TDomainObject)] = Delegate.Combine(del, handler);
        }

        private void Handler<TDomainObject>(TDomainObject domainObj)
            where TDomainObject : DomainObject
        {
        }

        public void Invoke(DomainObject domainObj)
        {
            Delegate del;
            // DynamicInvoke calls the whole chain late-bound; no handlers for the type means
            // nothing runs.
            if (objectCreatedEventHandlers.TryGetValue(domainObj.GetType(), out del))
                del.DynamicInvoke(domainObj);
        }

    }
}
