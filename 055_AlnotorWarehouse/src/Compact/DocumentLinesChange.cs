/*
 * Undoable record of edits to a Document's current and declared line lists. Initialize stores the
 * line counts from before the edit, the lines it changed, and copies of lines taken before they
 * were modified. Apply merges the changed lines into a document by Uid; Rollback copies the saved
 * lines back and then cuts each list to its old count. Only the time, user id and changed lines go
 * to and come from XML.
 */
using System;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact
{
	public class DocumentLinesChange : Change, IXmlSelfSerializable
	{
		#region Fields
		/// <summary>
		/// Changed lines merged by Apply; after reading from XML these hold whatever ReadNode
		/// returned cast to ArrayList, or null.
		/// </summary>
		private ArrayList _changedCurrentItems;
		private ArrayList _changedDeclaredItems;

		/// <summary>
		/// Pre-modification copies used by Rollback; these are the very collections passed to
		/// Initialize, which trims them in place.
		/// </summary>
		private DocumentItemCollection _beforeModifiedCurrentItems;
		private DocumentItemCollection _beforeModifiedDeclaredItems;

		/// <summary>
		/// Line counts from before the edit; Rollback removes every line past them.
		/// </summary>
		private int _oldCurrentItemCount;
		private int _oldDeclaredItemCount;
		#endregion
		#region Constructors
		public DocumentLinesChange() { }
		#endregion
		#region Methods
		public override void Apply( Document document )
		{
			// Declared lines are merged before current lines; the two lists are handled
			// independently.
			ApplyCollectionChanges( document.DeclaredItems, _changedDeclaredItems );
			ApplyCollectionChanges( document.CurrentItems, _changedCurrentItems );
		}
		
		public override void Rollback( Document document )
		{
			// Saved copies are restored before truncation; copies for appended lines were dropped
			// in Initialize, so each remaining saved Uid must still be live or ModifyDocumentItems
			// throws.
			ModifyDocumentItems( document.CurrentItems, _beforeModifiedCurrentItems );
			ModifyDocumentItems( document.DeclaredItems, _beforeModifiedDeclaredItems );
			
			TruncateDocumentItems( document.CurrentItems, _oldCurrentItemCount );
			TruncateDocumentItems( document.DeclaredItems, _oldDeclaredItemCount );
		}

		public void Initialize(Document document, int oldCurrentItemCount, DocumentItemCollection changedCurrentItems, int oldDeclaredItemCount, DocumentItemCollection changedDeclaredItems, DocumentItemCollection modifiedCurrentItems, DocumentItemCollection modifiedDeclaredItems)
		{
			_oldCurrentItemCount = oldCurrentItemCount;
			_oldDeclaredItemCount = oldDeclaredItemCount;
			// Lists are created only when absent and AddRange appends, so a second Initialize call
			// adds to the lines stored by the first.
			if(_changedCurrentItems == null)
				this._changedCurrentItems = new ArrayList();
			if( changedCurrentItems != null )
				_changedCurrentItems.AddRange( changedCurrentItems );
			
			if( _changedDeclaredItems == null )
				this._changedDeclaredItems = new ArrayList();
			if( changedDeclaredItems != null )
				_changedDeclaredItems.AddRange( changedDeclaredItems );
			
			_beforeModifiedCurrentItems = modifiedCurrentItems;
			_beforeModifiedDeclaredItems = modifiedDeclaredItems;

			// Inspects the live lists from the old count onward, so the document must already hold
			// the lines added by the edit.
			RemoveAddedFromBeforeModified(oldCurrentItemCount, document.CurrentItems, _beforeModifiedCurrentItems);
			RemoveAddedFromBeforeModified(oldDeclaredItemCount, document.DeclaredItems, _beforeModifiedDeclaredItems);
		}
		#endregion
		#region IXmlSerializable Members
		
		public DocumentLinesChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Time and user id come from attributes; the old counts and saved copies are not
			// restored from XML.
			Time = (DateTime)Convertion.Convert( formater.ReadAttribute( schema, "time", false ), typeof(DateTime) ); 
			UserId = formater.ReadAttribute( schema, "userId", false );
			_changedCurrentItems = formater.ReadNode( this, schema, "changedCurrentItems", false ) as ArrayList;
			_changedDeclaredItems = formater.ReadNode( this, schema, "changedDeclaredItems", false ) as ArrayList;
		}

		
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute( schema, "time", Time, false );
			formater.WriteAttribute( schema, "userId", UserId, false );
			formater.WriteNode( schema, "changedCurrentItems", _changedCurrentItems );
			formater.WriteNode( schema, "changedDeclaredItems", _changedDeclaredItems );
		}
		
		#region IChange Members
		private void ModifyDocumentItems(DocumentItemCollection documentItems, DocumentItemCollection modifiedItems)
		{
			// Each saved copy is written onto the live line with the same Uid; a missing line
			// aborts with InvalidOperationException, after any lines already processed have been
			// restored.
			for(int i = modifiedItems.Count - 1; i >= 0; i--)
			{
				DocumentItem modifiedLine = modifiedItems[i];
				DocumentItem currentLine=documentItems.FindByUid( modifiedLine.Uid );
			    
				if(currentLine == null)
					throw new InvalidOperationException( Alnotor.LR.GetLog( string.Format( "Error while rollback DocumentLinesChange. Line with uid = {0} is absent.", modifiedLine.Uid ) ) );
			    
				modifiedLine.CopyTo( currentLine );
			}
		}

		private void TruncateDocumentItems(DocumentItemCollection items, int count)
		{
			// A count of zero or less empties the list; otherwise lines go from the end, so 5
			// lines with count 3 loses indices 4 then 3.
			if(count <= 0)
				items.Clear();
			else
			{
				while(items.Count > count)
				{
					items.RemoveAt( items.Count - 1 );
				}
			}
		}

		private void RemoveAddedFromBeforeModified(int oldCount, DocumentItemCollection documentItems, DocumentItemCollection beforeModifiedItems)
		{
			// Lines at index oldCount and beyond were added after the snapshot and vanish on
			// Rollback, so their saved copies are dropped; oldCount 3 with 5 live lines checks
			// indices 3 and 4.
			for(int i = oldCount; i < documentItems.Count; i++)
			{
				DocumentItem item = documentItems[i];
				DocumentItem itemBeforeModified = beforeModifiedItems.FindByUid( item.Uid );
			    
				if(itemBeforeModified != null)
				{
					beforeModifiedItems.Remove( itemBeforeModified );
				}
			}
		}

		private void ApplyCollectionChanges(DocumentItemCollection docItems, ArrayList changeInfoList)
		{
			// A null list, as left by a missing XML node, makes Apply a no-op for that collection.
			if (changeInfoList == null)
				return;
			foreach( DocumentItem item in changeInfoList )
			{
				// An existing line with the same Uid receives the values via CopyTo; an unknown
				// Uid adds the very instance held in the change list.
				DocumentItem item2 = docItems.FindByUid( item.Uid );
				if( item2 == null )
				{
					docItems.Add( item );
				}
				else
				{
					item.CopyTo( item2 );
				}
			}
		}
		#endregion
		#endregion
	}
}
