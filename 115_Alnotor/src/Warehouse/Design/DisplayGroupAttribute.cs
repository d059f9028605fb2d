using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The group the editor lists a model class under.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class DisplayGroupAttribute : Attribute
	{
		public DisplayGroupAttribute(string displayGroup)
		{
			DisplayGroup = displayGroup;
		}

		public string DisplayGroup { get; private set; }
	}
}
