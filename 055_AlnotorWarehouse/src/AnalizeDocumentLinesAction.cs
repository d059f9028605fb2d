/*
 * Holds the settings of a document-line analysis action: two document queries and the name of the
 * session variable for the found line. The action does no work itself. Both queries are created
 * with the action and exposed read-only, so callers and the XML serializer edit them in place
 * rather than replacing them.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

using Alnotor.Parsing;


namespace Alnotor.Warehouse
{
	[Guid("A4857DD3-4F27-45e5-8899-9DA61B16638D")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.AnalizeDocumentLinesAction")]
	public class AnalizeDocumentLinesAction : Action
	{
		/// <summary>
		/// Created once per action and never reassigned, so the XmlSerializable object property
		/// DeclaredQuery always reads and fills this same instance.
		/// </summary>
		DocumentQuery declaredQuery = new DocumentQuery();
		DocumentQuery currentQuery = new DocumentQuery();
		string sessionVariable = "SelectedLines";
		
		public AnalizeDocumentLinesAction()
		{
		}

		 /// <summary>
		 /// Test query to print declared items 
		 /// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Object)]
		public DocumentQuery DeclaredQuery
		{
			get { return this.declaredQuery; }
		}

		/// <summary>
		/// Test query for current products
		/// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Object)]
		public DocumentQuery CurrentQuery
		{
			get { return this.currentQuery; }
		}

		/// <summary>
		/// Session variable to store found document line
		/// </summary>
		public string SessionVariable
		{
			get { return this.sessionVariable; }
			set { this.sessionVariable = value; }
		}

	}
}
