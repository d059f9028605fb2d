/*
 * Describes an entry type, which always carries a primary-key uid column and an index column
 * besides its own properties. Rows read from the database are keyed by the entry's uid together
 * with the uid of the entity named by ReferencedPropertyName. The key also compares equal to a
 * bare Guid with the same uid, so entries can be matched by uid alone.
 */
using System;
using System.Data.Common;
using Alnotor.Collections;

namespace Alnotor.Eaf.Model
{
    public class EntryTypeInfo : DomainTypeInfo
    {
        public EntryTypeInfo()
            : base()
        {
            // Every entry gets a Guid primary key stored in the uid column.
            DomainPropertyInfo uidProp = new DomainPropertyInfo();

            uidProp.ColumnDbType = "UniqueIdentifier NOT NULL";
            uidProp.ColumnName = "uid";
            uidProp.IsPrimaryKey = true;
            uidProp.PropertyName = "Uid";
            uidProp.PropertyType = typeof(System.Guid);

            Properties.Add(uidProp);


            // Index holds the entry's position in its list and is not part of the key.
            DomainPropertyInfo indexProp = new DomainPropertyInfo();

            indexProp.ColumnDbType = "Int NOT NULL";
            indexProp.ColumnName = "index";
            indexProp.IsPrimaryKey = false;
            indexProp.PropertyName = "Index";
            indexProp.PropertyType = typeof(System.Int32);

            Properties.Add(indexProp);

        }

        /// <summary>
        /// Both columns must hold Guid values; the second is the column named by
        /// ReferencedPropertyName.
        /// </summary>
        internal override object GenerateKey(DbDataReader reader)
        {
            return new Key()
            {
                uid = reader.GetGuid(reader.GetOrdinal("uid")),
                entityUid = reader.GetGuid(reader.GetOrdinal(this.ReferencedPropertyName))
            };
        }

        internal struct Key
        {
            public Guid uid;
            public Guid entityUid;

            /// <summary>
            /// A Key equals another Key when both uids match, and equals a Guid when that Guid is
            /// its uid.
            /// </summary>
            public override bool Equals(object obj)
            {
                var key = obj as Key?;

                if (key != null)
                    return this.uid == key.Value.uid && this.entityUid == key.Value.entityUid;
                else if (obj is Guid)
                    return this.uid == (Guid)obj;

                 return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                // Hashing only uid keeps the hash equal to the Guid's hash, which the Guid
                // comparison in Equals needs.
                return uid.GetHashCode();
            }
        }

        private string referencedPropertyName;

        public string ReferencedPropertyName
        {
            get { return referencedPropertyName; }
            set { referencedPropertyName = value; }
        }
    }
}
