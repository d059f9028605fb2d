/*
 * Designer-visible action that holds settings for choosing an error from a list or by a scanned
 * barcode: a prompt, a message for an unknown barcode, and an automatic mode with a preset error
 * id. The shown code only stores these values and applies none of them.
 */
using System.Runtime.InteropServices;
using Alnotor.DataCollection;


namespace Alnotor.Warehouse
{

    [ProgId("Alnotor.Warehouse.ErrorAddAction")]
    [Guid("b5857bd0-f1d3-4d24-9768-36451f62c4b1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    
    [Design.Icon("Action - Выбор ошибки")]
    [Design.DisplayTypeName("Выбор ошибки")]
    
    public class ErrorAddAction : VisualAction
    {
        public ErrorAddAction()
        {
        }

        string welcomeText = "Выберите ошибку из списка отсканируйте штрихкод:";
        string notFoundErrorText = "не найдена";
        /// <summary>
        /// The editor is named by an assembly-qualified string, so the design assembly is loaded by
        /// name only when the property is edited.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
                        typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string NotFoundErrorText
        {
            get { return notFoundErrorText; }
            set { notFoundErrorText = value; }
        }

		/// <summary>
		/// Off by default; the converter, also named by string, controls how the flag is shown and
		/// parsed at design time.
		/// </summary>
		bool automatic = false;
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Automatic
		{
			get { return automatic; }
			set { automatic = value; }
		}

		/// <summary>
		/// Starts as an empty string, not null, so readers need no null check until a caller
		/// assigns null.
		/// </summary>
		string autoErrorId = "";
		public string AutoErrorId
		{
			get { return autoErrorId; }
			set { autoErrorId = value; }
		}
    }

}
