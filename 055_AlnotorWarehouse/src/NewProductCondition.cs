/*
 * Condition that names where the document's item list comes from, given as a resource path in
 * braces.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[Guid("75B59655-FFCF-4129-9DDB-111781B8303D")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.NewProductCondition")]

	public class NewProductCondition : Condition 
	{
		/// <summary>
		/// Default path; the setter accepts any string, null included, with no check of the brace
		/// form.
		/// </summary>
		string documentItems = "{Document.DeclaredItems}";
		 
		public NewProductCondition() 
		{
		}

		/// <summary>
		/// Document items list resource path e.g. {Document.DeclaredItems}
		/// </summary>
		public string DocumentItems
		{
			get { return this.documentItems; }
			set { this.documentItems = value; }
		}


	}
}
