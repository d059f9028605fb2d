/*
 * Property-grid editor for StringConvertionType values, built on the shared EnumTypeEditor base.
 */
using System.Drawing.Design;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class StringConvertionTypeEditor : EnumTypeEditor
	{
		public StringConvertionTypeEditor() :
			base(typeof(StringConvertionType))
		{
		}
	}
}
