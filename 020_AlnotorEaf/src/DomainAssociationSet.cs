using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Linq2Db;

namespace Alnotor.Eaf
{
    /// <summary>
    /// Represent set of associations from the domain object of specified type.
    /// </summary>
    public class DomainAssociationSet<TAnchor, TAssociation> : IEnumerable<TAssociation>
        where TAnchor : DomainObjectWithUid
		where TAssociation : DomainObject
    {
        private TAnchor anchor;
        private string referencingMember;

        internal DomainAssociationSet(TAnchor anchor, string referencingMember)
        {
            this.anchor = anchor;
            this.referencingMember = referencingMember;
        }

        /// <summary>
        /// Anchor object, instance of AnchorType
        /// </summary>
        public TAnchor Anchor { get { return this.anchor; } }

        /// <summary>
        /// Creates an association through its constructor that takes the anchor's Uid; the new
        /// object is returned as is and the set does not keep it.
        /// </summary>
        public TAssociation Add()
        {
            object instance = Activator.CreateInstance(typeof(TAssociation), new object[] { this.anchor.Uid });

            return instance as TAssociation;
        }

        /// <summary>
        /// Invoke Select() of the database engine to retieve objects of AnchorType from database server
        /// that related to a composed key of this object
        /// </summary>
        /// <returns>Queryable serving objects from the database</returns>
        public IQueryable<TAssociation> Select()
        {
			return DomainAssociationSet.Select<TAssociation>(this.anchor, this.referencingMember);
        }

        /// <summary>
        /// Each read runs a fresh count query against the database, so the value can differ between
        /// calls.
        /// </summary>
        public int Count { get { return this.Select().Count(); } }

        /// <summary>
        /// Every enumeration issues a new query; nothing is cached in this set.
        /// </summary>
        public IEnumerator<TAssociation> GetEnumerator()
        {
            return Select().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Select().GetEnumerator();
        }
    }
}
