/*
 * Turns an object into XmlSerializationInfo by following one XmlSerializationSchema. The
 * constructor resolves each schema entry to a property of the schema's object type once, keeping
 * entries and properties in parallel arrays at the same index. It also notes whether the type is
 * IEnumerable or IXmlSerializable, and GetObjectData reuses all of this for every object of that
 * type.
 */
namespace Alnotor.DataCollection.Xml
{
	using System;
	using System.Reflection;
	using System.Collections;

	public class DefaultHelperSpecialized
	{
        private XmlSerializationSchema schema;
        private XmlSerializationSchemaEntry[] entries;
        private PropertyInfo[] properties;
        private bool isXmlSerializable = false;
        private bool isIEnumerable = false;

        public DefaultHelperSpecialized(XmlSerializationSchema schema)
        {
            this.schema = schema;

            ArrayList _precachedEntries = new ArrayList();
            ArrayList _precachedProperties = new ArrayList();

            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
            {
                PropertyInfo temp = schema.ObjectType.GetProperty(entry.MemberName);

                // An entry without a matching public property fails here, at construction, rather
                // than during serialization.
                if (temp == null)
                    throw new MissingMemberException(string.Format("Cannot find member {1} in {0}.", schema.ObjectType.FullName, entry.MemberName));

                _precachedEntries.Add(entry);
                _precachedProperties.Add(temp);
            }

            entries = _precachedEntries.ToArray(typeof(XmlSerializationSchemaEntry)) as XmlSerializationSchemaEntry[];
            properties = _precachedProperties.ToArray(typeof(PropertyInfo)) as PropertyInfo[];

            if (typeof(IEnumerable).IsAssignableFrom(schema.ObjectType))
                isIEnumerable = true;

            if (typeof(IXmlSerializable).IsAssignableFrom(schema.ObjectType))
                isXmlSerializable = true;
        }

		public XmlSerializationInfo GetObjectData(object obj)
		{
            // Types implementing IXmlSerializable build their own info, and the schema entries are
            // not read for them.
            if (isXmlSerializable)
                return (obj as IXmlSerializable).GetObjectData(schema);
            else
            {
                XmlSerializationInfo info = new XmlSerializationInfo(schema);

                for (int index = 0; index < entries.Length; index++)
                {
                    XmlSerializationSchemaEntry entry = entries[index];
                    PropertyInfo property = properties[index];
                    object value = property.GetValue(obj, null);

                    // Attribute entries are converted to text before the null check below, so that
                    // check sees the converted value.
                    if (entry.treatAsAttribute)
                        value = Convertion.ToString(value);

                    // A null string member is left out entirely unless its entry is serialized by
                    // content.
                    if (value == null && !entry.serializeByContent && entry.MemberType == typeof(string))
                    {
                        continue;
                    }
                    
                    info.AddValue(entry, value);
                }

                // For collections, the enumerated items are handed to the info after all
                // properties are added.
                if (isIEnumerable)
                    info.OverrideItems(obj as IEnumerable);

                return info;
            }
		}
	}
}
