using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The name the editor shows for a model class (an action type, for example).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class DisplayTypeNameAttribute : Attribute
	{
		public DisplayTypeNameAttribute(string displayName)
		{
			DisplayName = displayName;
		}

		public string DisplayName { get; private set; }

		/// <summary>The page of the help about the class (the designer's connector help).</summary>
		public string HelpLink { get; set; }
	}
}
