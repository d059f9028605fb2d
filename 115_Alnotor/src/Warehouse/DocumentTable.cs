/*
 * Holds a named table of rows inside a document. The constructor hands the table to its own row
 * collection. The owning document is attached later through InternalSetDocument. A single static
 * reflector is shared by every table and supplies property descriptions; until one is assigned,
 * GetProperties returns null.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[DataCollection.EntityTypeAttribute(DataCollection.EntityTypeCode.Object)]
	#region ComVisible attributes
	[Guid("5C2AAA6C-3E8E-4876-A1AA-FCE92F744120")]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.Table")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	[DataCollection.EntityBindAttribute("Alnotor.Warehouse.DocumentTable")]
	public partial class DocumentTable : BusinessObject
	{
		private Document document;

		public DocumentTable()
		{
			this.rows.InternalSetDocumentTable(this);
		}

		private string version = "";
		[ComVisible(false)]
		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		[ComVisible(false)]
		public void NewVersion()
		{
			// Each call replaces the version with a new GUID string, so two calls never leave the
			// same value.
			version = System.Guid.NewGuid().ToString();
		}

		public Document Document
		{
			get { return document; }
		}

		internal void InternalSetDocument(Document document)
		{
			this.document = document;
		}

		private string name = null;

		public string Name
		{
			get
			{
				return name == null ? "" : name;
			}
			set
			{
				name = value;
				// Null and empty input are both stored as null. The getter then returns "", so
				// callers never see null.
				name = ((name == null) || (name.Length == 0)) ? null : name;
			}
		}

		[Browsable(false)]
		public string ReadonlyName
		{
			get { return Name; }
		}

		private RowCollection rows = new RowCollection();

		public RowCollection Rows
		{
			get { return rows; }
		}

		public int RowsCount
		{
			get { return rows.Count; }
		}

		/// <summary>
		/// Static, so assigning it changes the property descriptions for every DocumentTable at
		/// once.
		/// </summary>
		private static IReflector reflector = null;

		public static IReflector Reflector
		{
			get { return DocumentTable.reflector; }
			set { DocumentTable.reflector = value; }
		}

		public PropertyDescriptorCollection GetProperties()
		{
			if(DocumentTable.reflector == null)
				return null;
				
			return DocumentTable.reflector.GetProperties(this);
		}
	}
}
