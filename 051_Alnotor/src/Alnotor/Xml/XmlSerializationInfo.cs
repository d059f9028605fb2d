/*
 * Holds the values gathered for one object during XML serialization and checks them against an
 * XmlSerializationSchema. Named member values are kept as XmlSerializationEntry pairs in the order
 * they were added, and list items are kept separately. OverrideItems can replace the items
 * wholesale with an outside sequence. That sequence then takes precedence over any added items and
 * blocks further AddItem calls until ClearItems runs. Enumerating the info yields the entries, not
 * the items.
 */
namespace Alnotor.Xml
{
    using System;
    using System.Collections;

    public class XmlSerializationInfo : IEnumerable            
    {
        internal XmlSerializationSchema schema;
        /// <summary>
        /// Entries are kept in insertion order. Repeated entries for the same member are not
        /// rejected, and name lookups return the first match.
        /// </summary>
        private ArrayList entries;
        /// <summary>
        /// A shared empty array that Items returns while no item has been added, so callers never
        /// get null.
        /// </summary>
        private static object[] emptyItems = new object[0];
        private ArrayList items;
        private IEnumerable overridenItems;

        public XmlSerializationInfo(XmlSerializationSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            this.schema = schema;
            // The list is pre-sized to the schema's entry count, one slot per member.
            entries = new ArrayList(schema.Entries.Count);
        }

        public XmlSerializationSchema Schema
        {
            get { return schema; }
        }

        public ICollection Entries
        {
            get { return entries; }
        }

        public void ClearEntries()
        {
            entries = new ArrayList(schema.Entries.Count);
        }

        public IEnumerable Items
        {
            get
            {
                // Order of precedence: the overriding sequence first, then the shared empty array
                // when nothing was added, then the added items.
                if (overridenItems != null)
                    return overridenItems;
                else if (items == null)
                    return emptyItems;
                else
                    return items;
            }
        }

        public void OverrideItems(IEnumerable items)
        {
            overridenItems = items;
        }

        /// <summary>
        /// Returns true if items of this Serialization Info are overriden.
        /// </summary>
        public bool ItemsAreOverriden
        {
            get { return overridenItems != null; }
        }

        public void ClearItems()
        {
            // Clearing also drops the override, so AddItem works again afterwards.
            overridenItems = null;
            if (items != null)
                items.Clear();
        }

        public void AddValue(string xmlMemberName, object value)
        {
            if (xmlMemberName == null)
                throw new ArgumentNullException("xmlMemberName");

            // The name is matched against the schema's XML member names, ignoring case; a name
            // outside the schema is rejected.
            XmlSerializationSchemaEntry entry = schema.GetByXmlMemberName(xmlMemberName, true);
            if (entry == null)
                throw new ArgumentException("Serialization schema for {{" + schema.objectType.FullName + "}} type doesn't contain '" + xmlMemberName + "' entry.", "xmlMemberName");

            entries.Add(new XmlSerializationEntry(entry, value));
        }

        public void AddValue(XmlSerializationSchemaEntry schemaEntry, object value)
        {
            if (schemaEntry == null)
                throw new ArgumentNullException("schemaEntry");

            // This overload skips the schema lookup, so the entry does not have to come from this
            // info's schema.
            entries.Add(new XmlSerializationEntry(schemaEntry, value));
        }

        /// <summary>
        /// Adds the item to the list of items of this Serialization Info.
        /// </summary>
        public void AddItem(object item)
        {
            if (overridenItems != null)
                throw new InvalidOperationException("Cannot add items after OverrideItems call,");

            // A null item is accepted only when the schema allows null items. A non-null item must
            // be assignable to one of the schema's item types, so an item whose type derives from
            // a registered item type passes.
            if (item == null)
            {
                if (!schema.AllowNullItems)
                    throw new ArgumentException("Serialization schema for {{" + schema.objectType.FullName + "}} type doesn't allow null items.", "item");
            }
            else if (!schema.ContainsItemType(item.GetType()))
                throw new ArgumentException("Serialization schema for {{" + schema.objectType.FullName + "}} type doesn't allow {{" + item.GetType().FullName + "}} items.", "item");

            // The item list is created on the first added item.
            if (items == null)
                items = new ArrayList();
            items.Add(item);
        }

        public bool TryGetValue(string name, out object value)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            // The name comparison here ignores case, while HaveValue, GetValue and
            // ShouldTreatAsAttribute compare ordinally.
            foreach (XmlSerializationEntry entry in entries)
                if (string.Compare(entry.schemaEntry.xmlMemberName, name, true) == 0)
                {
                    value = entry.value;
                    return true;
                }
            value = null;
            return false;
        }

        public bool HaveValue(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            foreach (XmlSerializationEntry entry in entries)
                if (entry.schemaEntry.xmlMemberName == name)
                    return true;

            return false;
        }

        public object GetValue(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            foreach (XmlSerializationEntry entry in entries)
                if (entry.schemaEntry.xmlMemberName == name)
                    return entry.value;

            // A missing name throws instead of returning null, so use HaveValue or TryGetValue for
            // optional members.
            throw new ArgumentException(string.Format("Current info does not contain '{0}' entry.", name), "name");
        }

        public bool ShouldTreatAsAttribute(string xmlMemberName)
        {
            if (xmlMemberName == null)
                throw new ArgumentNullException("xmlMemberName");

            foreach (XmlSerializationEntry entry in entries)
                if (entry.schemaEntry.xmlMemberName == xmlMemberName)
                    return entry.schemaEntry.treatAsAttribute;

            throw new ArgumentException(string.Format("Info does not contain '{0}' entry.", xmlMemberName), "xmlMemberName");
        }

        public IEnumerator GetEnumerator()
        {
            return entries.GetEnumerator();
        }
    }


    /// <summary>
    /// Pairs one schema entry with the value recorded for it. The schema entry is required, and the
    /// value may be null.
    /// </summary>
    public class XmlSerializationEntry
    {
        internal object value;
        internal XmlSerializationSchemaEntry schemaEntry;

        public XmlSerializationEntry(XmlSerializationSchemaEntry schemaEntry, object value)
        {
            if (schemaEntry == null)
                throw new ArgumentNullException("schemaEntry");
            this.schemaEntry = schemaEntry;
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }

        public XmlSerializationSchemaEntry SchemaEntry
        {
            get { return schemaEntry; }
        }
    }
}
