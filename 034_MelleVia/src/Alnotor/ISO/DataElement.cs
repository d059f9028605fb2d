using System;
using System.Collections.ObjectModel;
using System.Text;

namespace MelleVia.ISO
{
    /// <summary>
    /// Object for composite identification schemes, for example EPC.
    /// </summary>
    public class DataElement
    {
        /// <summary>
        /// Constructs a new data element.
        /// </summary>
        /// <param name="relativeOid">The relative OID number of element.</param>
        /// <param name="value">The value of the element.</param>
        public DataElement(RelativeOid relativeOid, string value)
        {
            this.RelativeOid = relativeOid;
            Value = value;
        }

        /// <summary>
        /// The relative OID object that represents the element's OID number.
        /// </summary>
        public RelativeOid RelativeOid { get; private set; }
        /// <summary>
        /// Lock is the OR of this flag and the OID's own lock. Clearing this flag cannot unlock an
        /// element whose RelativeOid is locked.
        /// </summary>
        bool shouldBeLocked;

        /// <summary>
        /// Error string of this element. Only valid if IsValid is false.
        /// </summary>
        public string ErrorString { get; set; }

        /// <summary>
        /// Determines if this element is valid.
        /// </summary>
        public bool IsValid
        {
            // Validity depends only on ErrorString. Any non-empty text marks the element invalid,
            // and setting it back to null or empty makes it valid again.
            get { return String.IsNullOrEmpty(ErrorString); }
        }

        /// <summary>
        /// Value of this element.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Determines if this value should be or is locked for writing.
        /// </summary>
        public bool Lock
        {
            // This getter can still return true right after the setter was given false, because
            // the OID's lock is also consulted.
            get { return shouldBeLocked || RelativeOid.Lock; }
            set { shouldBeLocked = value; }
        }

        internal byte[] NativeBytes { get; set; }

        internal string NativeHex
        {
            get
            {
                // NativeHex stays null until NativeBytes has been assigned.
                if (NativeBytes == null)
                    return null;
                return HexString.GetString(NativeBytes);
            }
        }

        /// <summary>
        /// Provides debugging string representation of this element.
        /// </summary>
        /// <returns>Debugging message.</returns>
        public override string ToString()
        {
            return RelativeOid + " = " + (Value == null ? "(null)" : Value);
        }
    }

    /// <summary>
    /// Collection of data elements indexed by number of an object identifier.
    /// </summary>
    public class DataElementCollection : KeyedCollection<int, DataElement>
    {
        /// <summary>
        /// Constructs a new data element collection.
        /// </summary>
        public DataElementCollection()
        {
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="item">DataElement object.</param>
        /// <returns>Key.</returns>
        protected override int GetKeyForItem(DataElement item)
        {
            // The key is the OID number, so two elements with the same Oid cannot coexist. Adding
            // a duplicate throws ArgumentException.
            return item.RelativeOid.Oid;
        }

        /// <summary>
        /// Method GetElement returns data element by its OID.
        /// </summary>
        /// <param name="oid">Relative OID number.</param>
        /// <returns>Returns data element from the collection.</returns>
        public DataElement GetElement(RelativeOid oid)
        {
            // This throws KeyNotFoundException when the OID is absent, unlike the string indexers,
            // which return null.
            return base[oid.Oid];
        }

        /// <summary>
        /// Indexes the collection by number of an object identifier.
        /// </summary>
        /// <param name="oid">Number of an object identifier.</param>
        /// <returns>A value of the objet that corresponds to the oid parameter.</returns>
        public new string this[int oid]
        {
            get
            {
                // A missing OID yields null, the same result as an element whose Value is null.
                if (!Contains(oid))
                    return null;
                return base[oid].Value;
            }
        }

        /// <summary>
        /// Indexes the collection by number of an object identifier.
        /// </summary>
        /// <param name="oid">Number of an object identifier.</param>
        /// <returns>A value of the objet that corresponds to the oid parameter.</returns>
        public string this[RelativeOid oid]
        {
            get { return this[oid.Oid]; }
            set
            {
                if (!Contains(oid.Oid))
                    Add(new DataElement(oid, value));
                else
                {
                    DataElement element = GetElement(oid);
                    // The element is reused only when it holds this exact RelativeOid instance.
                    // Otherwise it is replaced, so it carries the new RelativeOid and its lock.
                    // Replacement drops the old Lock flag, ErrorString and NativeBytes.
                    if (ReferenceEquals(element.RelativeOid, oid))
                        element.Value = value;
                    else
                    {
                        // Remove followed by Add moves the replaced element to the end of the
                        // collection order.
                        Remove(element);
                        Add(new DataElement(oid, value));
                    }
                }
            }
        }
    }
}
