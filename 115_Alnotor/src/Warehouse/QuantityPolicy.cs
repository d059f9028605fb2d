/*
 * Describes a quantity policy: an Id marked Primary, a Multiline switch and a list of allowed
 * packing IDs. Multiline raises the virtual OnMultilineChanged hook only on a real change, while
 * Id has no hook. The private serialization constructor restores the fields directly, bypassing
 * the hook.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.Attributes;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Describes the unit limits in documents and operations related types and packages
    /// </summary>
    [Guid("0d252e6f-66c3-4aaf-9f69-55954d8fa7d4")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.QuantityPolicy")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.QuantityPolicy")]

    public class QuantityPolicy : BusinessObject
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public QuantityPolicy()
            : base()
        {

        }

        #region Serialization

        /// <summary>
        /// Entries are gathered into a Hashtable by name so that each field is restored only when
        /// its entry exists; absent entries leave multiline false, id null and packingIds empty.
        /// </summary>
        private QuantityPolicy(SerializationInfo info, StreamingContext context)
        {
            System.Collections.Hashtable values = new System.Collections.Hashtable();
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();
            while (infoEnum.MoveNext())
            {
                SerializationEntry entry = infoEnum.Current;
                values.Add(entry.Name, entry.Value);
            }

            // The converted value is unboxed to bool, so Convert must return a boxed bool.
            if (values.Contains("multiline"))
                this.multiline = (bool)Alnotor.DataCollection.Convertion.Convert(values["multiline"], typeof(bool));
            if (values.Contains("id"))
                this.id = Alnotor.DataCollection.Convertion.Convert(values["id"], typeof(string)) as string;
            if (values.Contains("packingIds"))
            {
                // Only a string[] value is used; any other type yields null and leaves packingIds
                // empty. IDs are appended to the collection created by the field initializer.
                string[] ids = values["packingIds"] as string[];
                if (ids != null)
                    foreach (string packingId in ids)
                        this.packingIds.Add(packingId);
            }
        }

        #endregion // Serialization

        private bool multiline;
        /// <summary>
        /// Allows documents with a plurality of positions
        /// </summary>
        public bool Multiline
        {
            set
            {
                // Assigning the current value again does not raise OnMultilineChanged.
                if (multiline != value)
                {
                    multiline = value;
                    OnMultilineChanged();
                }
            }
            get
            {
                return multiline;
            }
        }

        #region Property changes

        /// <summary>
        /// Provides the changing of the limit multiline positions
        /// </summary>
        protected virtual void OnMultilineChanged()
        {
        }


        #endregion // Property changes

        private string id;
        /// <summary>
        /// Identifier
        /// </summary>
        [Primary]
        public string Id
        {
            set
            {
                // The inequality check only skips redundant assignments.
                // QuantityPolicyCollection.FindById matches this value with the string ==
                // operator, which is case-sensitive.
                if (id != value)
                {
                    id = value;
                }
            }
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Read-only property backed by this one instance; callers edit the list in place rather
        /// than replacing it.
        /// </summary>
        private StringCollection packingIds = new StringCollection();
        /// <summary>
        /// Allowed IDs of the packages
        /// </summary>
        public StringCollection PackingIds
        {
            get
            {
                return packingIds;
            }
        }

    }
}
