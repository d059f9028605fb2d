/*
 * Describes one table's definition: its name, its field definitions, and an ordered list of data
 * sources to search (Device, Server, Erp). The side and priority booleans are views over that
 * single ordered list, and ServerTable sets all of them together. The XML constructor reads
 * attributes and ignores any value it cannot parse. It builds the search order from an explicit
 * searchOrder string, from individual side flags, or from the serverTable flag. WriteObjectData
 * writes the side flags and the searchOrder string.
 */
using System;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;


namespace Alnotor.Warehouse
{
	[Alnotor.DataCollection.EntityTypeAttribute(Alnotor.DataCollection.EntityTypeCode.Object)]
	[Alnotor.DataCollection.EntityBindAttribute("Alnotor.Warehouse.DocumentTableInfo")]
	#region ComVisible attributes
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	[Alnotor.Warehouse.Design.DesignerAttribute("Alnotor.Warehouse.Design.DocumentTableInfoDesigner, Alnotor.ZalvaVik.Design")]
	public class DocumentTableInfo : BusinessObject, Alnotor.DataCollection.Xml.IXmlSelfSerializable
	{
		private string name = "";
		/// <summary>
		/// Caches the transliterated name. The Name setter resets it to null so it is computed
		/// again.
		/// </summary>
		private string _uni = null;
		private DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();
		private FieldInfoCollection fields = new FieldInfoCollection();
        private bool _isSQLTable = true;
		private string _multiColumnSearchIndexList = null;
		private string _strMethod;
		private int _nUpdatePeriod = 60;
		private bool autoExchangeDeviceOnUpdate = true;

		public DocumentTableInfo()
		{ }

		[ComVisible(false)]
		[XmlSerializableAttribute(XmlSerializationType.Attribute)]
		public string FilePath { get; set; }

		public string Name
		{
			get { return name; }
			set
			{
				// Any whitespace character makes the setter throw, so "My Table" is rejected. A
				// null value fails at testValue.Length and is never stored.
				string testValue = value;
				for (int i = 0; i < testValue.Length; i++)
				{
					char ch = testValue[i];
					if (Char.IsWhiteSpace(ch))
						throw new ArgumentException(MultiLang.TR.Translate("AZ6qfg-128", "The name must not contain spaces."));
				}
				name = value;
				_uni = null;
			}
		}

		public string Uni
		{
			get
			{
				// Computed from Name on first read and reused until Name is set again.
				if (_uni == null)
					_uni = System.Translit.GetBestTranslit(Name, null);
				return _uni;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool OnlyLocal { get; set; }

		[Browsable(false)]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ServerTable
		{
			get
			{
				return ServerSide;
			}
			set
			{
				// The calls run in a set order. For true on [Device]: Device is removed, giving
				// []; Server is added, giving [Server]; Erp is added; then the priority setter
				// runs. The getter reflects ServerSide only.
				DeviceSide = !value;
				ServerSide = value;			// ATTENTION: вызов DeviceSide отредактировал dataSearchOrder					
				ErpSide = value;
				ServerSearchPriority = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool ServerSide
		{
			// Each side flag is just membership of its mode in dataSearchOrder. Setting a flag
			// true adds the mode only if it is absent.
			get { return dataSearchOrder.Contains(DataSearchMode.Server); }
			set
			{
				if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
				else dataSearchOrder.Remove(DataSearchMode.Server);
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool ErpSide
		{
			get { return dataSearchOrder.Contains(DataSearchMode.Erp); }
			set
			{
				if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Erp);
				else dataSearchOrder.Remove(DataSearchMode.Erp);
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool DeviceSide
		{
			get { return dataSearchOrder.Contains(DataSearchMode.Device); }
			set
			{
				if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Device);
				else dataSearchOrder.Remove(DataSearchMode.Device);
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool ServerSearchPriority
		{
			get
			{
				// Returns false if neither Server nor Erp is present, and true if Device is
				// absent. Otherwise it returns whether the earlier of Server and Erp comes before
				// Device. For example, [Erp, Device] gives Server -1, Erp 0, Device 1; the index
				// becomes 0, and 0 < 1 gives true.
				int is_indx = dataSearchOrder.IndexOf(DataSearchMode.Server);
				int e_indx = dataSearchOrder.IndexOf(DataSearchMode.Erp);
				if (is_indx < 0 && e_indx < 0)
					return false;
				int dev_idx = dataSearchOrder.IndexOf(DataSearchMode.Device);
				if (dev_idx < 0)
					return true;
				is_indx = is_indx < 0 ? e_indx : is_indx;
				e_indx = e_indx < 0 ? is_indx : e_indx;
				is_indx = is_indx < e_indx ? is_indx : e_indx;
				return (is_indx < dev_idx);
			}
			set
			{
				// Only Server and Device are ever swapped, so Erp's position is never changed
				// here. A missing mode has index -1 in these comparisons.
				if (value && dataSearchOrder.IndexOf(DataSearchMode.Server) > dataSearchOrder.IndexOf(DataSearchMode.Device))
					dataSearchOrder.Swap(DataSearchMode.Device, DataSearchMode.Server);
				else if (!value && dataSearchOrder.IndexOf(DataSearchMode.Server) < dataSearchOrder.IndexOf(DataSearchMode.Device))
					dataSearchOrder.Swap(DataSearchMode.Server, DataSearchMode.Device);
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.DataSearchOrderConverter, Alnotor.ZalvaVik.Design")]
		[Editor("Alnotor.Warehouse.Design.DataSearchOrderEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public DataSearchModeCollection SearchOrder
		{
			get { return dataSearchOrder; }
		}

		[Browsable(false)]
		public FieldInfoCollection Fields
		{
			get { return fields; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsSQLTable 
        {
            get { return _isSQLTable; }
            set { _isSQLTable = value; }
        }

        public string MultiColumnSearchIndexList 
		{
			get { return _multiColumnSearchIndexList; }
			set { _multiColumnSearchIndexList = value; }
		}

		public string Method
		{
			get { return _strMethod; }
			set { _strMethod = value; }
		}

		public int UpdatePeriod
		{
			get { return _nUpdatePeriod; }
			set { _nUpdatePeriod = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoExchangeDeviceOnUpdate
		{
			get { return autoExchangeDeviceOnUpdate; }
			set { autoExchangeDeviceOnUpdate = value; }
		}

		#region Alnotor.DataCollection.Xml.IXmlSelfSerializable

		public DocumentTableInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: this()
		{
			// Written straight to the field, so the whitespace check in the Name setter does not
			// run during loading.
			name = formater.ReadAttribute(schema, "name", false);

			string attrValue;
			string searchOrder = "";
			bool deviceSide = false;
			bool serverSide = false;
			bool erpSide = false;
			bool serverSearchPriority = false;
			// Becomes true only when serverSide, deviceSide or erpSide parses. onlyLocal and
			// serverSearchPriority do not count.
			bool sidesSpecified = false;

			attrValue = formater.ReadAttribute(schema, "serverSide", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					serverSide = Convert.ToBoolean(attrValue);
					sidesSpecified = true;
				}
				catch { }
			}

			attrValue = formater.ReadAttribute(schema, "deviceSide", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					deviceSide = Convert.ToBoolean(attrValue);
					sidesSpecified = true;
				}
				catch { }
			}

			attrValue = formater.ReadAttribute(schema, "erpSide", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					erpSide = Convert.ToBoolean(attrValue);
					sidesSpecified = true;
				}
				catch { }
			}

			attrValue = formater.ReadAttribute(schema, "onlyLocal", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					OnlyLocal = Convert.ToBoolean(attrValue);
				}
				catch { }
			}

			attrValue = formater.ReadAttribute(schema, "serverSearchPriority", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					serverSearchPriority = Convert.ToBoolean(attrValue);
				}
				catch { }
			}

			searchOrder = formater.ReadAttribute(schema, "searchOrder", false);

			if (!sidesSpecified)
			{
				// Starts from the ServerTable default of true, and a parsable serverTable
				// attribute then overrides it. Both steps change dataSearchOrder through the side
				// properties.
				ServerTable = true;
				attrValue = formater.ReadAttribute(schema, "serverTable", false);
				if (!string.IsNullOrEmpty(attrValue))
				{
					try
					{
						ServerTable = Convert.ToBoolean(attrValue);
					}
					catch { }
				}
			}

			attrValue = formater.ReadAttribute(schema, "updatePeriod", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					_nUpdatePeriod = Convert.ToInt32(attrValue);
				}
				catch { }
			}

			attrValue = formater.ReadAttribute(schema, "isSQLTable", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					_isSQLTable = Convert.ToBoolean(attrValue);
				}
				catch { }
			}
			else
				_isSQLTable = false;

			attrValue = formater.ReadAttribute(schema, "autoExchangeDeviceOnUpdate", false);
			if (!string.IsNullOrEmpty(attrValue))
			{
				try
				{
					autoExchangeDeviceOnUpdate = Convert.ToBoolean(attrValue);
				}
				catch { }
			}

			_multiColumnSearchIndexList = formater.ReadAttribute(schema, "multiColumnSearchIndexList", false);
			_strMethod = formater.ReadAttribute(schema, "method", false);

			fields = formater.ReadNode(this, schema, "Fields", false) as FieldInfoCollection;
			// A missing Fields node becomes an empty collection, so Fields is never null after
			// loading.
			if (fields == null)
				fields = new FieldInfoCollection();

			// A non-empty searchOrder wins. Otherwise the order is rebuilt from the flags when
			// side flags were given or serverTable is absent. For example, deviceSide, serverSide,
			// serverSearchPriority and erpSide all true give [Server, Device, Erp]; without
			// priority they give [Device, Server, Erp]. With no side attributes and no
			// serverTable, all flags are false, so the list ends up empty.
			if (!string.IsNullOrEmpty(searchOrder))
			{
				dataSearchOrder = DataSearchModeCollection.FromString(searchOrder);
			}
			else if (sidesSpecified || string.IsNullOrEmpty(formater.ReadAttribute(schema, "serverTable", false)))
			{
				dataSearchOrder.Clear();
				if (deviceSide)
				{
					if (serverSide && serverSearchPriority)
						dataSearchOrder.Add(DataSearchMode.Server);
					dataSearchOrder.Add(DataSearchMode.Device);
				}
				if (serverSide)
					dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
				if (erpSide)
					dataSearchOrder.Add(DataSearchMode.Erp);
			}
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "name", name, false);
			// Both the individual flags and, when the list is non-empty, searchOrder are written,
			// so reading back goes through the searchOrder branch. serverTable is never written.
			formater.WriteAttribute(schema, "serverSide", ServerSide, false);
			formater.WriteAttribute(schema, "deviceSide", DeviceSide, false);
			formater.WriteAttribute(schema, "erpSide", ErpSide, false);
			formater.WriteAttribute(schema, "serverSearchPriority", ServerSearchPriority, false);
			if (SearchOrder.Count > 0)
				formater.WriteAttribute(schema, "searchOrder", SearchOrder.ToString(), false);
			formater.WriteAttribute(schema, "onlyLocal", OnlyLocal, false);
			formater.WriteAttribute(schema, "updatePeriod", _nUpdatePeriod, false);
			formater.WriteAttribute(schema, "isSQLTable", _isSQLTable, true);
			formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", autoExchangeDeviceOnUpdate, false);
			formater.WriteAttribute(schema, "multiColumnSearchIndexList", _multiColumnSearchIndexList, false);
			formater.WriteAttribute(schema, "method", _strMethod, false);
			formater.WriteNode(schema, "Fields", fields, false);
		}

		#endregion
	}
}
