/*
 * Copies an object's instance fields to and from a SerializationInfo by reflection, without the
 * type implementing ISerializable. GetSerializableMembers fixes one field order, with base classes
 * first and the type's own fields last. GetObjectData reads values in that order and stores them
 * by name. SetObjectData matches stored entries back to fields by name and hands the pairs to
 * PopulateObjectMembers, which rebuilds arrays, lists and dictionaries and converts other values
 * to each field's type. A Persistence streaming context is used unless the caller passes one.
 */
using System;

namespace Alnotor.DataCollection.Xml
{
	using System.Collections;
	using System.Reflection;
	using System.Runtime.Serialization;

	public sealed class SerializationService
	{
		private SerializationService()
		{
		}

		public static SerializationInfo GetObjectData(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			// The info is created for obj's runtime type, with a FormatterConverter for later
			// typed reads.
			SerializationInfo serializationInfo = new SerializationInfo(obj.GetType(), new FormatterConverter());
			StreamingContext context = new StreamingContext(StreamingContextStates.Persistence);

			GetObjectData(obj, serializationInfo, context);

			return serializationInfo;
		}

		public static void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			if (info == null)
				throw new ArgumentNullException("info");

			MemberInfo[] members = GetSerializableMembers(obj.GetType(), context);
			// FormatterServices returns the values in the same order as members, so one index
			// pairs each field with its value.
			object[] rawData = FormatterServices.GetObjectData(obj, members);
			Hashtable addedNames = new Hashtable();

			for (int index = 0; index < members.Length; index++)
			{
				// A derived field that repeats a base field's name is stored under its
				// declaring type's name too, so both values are kept.
				string name = members[index].Name;
				// With Base._id and Derived._id, the base field comes first and keeps "_id", and
				// the derived one is stored as "Derived+_id".
				if (addedNames.Contains(name))
					name = members[index].DeclaringType.Name + "+" + name;

				addedNames.Add(name, null);
				FieldInfo field = members[index] as FieldInfo;
				
				// Fields record their declared type with the value, so the stored type is the
				// field's rather than the value's runtime type.
				if (field != null)
					info.AddValue(name, rawData[index], field.FieldType);
				else
					info.AddValue(name, rawData[index]);
			}
		}

		public static void SetObjectData(object obj, SerializationInfo info)
		{
			SetObjectData(obj, info, new StreamingContext(StreamingContextStates.Persistence));
		}

		public static void SetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			// Fields with no matching entry keep their current values, and entries that name no
			// field are ignored.
			MemberInfo[] members = GetSerializableMembers(obj.GetType(), context);
			ArrayList values = new ArrayList(members.Length);
			ArrayList verifiedMembers = new ArrayList(members.Length);

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				// Entries are matched by name. A name held by fields in both base and derived
				// class matches each, so both get the value; the derived field's own entry,
				// named with its declaring type, comes later and sets it again.
				foreach (MemberInfo member in members)
					if (member.Name == entry.Name || member.DeclaringType.Name + "+" + member.Name == entry.Name)
					{
						verifiedMembers.Add(member);
						values.Add(entry.Value);
					}
			}

			PopulateObjectMembers(obj, verifiedMembers.ToArray(typeof(MemberInfo)) as MemberInfo[], values.ToArray()); 
		}

		public static MemberInfo[] GetSerializableMembers(Type type, StreamingContext context)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			ArrayList serializableMembers = new ArrayList();
			Stack hierarchy = new Stack();
			// Base types are pushed from nearest to farthest, so popping yields the most distant
			// base first; System.Object itself is left out.
			Type parent = type.BaseType;

			while (parent != null && parent != typeof(object))
			{
				hierarchy.Push(parent);
				parent = parent.BaseType;
			}

			while (hierarchy.Count > 0)
			{
				Type element = hierarchy.Pop() as Type;
				FieldInfo[] _fields = element.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

				// Fields marked NonSerialized and delegate-typed fields, such as event backing
				// fields, are left out.
				foreach (FieldInfo field in _fields)
					if ((field.Attributes & FieldAttributes.NotSerialized) != FieldAttributes.NotSerialized)
						if (!field.FieldType.IsSubclassOf(typeof(Delegate)))
						serializableMembers.Add(field);
			}

			FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			foreach (FieldInfo field in fields)
				if ((field.Attributes & FieldAttributes.NotSerialized) != FieldAttributes.NotSerialized)
					if (!field.FieldType.IsSubclassOf(typeof(Delegate)))
						serializableMembers.Add(field);

			return serializableMembers.ToArray(typeof(MemberInfo)) as MemberInfo[];
		}

		public static void PopulateObjectMembers(object obj, MemberInfo[] members, object[] data)
		{
			// members and data are parallel arrays, and any member that is not a field is skipped.
			for (int i = 0; i < members.Length; i++)
			{
				FieldInfo field = members[i] as FieldInfo;
				
				if (field != null)
				{
					// The string "null" clears a reference-type field; value-type fields never
					// take this branch.
					if (!field.FieldType.IsValueType && "null".Equals(data[i]))
						field.SetValue(obj, null);
					else if (field.FieldType.IsArray && data[i] is IList)
					{
						IList source = data[i] as IList;
						Array array = Array.CreateInstance(field.FieldType.GetElementType(), source.Count);
						source.CopyTo(array, 0);
						field.SetValue(obj, array);
					}
					else if (typeof(IList).IsAssignableFrom(field.FieldType) && data[i] is IList)
					{
						// An existing list is cleared and refilled in place; only a null field
						// gets a new instance, which needs a public parameterless constructor.
						IList list = field.GetValue(obj) as IList;
					
						if (list == null)
							list = Activator.CreateInstance(field.FieldType) as IList;

						list.Clear();

						foreach (object element in (data[i] as ICollection))
							list.Add(element);

						field.SetValue(obj, list);
					}
					else if (typeof(IDictionary).IsAssignableFrom(field.FieldType) && data[i] is IList)
					{
						IDictionary dictionary = field.GetValue(obj) as IDictionary;
					
						if (dictionary == null)
							dictionary = Activator.CreateInstance(field.FieldType) as IDictionary;

						dictionary.Clear();

						// Each element must be a DictionaryEntry; anything else, null included,
						// throws ArgumentException.
						foreach (object element in (data[i] as ICollection))
						{
							if (element is DictionaryEntry)
							{
								DictionaryEntry item = (DictionaryEntry)element;
								dictionary.Add(item.Key, item.Value);
							}
							else
								throw new ArgumentException(string.Format("Unknown entry type '{0}' for IDictionary field.", (element == null)? "null" : element.GetType().FullName), "data");
						}

						field.SetValue(obj, dictionary);
					}
					else
						field.SetValue(obj, Convertion.Convert(data[i], field.FieldType));
				}
			}
		}
	}
}
