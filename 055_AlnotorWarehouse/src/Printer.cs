/*
 * Describes a printer by id, connection string, name, saved device-mode bytes, model and
 * label-image folder, and serializes it by hand. GetObjectData writes only non-null values and the
 * private constructor restores only the keys it finds, so a null field comes back as null. The Id,
 * ConnectionString and PrinterName setters call an empty virtual hook only when the value actually
 * changes, which gives subclasses a place to react. PrinterInfo copies the connection string and
 * label-image folder from a Printer and pairs them with a label name.
 */
using System.Resources;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	using System;

	[EntityBind("Alnotor.Warehouse.Printer")]
    [Summary("Принтер", "")]
    [Guid("8be85222-48e2-42fe-ba23-ebbe69c0dcff")]
    [ProgId("Alnotor.Warehouse.Printer")]
    [LocalizedName("Printer", "")]
    [EntityType(EntityTypeCode.Entity)]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.PrinterDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
    public class Printer : System.Runtime.Serialization.ISerializable
    {
    	public Printer()
    	{
    	}

    	private Printer(System.Runtime.Serialization.SerializationInfo info,
    		System.Runtime.Serialization.StreamingContext context)
    	{
    		// Copies every entry into a Hashtable first so each known key can be tested with
    		// Contains. Keys that are not present leave their field null.
    		System.Collections.Hashtable values = new System.Collections.Hashtable();
    		foreach (System.Runtime.Serialization.SerializationEntry entry in info)
    		{
    			values.Add(entry.Name, entry.Value);
    		}
    		if (values.Contains("id"))
    		{
    			this.id = Alnotor.DataCollection.Convertion.Convert(values["id"], typeof (string)) as string;
    		}
    		if (values.Contains("connectionString"))
    		{
    			this.connectionString =
    				Alnotor.DataCollection.Convertion.Convert(values["connectionString"], typeof (string)) as string;
    		}
    		if (values.Contains("printerName"))
    		{
    			this.printerName = Alnotor.DataCollection.Convertion.Convert(values["printerName"], typeof (string)) as string;
    		}
    		// Read with an as cast instead of Convertion, so a stored value that is not a byte
    		// array becomes null.
    		if (values.Contains("devModeData"))
    		{
    			this.DevModeData = values["devModeData"] as byte[];
    		}
    		if (values.Contains("printerModel"))
    		{
    			this.PrinterModel = Alnotor.DataCollection.Convertion.Convert(values["printerModel"], typeof (string)) as string;
    		}
    		if (values.Contains("dirPrintLabelImage"))
    		{
    			this.DirPrintLabelImage =
    				Alnotor.DataCollection.Convertion.Convert(values["dirPrintLabelImage"], typeof (string)) as string;
    		}
    	}

    	[LocalizedName("Id", "")]
    	[Summary("Уникальный идентификатор принтера.", "")]
    	[Primary()]
    	public string Id
    	{
    		get { return this.id; }
    		set
    		{
    			// Uses ordinal string comparison, so setting the same id again, or null over null,
    			// skips OnIdChanged.
    			if (this.id != value)
    			{
    				this.id = value;
    				this.OnIdChanged();
    			}
    		}
    	}

    	/// <summary>
    	/// Empty by default. Overrides run after the new id is stored, so they see the updated
    	/// value.
    	/// </summary>
    	protected virtual void OnIdChanged()
    	{
    	}

    	private string id;

        [LocalizedName("ConnectionString", "")]
        [Summary("Адрес принтера.", "")]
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

    	private string connectionString;

        [LocalizedName("PrinterName", "")]
        [Summary("Имя принтера.", "")]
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

        [LocalizedName("DevModeData", "")]
        [Summary("Установки принтера.", "")]
        public byte[] DevModeData { get; set; }
        /// <summary>
        /// PrinterModel and DirPrintLabelImage, like DevModeData, are plain auto-properties with no
        /// change hook, so setting them raises no notification.
        /// </summary>
        public string PrinterModel { get; set; }
        public string DirPrintLabelImage { get; set; }

        protected virtual void OnPrinterNameChanged()
    	{
    	}

    	private string printerName;

    	void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info,
    		System.Runtime.Serialization.StreamingContext context)
    	{
    		// Each value is added only when it is non-null, so the reading constructor finds no
    		// key for it and leaves the field null.
    		if (this.id != null)
    		{
    			info.AddValue("id", this.id);
    		}
    		if (this.connectionString != null)
    		{
    			info.AddValue("connectionString", this.connectionString);
    		}
    		if (this.printerName != null)
    		{
    			info.AddValue("printerName", this.printerName);
    		}
    		if (this.DevModeData != null)
    		{
    			info.AddValue("devModeData", this.DevModeData);
    		}
    		if (this.PrinterModel != null)
    		{
    			info.AddValue("printerModel", this.PrinterModel);
    		}
    		if (this.DirPrintLabelImage != null)
    		{
    			info.AddValue("dirPrintLabelImage", this.DirPrintLabelImage);
    		}
    	}

        public const string ImagePrinter = "Печать в изображение";
    }

    public class PrinterInfo
    {
        public PrinterInfo()
        {
        }

        /// <summary>
        /// Takes neither the printer name nor the id. A null printer throws NullReferenceException
        /// on the first property read.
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
