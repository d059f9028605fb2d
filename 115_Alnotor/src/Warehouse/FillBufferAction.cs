/*
 * Holds the settings of a server-hosted action that works with a named buffer: whether quantity is
 * checked, whether to fill with remains, which field names to compare, whether lines are combined,
 * and the message and target action for each of two error cases, a quantity too large and a
 * product not in the document. UseSelectedLine is kept only as a view over OverrideDeclared and is
 * hidden from the property grid, so OverrideDeclared is the setting the designer edits.
 */
using System;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Design;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG5hA-856", "Buffer add line")]
	[Icon(@"Action - Занесение данных в буфер")]
	[ml_DisplayGroup("BMGxXQ-811", "Working with a document")]
	[Alnotor.ComponentModel.ServerHosted( true )]
	public class FillBufferAction : Action
	{
		public FillBufferAction()	
		{
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool CheckQuantity
		{
			get { return checkQuantity; }
			set { checkQuantity = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool FillWithRemains
		{
			get { return fillWithRemains; }
			set { fillWithRemains = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ErrorQuantityMessage
		{
			get { return errorQuantityMessage; }
			set { errorQuantityMessage = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string NoProductInDocumentMessage
		{
			get { return noProductInDocumentMessage; }
			set { noProductInDocumentMessage = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool IgnoreFieldsInDocument
		{
			get { return ignoreFieldsInDocument; }
			set { ignoreFieldsInDocument = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.ColumnsSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection ComparingFieldNames
		{
			get{ return comparingFieldNames; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string QuantityErrorDirection
		{
			get{ return this.quantityErrorDirection; }
			set{ this.quantityErrorDirection = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string NoProductErrorDirection
		{
			get{ return this.noProductErrorDirection; }
			set{ this.noProductErrorDirection = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[System.ComponentModel.Browsable(false)]
		[Obsolete( "Use OverrideDeclared instead of it" )]
		public bool UseSelectedLine
		{
			// True only when OverrideDeclared, with any braces trimmed from both ends, equals
			// "SelectedLine" exactly: "{SelectedLine}" and "SelectedLine" count, while
			// "selectedline" and null do not.
			get
			{
				string text = this.OverrideDeclared;
				return text != null && text.Trim( '{', '}' ) == "SelectedLine";
			}

			// Writes only when true is set and OverrideDeclared is null or empty; setting false
			// never clears it, and an existing value such as "Other" is kept, after which the
			// getter still returns false.
			set
			{
				if ( value && string.IsNullOrEmpty( this.OverrideDeclared ) )
					this.OverrideDeclared = "SelectedLine";
			}
		}

		[System.ComponentModel.Editor( @"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof( System.Drawing.Design.UITypeEditor ) )]
		public string OverrideDeclared { get; set; }

		public string BufferName
		{
			get{ return this.bufferName; }
			set{ this.bufferName = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool CombineItems
		{
			get{ return this.combineItems; }
			set{ this.combineItems = value; }
		}

		/// <summary>
		/// Quantity is checked and matching lines are combined by default; the other flags start
		/// off.
		/// </summary>
		private bool checkQuantity = true;
		private bool fillWithRemains = false;
		/// <summary>
		/// Both default messages are translated when the action is constructed, so the language
		/// active at that moment decides the text unless a value is set later.
		/// </summary>
		private string errorQuantityMessage = MultiLang.TR.Translate( "AZA0xg-5", "The product is larger than the document allows." );
		private string noProductInDocumentMessage = MultiLang.TR.Translate( "AZA00Q-6", "This product is not included in the document." );
		private bool ignoreFieldsInDocument = false;
		/// <summary>
		/// Exposed get-only, so the designer edits names inside this one collection, which starts
		/// empty.
		/// </summary>
		private StringCollection comparingFieldNames = new StringCollection();
		private string quantityErrorDirection = "";
		private string noProductErrorDirection = "";
		private string bufferName = "";
		private bool combineItems = true;
	}
}
