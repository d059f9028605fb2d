/*
 * Serializes objects of one type against a fixed schema. The constructor resolves each schema
 * entry to a public property once and stores them in parallel arrays. It also records whether the
 * type is enumerable or implements IXmlSerializable. GetObjectData then reuses these arrays for
 * every object, unless the type implements IXmlSerializable, in which case the object's own
 * GetObjectData is used.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Alnotor.DataCollection.Xml
{
	public class DefaultHelperSpecialized : SerializationHelperBase
	{
		private XmlSerializationSchema schema;
		private XmlSerializationSchemaEntry[] entries;
		private PropertyInfo[] properties;
		private bool isXmlSerializable;
		private bool isIEnumerable;

		public DefaultHelperSpecialized(XmlSerializationSchema schema)
		{
			this.schema = schema;

			ArrayList entriesAsList = new ArrayList();
			ArrayList propertiesAsList = new ArrayList();

			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				PropertyInfo property = null;
				try
				{
					// The name lookup ignores case. If more than one property matches, the retry
					// narrows the search to properties declared on the type itself.
					property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
				}
				catch (AmbiguousMatchException)
				{
					// Это не магия, для .Net имена свойств с разным регистром - разные имена и поэтому нужно или указать System.Reflection.BindingFlags.IgnoreCase, или выбрать только те, которые объявлены в этом классе - DeclaredOnly.
                    property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
				}

				if (property == null)
				{
					// An entry with no matching property stops construction, so every index in
					// entries has its property at the same index in properties.
					throw new MissingMemberException(String.Format("Cannot find member {1} in {0}.", schema.ObjectType.FullName, entry.MemberName));
				}

				entriesAsList.Add(entry);
				propertiesAsList.Add(property);
			}


			entries = entriesAsList.ToArray(typeof(XmlSerializationSchemaEntry)) as XmlSerializationSchemaEntry[];
			properties = propertiesAsList.ToArray(typeof(PropertyInfo)) as PropertyInfo[];

			if (typeof(IEnumerable).IsAssignableFrom(schema.ObjectType))
			{
				isIEnumerable = true;
			}

			if (typeof(IXmlSerializable).IsAssignableFrom(schema.ObjectType))
			{
				isXmlSerializable = true;
			}
		}

		/// <summary>
		/// The schema2 argument is not read; the schema passed to the constructor is used for every
		/// call.
		/// </summary>
		public override XmlSerializationInfo GetObjectData(XmlSerializationSchema schema2, object obj)
		{
			if (isXmlSerializable)
			{
				return (obj as IXmlSerializable).GetObjectData(schema);
			}

			XmlSerializationInfo serializationInfo = new XmlSerializationInfo(schema);

			for (int index = 0; index < entries.Length; index++)
			{
				XmlSerializationSchemaEntry entry = entries[index];
				PropertyInfo property = properties[index];

				object value = property.GetValue(obj, null);
				if (entry.treatAsAttribute)
				{
					value = Convertion.ToString(value);
				}

				// A null value of a string member is left out unless the member is serialized by
				// content. Members of other types are always added, even when null.
				if (entry.serializeByContent || entry.MemberType != typeof(string) || value != null)
				{
					serializationInfo.AddValue(entry, value);
				}
			}

			if (isIEnumerable)
			{
				// For enumerable objects, OverrideItems fills the info's items from the object.
				serializationInfo.OverrideItems(obj as IEnumerable);
			}

			return serializationInfo;
		}
	}
}
