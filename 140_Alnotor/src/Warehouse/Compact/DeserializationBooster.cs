using System;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Creates the model's objects while the client reads its books and documents (written from its callers, in no
	/// part): each type's (schema, formatter) constructor is looked up once and kept, instead of on every object.
	/// </summary>
	public class DeserializationBooster : IXmlDeserializationBooster
	{
		private static readonly Dictionary<Type, ConstructorInfo> constructors = new Dictionary<Type, ConstructorInfo>();

		public object CreateObject(Type objectType, XmlSerializationSchema schema, XmlSerializationFormatter formatter)
		{
			ConstructorInfo ctor;
			lock (constructors)
			{
				if (!constructors.TryGetValue(objectType, out ctor))
					constructors[objectType] = ctor = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(XmlSerializationSchema), typeof(XmlSerializationFormatter) }, null);
			}
			return ctor == null ? null : ctor.Invoke(new object[] { schema, formatter });
		}
	}
}
