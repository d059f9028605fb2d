/*
 * Holds the settings of a label-printing step as plain properties, with no printing logic of its
 * own. It stores the label name, the items to print, the printer, the copy count, an error-branch
 * action reference and two string collections. Design-time editors and converters are named by
 * assembly-qualified strings, so the design assembly is loaded only when a designer resolves them.
 * Setters store whatever they are given, without validation.
 */
using MultiLang;
using System;
using System.Drawing.Design;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using Alnotor.ComponentModel;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8AA-492", "Label printing")]
    [ml_DisplayGroup("BLL7-g-490", "Print")]
    [Icon("Action - Печать этикетки")]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.PrintLabelActionDesigner, Alnotor.ZalvaVik.Design")]
	[ServerHosted(true)]
	public class PrintLabelAction : Action
	{
		/// <summary>
		/// Exposed only through a getter, so callers fill this collection in place rather than
		/// replacing it. Nothing in this class pairs its entries with those of Values.
		/// </summary>
		private StringCollection keys = new StringCollection();
		private StringCollection values = new StringCollection(false);
		private string labelName = "";
		private string itemsForPrint = "";
		private string printer = "";
        /// <summary>
        /// Kept as text and defaulting to "1"; nothing here parses it or checks that it is a
        /// positive number.
        /// </summary>
        private string copies = "1";
        private string errorDirection = "";

		public PrintLabelAction()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection Keys
		{
			get
			{ 
				return keys;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection Values
		{
			get
			{ 
				return values;
			}
		}

		[Editor("Alnotor.Warehouse.Design.LabelNameEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string LabelName
		{
			get
			{ 
				return labelName;
			}
			set
			{ 
				labelName = value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ItemsForPrint
		{
			get
			{ 
				return itemsForPrint;
			}
			set
			{ 
				itemsForPrint = value;
			}
		}

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Printer
		{
			get
			{ 
				return printer;
			}
			set
			{ 
				printer = value;
			}
		}

		public string Copies
		{
			get
			{ 
				return copies;
			}
			set
			{ 
				copies = value;
			}
		}

        /// <summary>
        /// Holds a reference to another action as a string, chosen through the action-reference
        /// editor and converter named here.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection
        {
            get
            {
                return this.errorDirection;
            }
            set
            {
                this.errorDirection = value;
            }
        }
    }
}
