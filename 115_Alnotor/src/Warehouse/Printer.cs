/*
 * Holds one printer's settings as a business object and asks Windows Management Instrumentation
 * for a printer's driver name. Id, ConnectionString and PrinterName keep private fields and call
 * an empty virtual hook only when the new value differs, so a subclass reacts to real changes
 * only. The private serialization constructor restores just those three fields; DevModeData,
 * PrinterModel and DirPrintLabelImage keep their defaults on that path. PrinterInfo copies the two
 * printer values a label print needs and pairs them with a label name.
 */
#region Using directives

using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Management;

using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.Warehouse.Design;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// An object that encapsulates the data of a single printer.
	/// </summary>
	[EntityTypeAttribute(EntityTypeCode.Default)]
	[EntityBindAttribute("Alnotor.Warehouse.Printer")]
	[Guid("8be85222-48e2-42fe-ba23-ebbe69c0dcff")]
    [ProgId("Alnotor.Warehouse.Printer")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.PrinterDesigner, Alnotor.ZalvaVik.Design")]
	public class Printer : BusinessObject
	{
		#region [ Constructors ]

		/// <summary>
		/// Создает экземпляр принтера.
		/// </summary>
		public Printer()
		{
		}

        /// <summary>
        /// Copies the entries into a Hashtable so each field can test for its own key. A missing
        /// key leaves that field null, and "as string" also gives null when the converted value is
        /// not a string.
        /// </summary>
        private Printer(SerializationInfo info, StreamingContext context)
        {
            Hashtable values = new Hashtable();
            foreach (SerializationEntry entry in info)
            {
                values.Add(entry.Name, entry.Value);
            }

            // Id
            if (values.Contains("id")) this.id =
                    Convertion.Convert(values["id"], typeof(string)) as string;

            // ConnectionString
            if (values.Contains("connectionString")) this.connectionString =
                    Convertion.Convert(values["connectionString"], typeof(string)) as string;

            // PrinterName
            if (values.Contains("printerName")) this.printerName =
                    Convertion.Convert(values["printerName"], typeof(string)) as string;
        }

		#endregion
    #region [ Id ]

        private string id;

        /// <summary>
        /// PrimaryKey
        /// </summary>
        [Primary]
        public string Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    // Runs after the field is stored, so an override already sees the new value
                    // through Id. String != compares content, so setting "P1" over "P1" skips it,
                    // while "P2" over "P1" stores and calls it.
                    this.OnIdChanged();
                }
            }
        }

        protected virtual void OnIdChanged()
        {
        }

        #endregion


        #region [ ConnectionString ]

        private string connectionString;

        [Editor("Alnotor.Warehouse.Design.PrinterPathEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ConnectionString
        {
            get { return this.connectionString; }
            set
            {
                if (this.connectionString != value)
                {
                    this.connectionString = value;
                    this.OnConnectionStringChanged();
                }
            }
        }

        protected virtual void OnConnectionStringChanged()
        {
        }

        #endregion

        #region [ PrinterName ]

        public const string ImagePrinter = "Печать в изображение";

        private string printerName;

        public string PrinterName
        {
            get { return this.printerName; }
            set
            {
                if (this.printerName != value)
                {
                    this.printerName = value;
                    this.OnPrinterNameChanged();
                }
            }
        }

        protected virtual void OnPrinterNameChanged()
        {
        }

        #endregion

        #region [ DevModeData ]

        /// <summary>
        /// ComVisible(false) leaves this byte array out of the AutoDual COM interface. Unlike the
        /// properties above, it has no change hook.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.PrinterSettingEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.PrinterSettingTypeConverter, Alnotor.ZalvaVik.Design")]
        [ComVisible(false)]
        public byte[] DevModeData { get; set; }

        #endregion

        #region [ PrinterModel ]

        private string printerModel;

        /// <summary>
        /// Модель принтера.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.PrinterModelEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrinterModel
        {
            get { return this.printerModel; }
            set
            {
                // Assigns without comparing or notifying, unlike the setters above.
                this.printerModel = value;
            }
        }

        /// <summary>
        /// Каталог с изображениями этикеток.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.FolderNameEditor2, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DirPrintLabelImage { get; set; }

        /// <summary>
        /// Выполняет запрос для windows, получает информацию о драйвере принтера.
        /// </summary>
        /// <param name="printerName">Имя принтера в системе для идентификации.</param>
        /// <returns>Модель устройства.</returns>
        public static string GetPrinterModel(string printerName)
        {
            // Doubles backslashes and escapes single quotes so the name can sit inside the quoted
            // WQL literal; a null name becomes an empty string.
            string escapedName = (printerName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            // The leading % lets LIKE match any name ending in the given text, so "Office Label"
            // matches both "Office Label" and "\\srv\Office Label". An empty name matches every
            // printer.
            string filter = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", escapedName);
            using (var searcher = new ManagementObjectSearcher(filter))
            {
                using (var searcherResults = searcher.Get())
                {
                    // A ManagementException raised while enumerating is caught, and the method
                    // falls through to return null, as it does when nothing matches.
                    try
                    {
                        // Returns the DriverName of the first matching printer that has that
                        // property; later matches are not read.
                        foreach (ManagementObject oReturn in searcherResults)
                        {
                            foreach (PropertyData propertyData in oReturn.Properties)
                            {

                                if (propertyData.Name == "DriverName")
                                    return propertyData.Value as string;
                            }
                        }
                    }
                    catch (ManagementException)
                    {
                    }
                }
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Класс-аггрегатор, для минимального набора настроек для печати этикетки
    /// </summary>
    public class PrinterInfo
    {
        public PrinterInfo()
        {
        }
        /// <summary>
        /// Values are copied once here, so later edits to the printer do not reach this object. A
        /// null printer throws NullReferenceException.
        /// </summary>
        public PrinterInfo(Printer printer, string labelName)
        {
            ConnectionString = printer.ConnectionString;
            DirPrintLabelImage = printer.DirPrintLabelImage;
            LabelName = labelName;
        }
        public string ConnectionString { get; set; }
        public string DirPrintLabelImage { get; set; }
        public string LabelName { get; set; }
    }
}
