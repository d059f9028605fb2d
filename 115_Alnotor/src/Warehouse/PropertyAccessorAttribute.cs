using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Names the class that reads and writes a property in the designer's property grid in place of the property
	/// itself ([PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]; the
	/// designer's EnvPropertyDescriptor creates it as its IPropertyGetter/IPropertySetter). Written from its callers.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyAccessorAttribute : Attribute
	{
		private readonly string typeName;

		public PropertyAccessorAttribute(string typeName)
		{
			this.typeName = typeName;
		}

		public Type PropertyAccessorType
		{
			get { return Type.GetType(typeName, true); }
		}
	}
}
