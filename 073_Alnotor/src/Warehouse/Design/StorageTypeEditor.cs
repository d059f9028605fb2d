/*
 * Property-grid editor for StorageType values, built on the shared EnumTypeEditor.
 */
using System.Drawing.Design;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class StorageTypeEditor : EnumTypeEditor
	{
		public StorageTypeEditor()
			:
			base(typeof(StorageType))
		{
		}
	}
}
