/*
 * String editor preset that switches on removeFigures and singleLineMode.
 */
namespace Alnotor.Warehouse.Design
{
	class StringConditionEditor : StringEditor
	{
        public StringConditionEditor()
            : base()
        {
            this.removeFigures = true;
            this.singleLineMode = true;
        }
	}
}
