/*
 * Carries the settings for a VisualAction scene that selects a register setting. These are a
 * welcome text, the register, a selected-register value and an error value for the case where no
 * register is chosen. Each property only stores and returns its field.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Сцена выбора операции ККМ «Сбросить значения до дефолта» и «Выбрать ККМ».</summary>
	/// <group>Торговля</group>
	[Guid("F891E775-F837-4676-80DF-2856BB34C5F4")]
	[ProgId("Alnotor.Warehouse.CRSaleAction")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CRSelectTemplateAction : VisualAction
	{
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof (UITypeEditor))]
		public string WelcomeText
		{
            get { return welcomeText; }
            set { welcomeText = value; }
		}
		/// <summary>
		/// The default prompt text is kept here until replaced.
		/// </summary>
		private string welcomeText = "Настройки:";

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Register
        {
            get { return register; }
            set { register = value; }
        }
        private string register = "";

		/// <summary>
		/// Names a different design-time editor than WelcomeText and Register.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof (UITypeEditor))]
		public string SelectedCashRegister
		{
            get { return selectedCashRegister; }
            set { selectedCashRegister = value; }
		}
		/// <summary>
		/// The default is the literal text with braces; this class performs no substitution on it.
		/// </summary>
		private string selectedCashRegister = "{SelectedCashRegister}";

		public string ErrorCRNotSelected
		{
			get { return errorCRNotSelected; }
			set { errorCRNotSelected = value; }
		}
		/// <summary>
		/// Null until set, unlike the other fields here.
		/// </summary>
		private string errorCRNotSelected;

    }
}
