using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Jallaza.Printing
{
	/// <summary>
	/// The extension's members the client's loader (EnvironmentExtManager) calls, in no part; written from the
	/// interface and the part's own builders: Initialize makes the operation and the two document types (the main
	/// flow's and the print flow's); the loader adds them to the client's environment. Both types take their name from
	/// the hidden string table, so the collection refuses the second as a repeated name.
	/// </summary>
	public partial class SolnoRixConfiguration
	{
		DocumentTypeCollection documentTypes;
		OperationCollection operations;

		public void Initialize()
		{
			InitializeOperations();
			documentTypes = new DocumentTypeCollection();
			AddDocumentType(documentTypes, CreateDocumentType());
			AddDocumentType(documentTypes, CreatePrintDocumentType());
		}

		public string ExtensionUid
		{
			get { return GetType().FullName; }
		}

		public string ExtensionName
		{
			get { return GetType().Name; }
		}

		public Version Version
		{
			get { return GetType().Assembly.GetName().Version; }
		}

		/// <summary> Protected: the client loads it only with its signature file (none ships; the check stays in force). </summary>
		public bool Protected
		{
			get { return true; }
		}

		public DocumentTypeCollection DocumentTypes
		{
			get { return documentTypes; }
		}

		public OperationCollection Operations
		{
			get { return operations; }
		}

		public void OnInitBase()
		{
		}

		public void OnBeforeInitBase()
		{
		}
	}
}
