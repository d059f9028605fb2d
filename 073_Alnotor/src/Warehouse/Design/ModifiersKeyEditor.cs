/*
 * Supplies a fixed drop-down of four modifier names, ignoring the filter and building a new array
 * on each call.
 */
using System.Drawing.Design;


namespace Alnotor.Warehouse.Design
{
    internal class ModifiersKeyEditor : ListableValueEditor
    {

        public ModifiersKeyEditor()
            : base()
        { 
        }

        protected override object[] GetListValues(string filter)
        {
            var ret = new string[] { "None", "Shift", "Alt", "Control" };
            return ret;
        }

    }

}
