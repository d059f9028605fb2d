using System;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Attribute class to mark public properties of a class as a part of primary key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryAttribute : System.Attribute
	{
		/// <summary>
		/// The only member variable that represents the value passed during construction.
		/// </summary>
		private bool primary;

		/// <summary>
		/// Creates a new instance of the PrimaryAttribute class.
		/// </summary>
		public PrimaryAttribute() : this(true){}
		
		/// <summary>
		/// Creates a new instance of the PrimaryAttribute class.
		/// </summary>
		public PrimaryAttribute(bool primary)
		{
			// With the parameterless constructor, Primary is true, so [Primary] alone marks a key
			// property.
			this.primary = primary;
		}

		/// <summary>
		/// Returns the value passed during construction.
		/// </summary>
		public bool Primary
		{
			get {return primary;}
		}
	}
}
