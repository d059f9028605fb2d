using System;

namespace Alnotor.Eaf
{
	/// <summary>
	/// Declares that a property depends on another property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class DependsOnAttribute : Attribute
	{
		/// <summary>
		/// Allowed several times on one property, one attribute per dependency.
		/// </summary>
		public DependsOnAttribute(string propertyName)
		{
			this.propertyName = propertyName;
		}

		string propertyName;

		public string PropertyName
		{
			get { return propertyName; }
		}
	}

}
