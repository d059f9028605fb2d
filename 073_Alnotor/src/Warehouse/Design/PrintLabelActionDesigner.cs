/*
 * Designer for a PrintLabelAction. It stores parameters as two parallel lists, Keys and Values,
 * and this designer shows them in the grid as one dictionary property. The getter pairs the lists
 * by index into a Hashtable, and the setter splits an edited dictionary back into both lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;


namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class PrintLabelActionDesigner: ActionDesignerBase
	{
		public PrintLabelActionDesigner(PrintLabelAction action, EnvironmentHost host) : base(action, host)
		{
		}

        public PrintLabelAction PrintLabelAction
		{
            get { return this.Component as PrintLabelAction; }
		}

		public System.Collections.IDictionary Parameters
		{
			get 
			{
                // Pairs only up to the shorter list: with 3 keys and 2 values the result has 2
                // entries and the third key is left out.
                int N = Math.Min(this.PrintLabelAction.Keys.Count, this.PrintLabelAction.Values.Count);
                // A Hashtable is built fresh on each read, so edits to the returned dictionary do
                // not reach the action until it is assigned back through the setter.
                System.Collections.Hashtable result = new System.Collections.Hashtable();
                for (int i = 0; i < N; i++)
                {
                    // Hashtable.Add throws on a repeated or null key.
                    result.Add(this.PrintLabelAction.Keys[i],this.PrintLabelAction.Values[i]);
                }
                return result;

			}
			set
			{
				try
				{
                    // Both lists are cleared before the null check, so assigning null leaves the
                    // action with no parameters.
                    this.PrintLabelAction.Keys.Clear();
                    this.PrintLabelAction.Values.Clear();

                    if (value == null) return;
                    // Keys and Values are copied in two separate passes. Pairs stay aligned only
                    // while value.Keys and value.Values enumerate in matching order, which
                    // Hashtable guarantees.
                    foreach (string key in value.Keys)
                    {
                        this.PrintLabelAction.Keys.Add(key);
                    }

                    foreach (string val in value.Values)
                    {
                        this.PrintLabelAction.Values.Add(val);
                    }
				}
				catch(Exception ex)
				{
					Log.Write(ex);
					MessageBox.Show(string.Format(MultiLang.TR.Translate("BLIXyA-1810", "Failed to fill the button collection. Error: {0}."), ex.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Hides the raw parallel lists and adds Parameters, edited with a dictionary editor whose
		/// string entries can be edited.
		/// </summary>
		public override void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
            base.FilterProperties(properties);

            PropertyDescriptor pd0 = properties["Keys"];
            if (pd0 != null)
            {
                properties.Remove(pd0);
            }
            PropertyDescriptor pd1 = properties["Values"];
            if (pd1 != null)
            {
                properties.Remove(pd1);
            }

            EnvPropertyDescriptor pdNew0 = new EnvPropertyDescriptor(this, "Parameters", "Parameters", 
                new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(DictionaryEditorStringEditable), typeof(UITypeEditor)),
								  new System.ComponentModel.TypeConverterAttribute(typeof(CollectionTypeConverter)) }); 

            properties.Add(pdNew0);
		}
	}
}
