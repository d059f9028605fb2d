/*
 * Describes how one type is laid out for XML serialization: its member entries, the item types
 * allowed in its list content, whether null items are allowed, and whether it is written as a
 * converted string. Entries are indexed twice, by member name and by XML member name, and AddEntry
 * and RemoveEntry keep both indexes in step. XmlSerializationInfo checks values and items against
 * these lookups.
 */
namespace Alnotor.Xml
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Xml;
    using System.Collections.Generic;

    public class XmlSerializationSchema
    {
        private bool suppressStringConvertion;
        /// <summary>
        /// Holds the result of Convertion.CanConvert from objectType to string, taken once in the
        /// constructor; OverrideObjectType does not refresh it.
        /// </summary>
        private bool stringConvertable;

        internal XmlSerializationSchemaEntry embeddedListEntry;
        internal XmlSerializationSchemaEntry textContentEntry;
        
        public XmlSerializationSchema(Type objectType) : this(objectType, false, false)
        {
        }

        public XmlSerializationSchema(Type objectType, bool allowNullItems) : this(objectType, allowNullItems, false)
        {
        }

        /// <summary>
        /// Keyed by member name. The lookup below holds the same entries keyed by XML member name.
        /// </summary>
        private Dictionary<string, XmlSerializationSchemaEntry> entries = new Dictionary<string, XmlSerializationSchemaEntry>();
        private Dictionary<string, XmlSerializationSchemaEntry> entriesXmlLookup = new Dictionary<string, XmlSerializationSchemaEntry>();
        private List<Type> itemTypes = new List<Type>();
        /// <summary>
        /// Every constructor replaces this initializer, and the two shorter constructors pass
        /// false.
        /// </summary>
        internal bool allowNullItems = true;
        internal Type objectType;

        public XmlSerializationSchema(Type objectType, bool allowNullItems, bool suppressStringConvertion)
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");

            this.objectType = objectType;
            this.allowNullItems = allowNullItems;
            this.suppressStringConvertion = suppressStringConvertion;
            this.stringConvertable = Convertion.CanConvert(objectType, typeof(string), false);
        }

        /// <summary>
        /// Return true if StringConvetable/XmlSerializable objects need to be serialized as standard serialization entries.
        /// </summary>
        public bool SuppressStringConvertion
        {
            get { return suppressStringConvertion; }
        }

        public bool StringConvertable
        {
            // Conversion to string applies only when the type supports it and the constructor was
            // not told to suppress it.
            get { return stringConvertable && !suppressStringConvertion; }
        }

        public ICollection Entries
        {
            // Returns the dictionary's live value collection, so later AddEntry and RemoveEntry
            // calls show through it.
            get { return entries.Values; }
        }

        public ICollection ItemTypes
        {
            get { return itemTypes; }
        }

        public XmlSerializationSchemaEntry EmbeddedListEntry
        {
            get { return embeddedListEntry; }
        }

        public XmlSerializationSchemaEntry TextContentEntry
        {
            get { return textContentEntry; }
        }

        public bool AllowNullItems
        {
            get { return allowNullItems; }
        }

        public Type ObjectType
        {
            get { return objectType; }
        }

        public void OverrideObjectType(Type derivedType)
        {
            if (derivedType == null)
                throw new ArgumentNullException("derivedType");
            // Only the current object type or a type derived from it is accepted, so repeated
            // calls can only narrow the type.
            if (!objectType.IsAssignableFrom(derivedType))
                throw new ArgumentException("Value should represent the type, derived from {{" + objectType.FullName + "}}.", "derivedType");
            objectType = derivedType;
        }

        public void AddEntry(string memberName, Type memberType, string xmlMemberName, bool treatAsAttribute, bool suppressStringConvertion)
        {
            AddEntry(new XmlSerializationSchemaEntry(memberName, memberType, xmlMemberName, treatAsAttribute, suppressStringConvertion));
        }

        public void AddEntry(string memberName, Type memberType, bool treatAsAttribute)
        {
            AddEntry(new XmlSerializationSchemaEntry(memberName, memberType, treatAsAttribute));
        }

        public void AddEntry(string memberName, Type memberType)
        {
            AddEntry(new XmlSerializationSchemaEntry(memberName, memberType));
        }

        public void AddEntry(XmlSerializationSchemaEntry entry)
        {
            // Dictionary.Add throws ArgumentException when the member name or the XML member name
            // is already present.
            entries.Add(entry.memberName, entry);
            entriesXmlLookup.Add(entry.xmlMemberName, entry);
        }

        public bool RemoveEntry(string memberName)
        {
            // Removal is by member name, and the stored entry supplies the XML name to drop from
            // the second index. Returns false when the name is unknown.
            if (entries.ContainsKey(memberName))
            {
                XmlSerializationSchemaEntry entry = entries[memberName];
                entries.Remove(entry.memberName);
                entriesXmlLookup.Remove(entry.xmlMemberName);
                return true;
            }
            else
                return false;
        }

        public void AddItemType(Type itemType)
        {
            itemTypes.Add(itemType);
        }

        public bool ContainsItemType(Type itemType)
        {
            if (itemType == null)
                throw new ArgumentNullException("itemType");
            // Matching uses IsAssignableFrom, so a registered base type admits derived item types.
            // With no item types registered, every type is rejected.
            foreach (Type supportedItemType in itemTypes)
                if (supportedItemType.IsAssignableFrom(itemType))
                    return true;
            return false;
        }

        public XmlSerializationSchemaEntry this[string memberName]
        {
            // Looks the key up among XML member names, ignoring case.
            get { return GetByXmlMemberName(memberName, true); }
        }

        public XmlSerializationSchemaEntry GetByXmlMemberName(string xmlMemberName)
        {
            XmlSerializationSchemaEntry entry;
            // An exact, case-sensitive dictionary lookup that returns null for an unknown name.
            if (entriesXmlLookup.TryGetValue(xmlMemberName, out entry))
                return entry;
            else
                return null;            
        }

        public XmlSerializationSchemaEntry GetByXmlMemberName(string xmlMemberName, bool ignoreCase)
        {
            if (!ignoreCase)
                return GetByXmlMemberName(xmlMemberName);
            else
            {
                // The case-insensitive lookup is a linear scan that returns the first key
                // comparing equal. When two keys differ only in case, the dictionary's enumeration
                // order decides which one is returned.
                foreach (KeyValuePair<string, XmlSerializationSchemaEntry> entry in entriesXmlLookup)
                    if (string.Compare(entry.Key, xmlMemberName, true) == 0)
                        return entry.Value;
                return null;
            }
        }
    }
}
