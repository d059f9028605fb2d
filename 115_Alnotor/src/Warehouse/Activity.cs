/*
 * Abstract COM-exposed base for activities: it stores a name, calls an overridable hook when the
 * name changes, and leaves the action collection to subclasses.
 */
using System;
using Alnotor.Common;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Базовый класс для активностей.
	/// </summary>
	[Guid("3EEABBDE-7C89-4E45-BCC5-C3D1CB5A5A62")]
	[ProgId("Alnotor.Warehouse.Activity")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class Activity
	{
		[Primary]
		[LocalizedName("Name", "")]
		[LocalizedName("Name", "ru-RU")]
		[Summary("Уникальное имя активности.", "")]

		public virtual string Name
		{
			get { return name; }
			set
			{
				// Setting an equal string skips the hook, so OnNameChanged runs only on a real
				// change.
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}

		public abstract ActionCollection Actions { get; }

		#region internals

		/// <summary>
		/// Does nothing here; it is called after the field already holds the new name.
		/// </summary>
		protected virtual void OnNameChanged()
		{ }

		private string name;
		#endregion

	}
}
