/*
 * Links a warehouse id, document type name and user name to a printer id, with a label name kept
 * alongside. Serialization is hand-written: only non-null warehouseId, documentTypeName, printerId
 * and userName are written, and the private constructor reads back just the keys that are present.
 * LabelName is neither written nor read, so after deserialization it holds its initial empty
 * string.
 */
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	using System;

	[EntityBind("Alnotor.Warehouse.PrinterMapping")]
    [Summary("Логическая привязка принтера. Используется при выборе принтера на котором будет отпечатана этикетка при запросе из терминала", "")]
    [Guid("ab1bf3b1-e357-4dd3-9975-286244603e83")]
    [ProgId("Alnotor.Warehouse.PrinterMapping")]
    [LocalizedName("PrinterMapping", "")]
    [EntityType(EntityTypeCode.Entity)]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PrinterMapping : System.Runtime.Serialization.ISerializable
    {
    	public PrinterMapping()
    	{
    	}

    	private PrinterMapping(System.Runtime.Serialization.SerializationInfo info,
    		System.Runtime.Serialization.StreamingContext context)
    	{
    		// Entries go through a Hashtable so each optional key can be checked with Contains.
    		// Absent keys leave their field null.
    		System.Collections.Hashtable values = new System.Collections.Hashtable();
    		foreach (System.Runtime.Serialization.SerializationEntry entry in info)
    		{
    			values.Add(entry.Name, entry.Value);
    		}
    		// Each value goes through Convertion.Convert to string and then an as cast, so any
    		// result that is not a string ends up null.
    		if (values.Contains("warehouseId"))
    		{
    			this.warehouseId =
    				Alnotor.DataCollection.Convertion.Convert(values["warehouseId"], typeof (string)) as string;
    		}
    		if (values.Contains("documentTypeName"))
    		{
    			this.documentTypeName =
    				Alnotor.DataCollection.Convertion.Convert(values["documentTypeName"], typeof (string)) as string;
    		}
    		if (values.Contains("printerId"))
    		{
    			this.printerId =
    				Alnotor.DataCollection.Convertion.Convert(values["printerId"], typeof (string)) as string;
    		}
    		if (values.Contains("userName"))
    		{
    			this.userName = Alnotor.DataCollection.Convertion.Convert(values["userName"], typeof (string)) as string;
    		}
    	}

    	[LocalizedName("WarehouseId", "")]
    	[Summary("Идентификатор склада.", "")]
    	public string WarehouseId
    	{
    		get { return this.warehouseId; }
    		set
    		{
    			// The hook fires only on a real change by ordinal comparison, so reassigning the
    			// same warehouse id does nothing.
    			if (this.warehouseId != value)
    			{
    				this.warehouseId = value;
    				this.OnWarehouseIdChanged();
    			}
    		}
    	}

    	/// <summary>
    	/// Empty virtual hook, called after the field is updated. The other three hooks follow the
    	/// same pattern.
    	/// </summary>
    	protected virtual void OnWarehouseIdChanged()
    	{
    	}

    	private string warehouseId;

    	[LocalizedName("DocumentTypeName", "")]
    	[Summary("Имя типа документа.", "")]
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

    	private string documentTypeName;

    	[LocalizedName("PrinterId", "")]
    	[Summary("Идентификатор принтера.", "")]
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

    	private string printerId;

    	[LocalizedName("UserName", "")]
    	[Summary("Имя пользователя.", "")]
    	public string UserName
    	{
    		get { return this.userName; }
    		set
    		{
    			if (this.userName != value)
    			{
    				this.userName = value;
    				this.OnUserNameChanged();
    			}
    		}
    	}

    	/// <summary>
    	/// Unlike the other properties, LabelName has no change check or hook. Its initializer
    	/// makes it start as an empty string rather than null on every instance, including
    	/// deserialized ones.
    	/// </summary>
    	public string LabelName
        {
            get { return this.labelName; }
            set { this.labelName = value; }
        }

        private string labelName = "";

    	protected virtual void OnUserNameChanged()
    	{
    	}

    	private string userName;

    	void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info,
    		System.Runtime.Serialization.StreamingContext context)
    	{
    		// Null values are skipped rather than written as null, so the reading constructor
    		// finds no key for them.
    		if (this.warehouseId != null)
    		{
    			info.AddValue("warehouseId", this.warehouseId);
    		}
    		if (this.documentTypeName != null)
    		{
    			info.AddValue("documentTypeName", this.documentTypeName);
    		}
    		if (this.printerId != null)
    		{
    			info.AddValue("printerId", this.printerId);
    		}
    		if (this.userName != null)
    		{
    			info.AddValue("userName", this.userName);
    		}
    	}

        
    }
}
