using System;

namespace Special.Design
{
	/// <summary>
	/// Holds a display name for classes, events, fields, properties and methods.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class 	|
		AttributeTargets.Event 		|
		AttributeTargets.Field 		|
		AttributeTargets.Property	|
		AttributeTargets.Method)]
	public class DisplayNameAttribute : Attribute
	{
		private string displayName;
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="displayName">Строковый параметр для отображения</param>
		public DisplayNameAttribute(string displayName)
		{
			this.displayName = displayName;
		}

		/// <summary>
		/// Отображаемое имя
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
		}
	}
}
