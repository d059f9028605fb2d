/*
 * Holds the registered connectors and plugins in a thread-safe collection and looks them up by Id;
 * inserts go through an Id check that throws on a duplicate.
 */
namespace Alnotor.Connectivity
{
    using System;

    using Alnotor.Collections;

    /// <summary>
    /// A thread safe collection class for internal purposes.
    /// </summary>
    public class ConnectorCollection : ThreadSafeCollection<IConnectivityBase>
    {
        /// <summary>
        /// OnInsert object method that checks for uniquenuss of an Id value.
        /// </summary>
        /// <param name="index">"Column/index" number in the collection</param>
        /// <param name="obj">Connector instance</param>
        protected override void OnInsert(int index, IConnectivityBase obj)
        {
            base.OnInsert(index, obj);

            // Once the base insert handling has run, an element already found under obj.Id makes
            // the insert throw ArgumentException.
            if (this.FindById(obj.Id) != null)
            {
                throw new ArgumentException(
                    "ConnectorCollection already contains element with Id = " + obj.Id.ToString() + ".");
            }
        }

        /// <summary>
        /// Finds a connector instance with the specified Id
        /// </summary>
        /// <param name="id">Connect Id</param>
        /// <returns><see cref="IConnectivityBase"/></returns>
        public IConnectivityBase FindById(string id)
        {
            if (this.Count == 0)
            {
                return null;
            }

            // A linear scan with ordinal, case-sensitive string equality, in which the first
            // element with a matching Id wins and a null id matches only elements whose Id is
            // null.
            foreach (IConnectivityBase current in this)
            {
                if (current.Id == id)
                {
                    return current;
                }
            }

            return null;
        }
    }
}
