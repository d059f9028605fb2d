/*
 * Holds a printer mapping's five string values: warehouse Id, document type name, printer Id, user
 * name and label name. The first four setters store a value only when it differs and then call an
 * empty virtual hook; LabelName has no hook. The private serialization constructor restores all
 * five fields by key. ComVisible(false) keeps the class out of COM even though it declares a
 * ProgId and an AutoDual class interface.
 */
#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.Warehouse.Design;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// An object that encapsulates the data of a single printer mapping.
	/// </summary>
	[EntityTypeAttribute(EntityTypeCode.Default)]
	[EntityBindAttribute("Alnotor.Warehouse.PrinterMapping")]
	[Guid("ab1bf3b1-e357-4dd3-9975-286244603e83")]
    [ComVisible(false)]
    [ProgId("Alnotor.Warehouse.PrinterMapping")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class PrinterMapping : BusinessObject
	{
		#region [ Constructors ]

		/// <summary>
		/// Создает экземпляр сопоставления принтера.
		/// </summary>
		public PrinterMapping()
		{
		}

        /// <summary>
        /// Gathers the entries into a Hashtable so each field can check for its key. A missing key
        /// leaves that field null, and a converted value that is not a string also becomes null
        /// through "as string".
        /// </summary>
        private PrinterMapping(SerializationInfo info, StreamingContext context)
        {
            Hashtable values = new Hashtable();
            foreach (SerializationEntry entry in info)
            {
                values.Add(entry.Name, entry.Value);
            }

            // WarehouseId
            if (values.Contains("warehouseId")) this.warehouseId =
                    Convertion.Convert(values["warehouseId"], typeof(string)) as string;

            // DocumentTypeName
            if (values.Contains("documentTypeName")) this.documentTypeName =
                    Convertion.Convert(values["documentTypeName"], typeof(string)) as string;

            // PrinterId
            if (values.Contains("printerId")) this.printerId =
                    Convertion.Convert(values["printerId"], typeof(string)) as string;

            // UserName
            if (values.Contains("userName")) this.userName =
                    Convertion.Convert(values["userName"], typeof(string)) as string;

            // LabelName
            if (values.Contains("labelName")) this.labelName =
                    Convertion.Convert(values["labelName"], typeof(string)) as string;
        }

		#endregion

        #region [ WarehouseId ]

        private string warehouseId;

        /// <summary>
        /// Идентификатор склада.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.WarehouseSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.WarehouseTypeConverter, Alnotor.ZalvaVik.Design")]
        public string WarehouseId
        {
            get { return this.warehouseId; }
            set
            {
                // Comparison is ordinal, so setting the same warehouse Id again skips
                // OnWarehouseIdChanged.
                if (this.warehouseId != value)
                {
                    this.warehouseId = value;
                    this.OnWarehouseIdChanged();
                }
            }
        }

        /// <summary>
        /// Empty hook that runs after warehouseId is stored; an override sees the new value.
        /// </summary>
        protected virtual void OnWarehouseIdChanged()
        {
        }

        #endregion


        #region [ DocumentTypeName ]

        private string documentTypeName;

        /// <summary>
        /// The editor and converter are named by string and loaded from the design assembly when a
        /// designer asks for them. The stored value stays a plain string.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.DocTypeSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.DocumentTypeConverter, Alnotor.ZalvaVik.Design")]
        public string DocumentTypeName
        {
            get { return this.documentTypeName; }
            set
            {
                if (this.documentTypeName != value)
                {
                    this.documentTypeName = value;
                    this.OnDocumentTypeNameChanged();
                }
            }
        }

        protected virtual void OnDocumentTypeNameChanged()
        {
        }

        #endregion


        #region [ PrinterId ]

        private string printerId;

        /// <summary>
        /// Browsable(false) keeps this property out of property grids, so it gets no editor like
        /// the others.
        /// </summary>
        [Browsable(false)]
        public string PrinterId
        {
            get { return this.printerId; }
            set
            {
                if (this.printerId != value)
                {
                    this.printerId = value;
                    this.OnPrinterIdChanged();
                }
            }
        }

        protected virtual void OnPrinterIdChanged()
        {
        }

        #endregion


        #region [ UserName ]

        private string userName;

        [Editor("Alnotor.Warehouse.Design.UserSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string UserName
        {
            get { return this.userName; }
            set
            {
                // Comparison is case-sensitive, so "Admin" replacing "admin" counts as a change
                // and calls OnUserNameChanged.
                if (this.userName != value)
                {
                    this.userName = value;
                    this.OnUserNameChanged();
                }
            }
        }

        protected virtual void OnUserNameChanged()
        {
        }

        #endregion
        
        #region [ LabelName ]

        /// <summary>
        /// LabelName is read by the serialization constructor when its entry is present; otherwise
        /// it stays null after that path.
        /// </summary>
        private string labelName;


        /// <summary>
        /// Stores the value only when it differs and calls no hook, so an override cannot react to
        /// LabelName changes the way it can for the other properties.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.LabelNameEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string LabelName
        {
            get { return this.labelName; }
            set
            {
                if (this.labelName != value)
                {
                    this.labelName = value;
                }
            }
        }
        #endregion
    }
}
