using System;
using System.Collections;

namespace Alnotor.DataCollection.Xml
{
    /// <summary>
    /// Provides container to pass object members as a sequence to the custom XML serializer.
    /// </summary>
    public class XmlSerializationInfo : IEnumerable
    {
        /// <summary>
        /// Returned whenever no items were added, so callers get one shared, always-empty sequence
        /// instead of a new array per call.
        /// </summary>
        private static object[] emptyItems = new object[0]; //can't create new array every time, since it's hard to check if IEnumerable is empty

        internal XmlSerializationSchema schema;
        private ArrayList entries;
        private ArrayList items;
        private IEnumerable overridenItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSerializationInfo"/> class.
        /// </summary>
        /// <param name="schema">The XML serialization schema.</param>
        public XmlSerializationInfo(XmlSerializationSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            this.schema = schema;
            // Capacity hint only; entries still start empty.
            entries = new ArrayList(schema.Entries.Count);
        }

        /// <summary>
        /// Gets serialization info schema.
        /// </summary>
        public XmlSerializationSchema Schema
        {
            get { return schema; }
        }

        /// <summary>
        /// Gets Collection of <see cref="XmlSerializationEntry"/> items.
        /// </summary>
        public ICollection Entries
        {
            get { return entries; }
        }

        /// <summary>
        /// Clears the entries collection.
        /// </summary>
        public void ClearEntries()
        {
            // Replaces the list instead of clearing it, so a collection handed out earlier through
            // Entries keeps its old contents.
            entries = new ArrayList(schema.Entries.Count);
        }

        /// <summary>
        /// Gets the collection that should be used when serializer Array section.
        /// Items can be overriden by the OverrideItems(IEnumerable items) method.
        /// </summary>
        public IEnumerable Items
        {
            get
            {
                // An override wins even if AddItem filled the item list before it was set.
                if (overridenItems != null)
                    return overridenItems;
                if (items == null)
                    return emptyItems;
                return items;
            }
        }

        /// <summary>
        /// Overrides the default item collection. Non of AddItem calls will have power
        /// after OverrideItems() call.
        /// </summary>
        /// <param name="items">The items collection.</param>
        public void OverrideItems(IEnumerable items)
        {
            // Passing null removes the override and makes AddItem usable again.
            overridenItems = items;
        }

        /// <summary>
        /// Indicates that items was overriden by OverrideItems(IEnumerable items) method.
        /// </summary>
        public bool ItemsAreOverriden
        {
            get { return overridenItems != null; }
        }

        /// <summary>
        /// Indicates that both items and overriden items is empty.
        /// </summary>
        public bool ItemsAreEmpty
        {
            // True only when no item was ever added, because ClearItems empties the list but keeps
            // it, so after that call this stays false even with zero items.
            get { return overridenItems == null && items == null; }
        }

        /// <summary>
        /// Clears the items collection.
        /// </summary>
        public void ClearItems()
        {
            // Dropping the override lets AddItem be called again.
            overridenItems = null;
            if (items != null)
                items.Clear();
        }

        /// <summary>
        /// Maps serialization value to the schema entry.
        /// </summary>
        /// <param name="xmlMemberName">Xml member name.</param>
        /// <param name="value">Member serialization value.</param>
        public void AddValue(string xmlMemberName, object value)
        {
            if (xmlMemberName == null)
                throw new ArgumentNullException("xmlMemberName");
            // The name must exist in the schema; unknown names are rejected rather than silently
            // stored.
            XmlSerializationSchemaEntry schemaEntry = schema[xmlMemberName];
            if (schemaEntry == null)
                throw new ArgumentException(String.Format("Serialization schema for '{0}' doesn't contain '{1}' entry.", schema.ObjectType.FullName, xmlMemberName), "xmlMemberName");
            // Adding the same name twice keeps both entries, but GetValue and
            // ShouldTreatAsAttribute return only the first.
            entries.Add(new XmlSerializationEntry(schemaEntry, value));
        }

        /// <summary>
        /// Maps serialization value to the schema entry.
        /// </summary>
        /// <param name="schemaEntry">Schema entry.</param>
        /// <param name="value">Member serialization value.</param>
        public void AddValue(XmlSerializationSchemaEntry schemaEntry, object value)
        {
            if (schemaEntry == null)
                throw new ArgumentNullException("schemaEntry");
            // This overload skips the lookup by name, so the entry is not checked against this
            // info's schema.
            entries.Add(new XmlSerializationEntry(schemaEntry, value));
        }

        /// <summary>
        /// Adds the item to the array.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(object item)
        {
            // Items added after an override would never be visible through Items, so they are
            // refused.
            if (overridenItems != null)
                throw new InvalidOperationException("Cannot add items after OverrideItems call,");
            if (item == null)
            {
                // A null item has no type to check, so it is allowed only by the schema flag.
                if (!schema.AllowNullItems)
                    throw new ArgumentException(String.Format("Serialization schema for '{0}' doesn't allow null items.", schema.ObjectType.FullName), "item");
            }
            else
                if (!schema.ContainsItemType(item.GetType()))
                    throw new ArgumentException(String.Format("Serialization schema for '{0}' doesn't allow {{{1}}} items.", schema.ObjectType.FullName, item.GetType().FullName), "item");
            // Created on first add so ItemsAreEmpty can tell no items from some items.
            if (items == null)
                items = new ArrayList();
            items.Add(item);
        }

        /// <summary>
        /// Gets the serialization value.
        /// </summary>
        /// <param name="name">The serialization name.</param>
        /// <returns>Returns serialization value stored in info.</returns>
        public object GetValue(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            foreach (XmlSerializationEntry e in entries)
                if (e.schemaEntry.xmlMemberName == name)
                    return e.value;
            // Missing names throw rather than return null, because null is a valid stored value.
            throw new ArgumentException(String.Format("Current info does not contain '{0}' item.", name), "name");
        }

        /// <summary>
        /// Shoulds the treat entry as attribute.
        /// </summary>
        /// <param name="xmlMemberName">Xml member name.</param>
        /// <returns>True if specified entry should be treated as attribute, otherwise False.</returns>
        public bool ShouldTreatAsAttribute(string xmlMemberName)
        {
            if (xmlMemberName == null)
                throw new ArgumentNullException("xmlMemberName");
            foreach (XmlSerializationEntry e in entries)
                if (e.schemaEntry.xmlMemberName == xmlMemberName)
                    return e.schemaEntry.treatAsAttribute;
            // Only entries already added through AddValue are searched, not the whole schema.
            throw new ArgumentException(String.Format("Info does not contain '{0}' entry.", xmlMemberName), "xmlMemberName");
        }

        /// <summary>
        /// Returns IEnumerator of Entries.
        /// </summary>
        /// <returns>Returns iterator over entries.</returns>
        public IEnumerator GetEnumerator()
        {
            return entries.GetEnumerator();
        }
    }
}
