/*
 * Settings holder for a search for a single RFID tag in range: display template, target variable,
 * read command, power percentage and trigger mode. It has no runtime logic of its own. Its
 * properties name their design-time editor, and for the trigger mode a type converter, as type
 * strings rather than type references.
 */
using System.Runtime.InteropServices;
using Alnotor.Execution;
using System.ComponentModel;
using MelleVia;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Поиск метка (должна быть единственная в радиусе действия) и вывод информации по ней
	/// </summary>
	[Guid("5054F6D7-FBF1-46b4-B519-D812DA83573D"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.RfidAction")]
	public class RfidSearchAction : VisualAction
	{
		public RfidSearchAction() 
		{
			// An auto-property defaults to false, so the constructor turns the read-tag signal on
			// for every new instance.
			this.PlayReadTagSignal = true;
		}

		private string welcomeText = "{ScannedTag.TagId==\"\":нет метки;TagId:{ScannedTag.TagId}}";
		// используемый класс должен наследоваться от UITypeEditor
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}

        private string scannedTag = "{ScannedTag}";
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ScannedTag
        {
            get { return this.scannedTag; }
            set { this.scannedTag = value; }
        }

		// свойство будет представлено как строковое поле специального редактора
		private string rfidCommand = "READ tagid";
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string RfidCommand
		{
			get { return rfidCommand; }
			set { rfidCommand = value; }
		}

		// свойство будет представлено как строковое поле специального редактора
		private string powerValue = "100";// %
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string PowerValue
		{
			get { return powerValue; }
			set { powerValue = value; }
		}

	    /// <summary>
	    /// The enum is edited in the designer through an editor and a string-based converter, both
	    /// named by type string.
	    /// </summary>
	    [Editor("Alnotor.Warehouse.Design.EnumTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design")]
	    public RfidTriggerMode TriggerMode { get; set; }

        public bool PlayReadTagSignal { get; set; }
    }
}
