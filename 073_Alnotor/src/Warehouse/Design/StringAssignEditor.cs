/*
 * String editor preset with assignEditMode and removeFigures both switched on.
 */
namespace Alnotor.Warehouse.Design
{
	class StringAssignEditor : StringEditor
	{
		public StringAssignEditor() : base()
		{
			this.assignEditMode = true;
			this.removeFigures = true;
		}
	}
}
