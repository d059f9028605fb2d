using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// An action or condition type as the palettes list it: under its display name
	/// (DisplayTypeNameAttribute, else the type's name), in its display group, with its icon; sorted by
	/// name.
	/// </summary>
	public class TypeItem : IComparable
	{
		public readonly string name;

		public TypeItem(Type type)
		{
			Type = type;
			DisplayTypeNameAttribute displayName = GetAttribute<DisplayTypeNameAttribute>();
			name = displayName != null ? displayName.DisplayName : type.Name;
		}

		public Type Type { get; private set; }

		/// <summary>The palette group of the type, or null where it names none.</summary>
		public string GetGroupName()
		{
			DisplayGroupAttribute group = GetAttribute<DisplayGroupAttribute>();
			return group != null ? group.DisplayGroup : null;
		}

		/// <summary>The icon of the type (IconAttribute), or null where it names none.</summary>
		public string GetIconName()
		{
			IconAttribute icon = GetAttribute<IconAttribute>();
			return icon != null ? icon.IconName : null;
		}

		T GetAttribute<T>() where T : Attribute
		{
			object[] attributes = Type.GetCustomAttributes(typeof(T), true);
			return attributes.Length > 0 ? (T)attributes[0] : null;
		}

		public int CompareTo(object obj)
		{
			TypeItem other = obj as TypeItem;
			return other == null ? 1 : string.Compare(name, other.name, StringComparison.CurrentCulture);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
