/*
 * Builds a table-row field description from a type's public properties by reflection. Each
 * property that can be both read and written becomes a TableRowFieldInfo named after it,
 * optionally with a prefix, unless an XmlSerializable attribute gives it serialization type None.
 * Its key, index and substring-index flags come from its SQLProperty attribute. Any property whose
 * field info throws while being built is logged and skipped, so one bad property does not stop the
 * rest.
 */
using System;
using System.Reflection;
using System.Xml;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Helpers;
using Alnotor.Compact.Common;
using Alnotor.Compact;
using Alnotor.Platform.Metadata;
using System.ComponentModel.DataAnnotations;

namespace Alnotor.Warehouse.Helpers
{
	public static class TypeToFieldInfoHelper
	{
		public static TableRowFieldInfoCollection GetDefaultFields(Type type)
		{
			// Calls the prefixed overload with an empty prefix, so field names equal the property
			// names.
			return GetDefaultFields(type, "");
		}

		public static TableRowFieldInfoCollection GetDefaultFields(Type type, string fieldNamePrefix)
		{
			TableRowFieldInfoCollection tableFields = new TableRowFieldInfoCollection();

			foreach (var prop in type.GetProperties())
			{
				if (prop.CanRead && prop.CanWrite)
				{
					if (IgnorePropertyByAttributes(prop))
						continue;
					try
					{
						TableRowFieldInfo m = new TableRowFieldInfo(prop.Name, FieldInfoBase.GetTypeCodeFromType(prop.PropertyType));

						// The field name becomes prefix plus property name; for example, prefix
						// "Inv_" and property Barcode give "Inv_Barcode". With a null or empty
						// prefix, the name given to the constructor stays.
						if (!string.IsNullOrEmpty(fieldNamePrefix))
						{
							m.FieldName = fieldNamePrefix + prop.Name;
						}

						// Each flag is false when the property has no SQLPropertyAttribute.
						m.PrimaryKey = CheckAttributePredicate<SQLPropertyAttribute>(prop, attr => attr.IsKeyIndex);
						m.Indexed = CheckAttributePredicate<SQLPropertyAttribute>(prop, attr => attr.IsSQLIndex);
						m.FullTextSearch = CheckAttributePredicate<SQLPropertyAttribute>(prop, attr => attr.IsSQLSubstringIndex);
						
						tableFields.Add(m);
					}
					catch (Exception ex)
					{
						Log.Write(ex);
						continue;
					}
				}
			}

			return tableFields;
		}

        private static bool IgnorePropertyByAttributes(PropertyInfo prop)
        {
            return CheckAttributePredicate<Alnotor.DataCollection.Xml.XmlSerializableAttribute>(prop, attr => attr.SerializationType == Alnotor.DataCollection.Xml.XmlSerializationType.None);
        }

		/// <summary>
		/// Reads only the first matching attribute, inherited ones included because of the true
		/// argument. It returns false when none is found, so the predicate is never called with
		/// null.
		/// </summary>
		private static bool CheckAttributePredicate<AttributeType>(
			PropertyInfo prop, 
			Func<AttributeType, bool> predicate)
			where AttributeType : Attribute
		{
			AttributeType attr = null;
			object[] attrs = prop.GetCustomAttributes(typeof(AttributeType), true);
			if (attrs != null && attrs.Length > 0)
			{
				attr = attrs[0] as AttributeType;
			}

			return attr != null && predicate(attr);
		}
	}
}
