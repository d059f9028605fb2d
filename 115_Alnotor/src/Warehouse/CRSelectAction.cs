/*
 * Holds the settings of an on-screen step where a register is chosen: the prompt text and the
 * value that stands for the selected register.
 */
using Alnotor.Warehouse.Design;
using MultiLang;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Common;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayGroup("BMG4ow-839", "POS"), // cash register $NON-NLS-1$
	ml_DisplayTypeName("BMG42w-848", "POS: selection")] // cash register $NON-NLS-1$
	public class CRSelectAction : VisualAction
	{
		/// <summary>
		/// TR.Translate runs in the field initializer, so the prompt text is fixed when each
		/// instance is created.
		/// </summary>
		string welcomeText = TR.Translate("AZA2iw-27", "Select a CMC:"); // ML>> AZA2iw-27, "Select a CMC:", Select a CMC:
		/// <summary>
		/// Defaults to a braced token, which the designer shows through a text editor that does not
		/// allow editing.
		/// </summary>
		string selectedCR = "{SelectedCashRegister}";


		public CRSelectAction()
		{
		}



		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WelcomeText
		{
			get
			{
				return welcomeText;
			}
			set
			{
				welcomeText = value;
			}
		}


		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string SelectedCashRegister
		{
			get
			{
				return selectedCR;
			}
			set
			{
				selectedCR = value;
			}
		}
	}
}
