/*
 * Records one change to a document's two item lists, current and declared, so that it can be
 * applied again or undone. Initialize stores the item counts from before the change, the changed
 * items, and copies of lines as they were before they were modified. It drops from those copies
 * any line that sits at or beyond the old count, because lines added by the change are undone by
 * truncating the list. Apply merges the changed items into the document by uid. Rollback copies
 * the saved lines back by uid and then trims both lists to their old counts. The XML form holds
 * the time, the user id and the two changed lists.
 */
using System;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Diagnostics;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	public class DocumentLinesChange : Change , IXmlSelfSerializable
	{

		public DocumentLinesChange()
		{
		}

		public override void Apply(Document document)
		{
			ApplyCollectionChanges(document.DeclaredItems, _changedDeclaredItems);
			ApplyCollectionChanges(document.CurrentItems, _changedCurrentItems);
		}

		public override void Rollback(Document document)
		{
			// The saved copies only hold lines that existed before the change, so each should
			// still be found by uid. Truncation then drops the lines that were appended after the
			// old count.
			ModifyDocumentItems(document.CurrentItems, _beforeModifiedCurrentItems);
			ModifyDocumentItems(document.DeclaredItems, _beforeModifiedDeclaredItems);

			TruncateDocumentItems(document.CurrentItems, _oldCurrentItemCount);
			TruncateDocumentItems(document.DeclaredItems, _oldDeclaredItemCount);
		}

		/// <summary>
		/// The document must already hold the added lines, because RemoveAddedFromBeforeModified
		/// scans from the old count to the current Count. The modified collections are stored by
		/// reference and then pruned in place.
		/// </summary>
		public void Initialize(Document document,
			int oldCurrentItemCount, DocumentItemCollection changedCurrentItems,
			int oldDeclaredItemCount, DocumentItemCollection changedDeclaredItems,
			DocumentItemCollection modifiedCurrentItems, DocumentItemCollection modifiedDeclaredItems)
		{
			_oldCurrentItemCount = oldCurrentItemCount;
			_oldDeclaredItemCount = oldDeclaredItemCount;

			// The list is created only if it is missing, so a second Initialize call adds to the
			// items already held.
			if (_changedCurrentItems == null)
			{
				_changedCurrentItems = new ArrayList();
			}
			_changedCurrentItems.AddRange(changedCurrentItems);

			if (_changedDeclaredItems == null)
			{
				_changedDeclaredItems = new ArrayList();
			}
			_changedDeclaredItems.AddRange(changedDeclaredItems);

			_beforeModifiedCurrentItems = modifiedCurrentItems;
			_beforeModifiedDeclaredItems = modifiedDeclaredItems;

			RemoveAddedFromBeforeModified(oldCurrentItemCount, document.CurrentItems, _beforeModifiedCurrentItems);
			RemoveAddedFromBeforeModified(oldDeclaredItemCount, document.DeclaredItems, _beforeModifiedDeclaredItems);
		}

		#region Implementation of IXmlSelfSerializable

		/// <summary>
		/// If a node does not read back as an ArrayList, the 'as' cast leaves the field null, and
		/// ApplyCollectionChanges then skips that list.
		/// </summary>
		public DocumentLinesChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
			UserId = formater.ReadAttribute(schema, "userId", false);
			_changedCurrentItems = formater.ReadNode(this, schema, "changedCurrentItems", false) as ArrayList;
			_changedDeclaredItems = formater.ReadNode(this, schema, "changedDeclaredItems", false) as ArrayList;
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "time", Time, false);
			formater.WriteAttribute(schema, "userId", UserId, false);
			formater.WriteNode(schema, "changedCurrentItems", _changedCurrentItems);
			formater.WriteNode(schema, "changedDeclaredItems", _changedDeclaredItems);
		}
		#endregion

		private void ModifyDocumentItems(DocumentItemCollection documentItems, DocumentItemCollection modifiedItems)
		{
			// The loop walks backwards. If two saved copies share a uid, the one with the lower
			// index is copied last and wins. A missing line stops the rollback with an exception.
			for (int i = modifiedItems.Count - 1; i >= 0; i--)
			{
				DocumentItem modifiedItem = modifiedItems[i];
				DocumentItem docItem = documentItems.FindByUid(modifiedItem.Uid);
				if (docItem == null)
				{
					throw new InvalidOperationException( LR.GetLog(string.Format("Error while rollback DocumentLinesChange. Line with uid = {0} is absent.", modifiedItem.Uid)));
				}
				modifiedItem.CopyTo(docItem);
			}
		}

		/// <summary>
		/// A count of zero or less clears the list. Otherwise lines are removed from the end. For
		/// example, with Count 7 and count 5, indexes 6 and 5 are removed; if count is already at
		/// or above Count, nothing happens.
		/// </summary>
		private void TruncateDocumentItems(DocumentItemCollection items, int count)
		{
			if (count <= 0)
			{
				items.Clear();
			}
			else
			{
				while (items.Count > count)
				{
					items.RemoveAt(items.Count - 1);
				}
			}
		}

		private void RemoveAddedFromBeforeModified(int oldCount, DocumentItemCollection documentItems, DocumentItemCollection beforeModifiedItems)
		{
			// For example, with oldCount 3 and 5 lines now, indexes 3 and 4 are the added lines,
			// and any saved copies with their uids are removed.
			for (int i = oldCount; i < documentItems.Count; i++)
			{
				DocumentItem addedItem = documentItems[i];
				DocumentItem modifiedItem = beforeModifiedItems.FindByUid(addedItem.Uid);
				if (modifiedItem != null)
				{
					beforeModifiedItems.Remove(modifiedItem);
				}
			}

		}

		/// <summary>
		/// A null list is skipped. An item whose uid is not found is added. Otherwise its values
		/// are copied onto the matching line.
		/// </summary>
		private void ApplyCollectionChanges(DocumentItemCollection docItems, ArrayList changeInfoList)
		{
			if (changeInfoList == null)
				return;

			foreach (DocumentItem item in changeInfoList)
			{
				DocumentItem existing = docItems.FindByUid(item.Uid);
				if (existing == null)
				{
					docItems.Add(item);
				}
				else
				{
					item.CopyTo(existing);
				}
			}
		}

		/// <summary>
		/// These hold the items applied by Apply; in the XML form they are the only item state
		/// written.
		/// </summary>
		ArrayList _changedCurrentItems;
		ArrayList _changedDeclaredItems;

		/// <summary>
		/// These hold the lines as they were before modification, restored by Rollback.
		/// </summary>
		DocumentItemCollection _beforeModifiedCurrentItems;
		DocumentItemCollection _beforeModifiedDeclaredItems;

		/// <summary>
		/// Rollback trims each list back to this count.
		/// </summary>
		int _oldCurrentItemCount;
		int _oldDeclaredItemCount;
	}
}
