/*
 * A business object that stands for something that was not found and prints its name in that
 * message.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
    /// Объект, показывающий, что физический объект не был найден.
	/// </summary>
	[Guid("3A599912-458E-4a19-AD52-64EA6702AD34"), ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.NotFoundObject")]
	public class NotFoundObject : BusinessObject
	{
		/// <summary>
		/// Defaults to "", so the parameterless instance prints "{объект '' не найден}".
		/// </summary>
		string name = "";

		public NotFoundObject ()
		{
		}

        public NotFoundObject(string name)
        {
            this.name = name;
        }

		public override string ToString ()
		{
			// Doubled braces are literal braces in String.Format, so name "X" gives "{объект 'X'
			// не найден}".
			return String.Format("{{объект '{0}' не найден}}", this.name);
		}
	}
}
