using System;
using System.Collections;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using System.Reflection;

namespace Alnotor.Warehouse 
{
	#region DocumentTypeCollection

	/// <summary>
	/// Collection of <see cref="DocumentType"/> objects.
	/// </summary>
	[EntityType(EntityTypeCode.DocumentTypeCollection)]
	public class DocumentTypeCollection : CollectionBase, ISerializable
	{
		/// <summary>
		/// Empty collection; items are added later through Add, which runs the duplicate and name
		/// checks.
		/// </summary>
		public DocumentTypeCollection(){}

		public DocumentTypeCollection( ICollection collection ) 
		{
			if ( collection == null ) 
			{
				throw new ArgumentNullException( "collection" );
			}

			// Every element is checked first, so a single bad element leaves the list empty
			// instead of half filled.
			foreach( object documentType in collection )
			{
				OnValidate(documentType);
			}
			// Adding through List runs OnInsert, so duplicates and repeated names in the
			// source collection are rejected here.
			foreach( object documentType in collection )
			{
				List.Add(documentType);
			}
		}

		/// <summary>
		/// Restores the items written by GetObjectData by setting the private "list" field of
		/// CollectionBase through reflection, because InnerList has no setter. Restored items are
		/// not validated.
		/// </summary>
		private DocumentTypeCollection( SerializationInfo info, StreamingContext context )
		{
			// "_items" is stored as an object array. If it is missing or of another type, s is
			// null and the ArrayList constructor throws.
			object[] s = info.GetValue("_items",typeof(object)) as object[];
			// Converts "_count" back to int. The value is not used after that, since the item
			// count comes from the array.
			int count = (int)Convertion.Convert(info.GetValue("_count",typeof(string)),typeof(int));
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list",BindingFlags.NonPublic|BindingFlags.Instance);
			fi.SetValue(this,new ArrayList(s));
		}

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{

			// Writes a snapshot of the items at call time. The constructor above reads it back by
			// the same key.
			info.AddValue("_items",this.InnerList.ToArray());
			info.AddValue("_count",InnerList.Count);
		}

		protected override void OnValidate( object element )
		{
			// Rejects null and anything that is not a DocumentType or derived from it. This runs
			// for every List operation, including Remove and Contains.
			if ( element == null || !typeof ( DocumentType ).IsAssignableFrom( element.GetType() ) )
			{
				throw new ArgumentException( this.GetType().ToString() + " cannot contain '" + ( ( element == null ) ? "<null>" : element.ToString() ) + "'. It can only contain objects of " + typeof ( DocumentType ).FullName + " type" );
			}

			base.OnValidate( element );
		}

		protected override void OnInsert( int index, object value )
		{
			// Refuses to insert the same object twice. Contains uses the element's equality, so
			// equal but distinct objects are refused too.
			if ( List.Contains( value ) )
			{
				throw new ArgumentException( this.GetType().ToString() + " cannot contain dublicates." );
			}

			// The cast is safe because OnValidate has already run. Names are compared
			// case-insensitively, so "In" and "IN" clash.
			DocumentType dt = (value as DocumentType);
			if (FindByName(dt.Name) != null)
				throw new ArgumentException("DocumentTypeCollection already contains element with Name = " + dt.Name.ToString() + ".");

			base.OnInsert( index, value );
		}

		/// <summary>
		/// Replacing an item through List is refused. Use Replace, which removes then inserts so
		/// the insert checks run.
		/// </summary>
		protected override void OnSet( int index, object oldValue, object newValue )
		{
			throw new NotSupportedException();
		}

		public int Add( DocumentType documentType )
		{
			return List.Add( documentType );
		}

		public int IndexOf( DocumentType documentType )
		{
			return List.IndexOf( documentType );
		}

		public bool Contains( DocumentType documentType )
		{
			return List.Contains( documentType );
		}

		public void Remove( DocumentType documentType )
		{
			List.Remove( documentType );
		}

		/// <summary>
		/// Returns false when oldT is absent. If newT fails the insert checks, oldT has already
		/// been removed and is not put back.
		/// </summary>
		public bool Replace(DocumentType oldT, DocumentType newT)
		{
			int index = List.IndexOf(oldT);
			if (index == -1)
				return false;			
			List.RemoveAt(index);
			List.Insert(index, newT);
			return true;
		}

		public DocumentType this[ int index ]
		{
			get { return List[index] as DocumentType; }
			// Removes then inserts through List, so validation and the duplicate check run; the old
			// item is put back if the new one is refused.
			set
			{
				DocumentType old = this[index];
				List.RemoveAt(index);
				try { List.Insert(index, value); }
				catch { InnerList.Insert(index, old); throw; }
			}
		}

		/// <summary>
		/// Search for the first DocumentType object by Name.
		/// </summary>
		/// <param name="name">Name of searching DocumentType object.</param>
		/// <returns>Null if not found, otherwise - first founded DocumentType object.</returns>
		public DocumentType FindByName(string name)
		{
			// Returns the first case-insensitive match. A null name matches only a type whose Name
			// is null.
			if (this.Count == 0)
				return null;
			foreach( DocumentType documentType in this )
			{
				if (String.Equals( documentType.Name, name, StringComparison.OrdinalIgnoreCase ))
					return documentType;
			}
			return null;
		}

		/// <summary>
		/// Search for the DocumentType object by ClientCreating.
		/// </summary>
		/// <param name="clientCreating">ClientCreating of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByClientCreating(bool clientCreating)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			// Result items are added through Add, so the result collection applies the same
			// duplicate and name rules as this one.
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.ClientCreating == clientCreating)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by ShowDeclaredQuantities.
		/// </summary>
		/// <param name="showDeclaredQuantities">ShowDeclaredQuantities of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByShowDeclaredQuantities(bool showDeclaredQuantities)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.ShowDeclaredQuantities == showDeclaredQuantities)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by Alias.
		/// </summary>
		/// <param name="alias">Alias of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByAlias(string alias)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				// Alias is compared case-insensitively, while FindByLabelTypeName below compares
				// LabelTypeName with exact ordinal equality.
				if (String.Equals( documentType.Alias, alias, StringComparison.OrdinalIgnoreCase ))
					result.Add(documentType);
			}
			return result;
		}
		/// <summary>
		/// Always returns an empty collection, whatever uni is.
		/// </summary>
		public DocumentTypeCollection FindByUni(string uni)
		{
			return new DocumentTypeCollection();
		}

		/// <summary>
		/// Search for the DocumentType object by Input.
		/// </summary>
		/// <param name="input">Input of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByInput(bool input)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.Input == input)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by Output.
		/// </summary>
		/// <param name="output">Output of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByOutput(bool output)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.Output == output)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by LabelTypeName.
		/// </summary>
		/// <param name="labelTypeName">LabelTypeName of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByLabelTypeName(string labelTypeName)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.LabelTypeName == labelTypeName)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by ManualDocumentSelection.
		/// </summary>
		/// <param name="manualDocumentSelection">ManualDocumentSelection of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByManualDocumentSelection(bool manualDocumentSelection)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.ManualDocumentSelection == manualDocumentSelection)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by BarcodeDocumentSelection.
		/// </summary>
		/// <param name="barcodeDocumentSelection">BarcodeDocumentSelection of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByBarcodeDocumentSelection(bool barcodeDocumentSelection)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.BarcodeDocumentSelection == barcodeDocumentSelection)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by Cyclic.
		/// </summary>
		/// <param name="cyclic">Cyclic of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByCyclic(bool cyclic)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.Cyclic == cyclic)
					result.Add(documentType);
			}
			return result;
		}

		/// <summary>
		/// Search for the DocumentType object by ManualExit.
		/// </summary>
		/// <param name="manualExit">ManualExit of searching DocumentType object.</param>
		/// <returns>Collection with matched objects, otherwise - empty collection.</returns>
		public DocumentTypeCollection FindByManualExit(bool manualExit)
		{
			if (this.Count == 0)
				return new DocumentTypeCollection();
			DocumentTypeCollection result = new DocumentTypeCollection();
			foreach( DocumentType documentType in this )
			{
				if (documentType.ManualExit == manualExit)
					result.Add(documentType);
			}
			return result;
		}

	}
	#endregion

}
