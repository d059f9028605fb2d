using System;
using System.Collections;
using System.Reflection;

namespace Alnotor.DataCollection.Xml
{
	public class DefaultListHelper : SerializationHelperBase
	{
		protected XmlSerializationSchema schema;
		protected XmlSerializationSchemaEntry[] entries;
		protected PropertyInfo[] properties;
		protected bool isXmlSerializable;
		protected bool isIEnumerable;

		public DefaultListHelper(XmlSerializationSchema schema)
		{
			this.schema = schema;

			ArrayList entriesAsList = new ArrayList();
			ArrayList propertiesAsList = new ArrayList();

			// Посколку для класса ArrayList Capacity не то же самое, что и Count, то нужно немного подредактировать запись о Capacity.
			// Не очень хорошо работать с именами напрямую, но в этом случае выбора особо нет.
			PropertyInfo propCap = schema.ObjectType.GetProperty("Capacity");
			if (propCap != null)
			{
				// Capacity is dropped only when it is declared by ArrayList itself. An unrelated
				// Capacity property on another type is kept. Both casings are removed because
				// entry names may differ in case.
				if (propCap.DeclaringType == typeof(ArrayList))
				{
					// Да, это именно ArrayList, поэтому уберем Capacity из схемы.
					schema.RemoveEntry("capacity");
					schema.RemoveEntry("Capacity");
				}
			}

			// Получаем список свойств для выбранного типа данных.
			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				PropertyInfo property = null;
				try
				{
					property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
				}
				catch (AmbiguousMatchException)
				{
					// Это не магия, для .Net имена свойств с разным регистром - разные имена и поэтому нужно или указать System.Reflection.BindingFlags.IgnoreCase, или выбрать только те, которые объявлены в этом классе - DeclaredOnly.
                    property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
				}

				if (property == null)
				{
					throw new MissingMemberException(String.Format("Cannot find member {1} in {0}.", schema.ObjectType.FullName, entry.MemberName));
				}

				entriesAsList.Add(entry);
				propertiesAsList.Add(property);
			}

			// собираем ArrayList в массивы.
			entries = entriesAsList.ToArray(typeof (XmlSerializationSchemaEntry)) as XmlSerializationSchemaEntry[];
			properties = propertiesAsList.ToArray(typeof (PropertyInfo)) as PropertyInfo[];

			// Помечаем, что данные для этого объекта можно получить, если вызвать его метод GetEnumerator
			if (typeof (IEnumerable).IsAssignableFrom(schema.ObjectType))
			{
				isIEnumerable = true;
			}

			// Если данные нужно сериализовать методом, который определен в данном объекте, то помечаем, что мы можем это сделать.
			if (typeof(IXmlSerializable).IsAssignableFrom(schema.ObjectType))
			{
				isXmlSerializable = true;
			}
		}
        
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

				// Не будем сохранять Capacity, если размер меньше или равен 4.
				if (!String.Equals(entry.MemberName, "Count", StringComparison.OrdinalIgnoreCase) &&
					String.Equals(entry.MemberName, "Capacity", StringComparison.OrdinalIgnoreCase) &&
					entry.MemberType == typeof(int) &&
					(int) value <= 4)
				{
					continue;
				}

				if (String.Equals(entry.MemberName, "RemoteProxyCountValue", StringComparison.OrdinalIgnoreCase))
				{
					if (value == null)
					{
						continue;
					}
					// Setting the flag changes the shared schema entry, so the change persists for
					// every later serialization that uses this schema.
					entry.treatAsAttribute = true;
				}

				if (entry.treatAsAttribute)
				{
					value = Convertion.ToString(value);
				}

				// Не записывать пустые строки в журнал - это лишняя информация.
				if (entry.treatAsAttribute && entry.MemberType == typeof(string) && value == null)
				{
					continue;
				}

				serializationInfo.AddValue(entry, value);
			}

			if (isIEnumerable)
			{
				serializationInfo.OverrideItems(obj as IEnumerable);
			}

			return serializationInfo;
		}

		public override void PopulateObject(object obj, XmlSerializationInfo info)
		{
			base.PopulateObject(obj, info);
		}

		public override object CreateObject(XmlSerializationInfo info)
		{
			return base.CreateObject(info);
		}

	}
}
