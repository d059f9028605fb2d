using System;
using System.Reflection;

namespace Special.DataServices.Accessing
{
	/// <summary>
	/// Reads and writes a value of an object by its property path ("Font.Size"): the public properties
	/// on the way are found by name, case aside. A value held in a structure on the way is written back
	/// into its owner.
	/// </summary>
	public static class AccessingServices
	{
		const BindingFlags Flags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

		public static Type GetPropertyType(object owner, string path)
		{
			Type type = owner.GetType();
			foreach (string name in new DottedPathWalker(path))
				type = Find(type, name).PropertyType;
			return type;
		}

		public static object GetProperty(object owner, string path)
		{
			object value = owner;
			foreach (string name in new DottedPathWalker(path))
			{
				if (value == null)
					return null;
				value = Find(value.GetType(), name).GetValue(value, null);
			}
			return value;
		}

		public static void SetProperty(object owner, string path, object value)
		{
			string[] names = path.Split('.');
			Set(owner, names, 0, value);
		}

		public static void SetObject(object target, string path, object value)
		{
			SetProperty(target, path, value);
		}

		static object Set(object owner, string[] names, int index, object value)
		{
			PropertyInfo property = Find(owner.GetType(), names[index]);
			if (index == names.Length - 1)
			{
				property.SetValue(owner, value, null);
				return owner;
			}
			object inner = property.GetValue(owner, null);
			if (inner == null)
				throw new NullReferenceException(names[index] + " is null on the path " + string.Join(".", names));
			inner = Set(inner, names, index + 1, value);
			if (property.PropertyType.IsValueType && property.CanWrite)
				property.SetValue(owner, inner, null);
			return owner;
		}

		static PropertyInfo Find(Type type, string name)
		{
			PropertyInfo property = type.GetProperty(name, Flags);
			if (property == null)
				throw new MissingMemberException(type.FullName, name);
			return property;
		}
	}
}
