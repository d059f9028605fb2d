/*
 * Removes current lines from a Document by their saved positions, deleting them whole or, when a
 * packing is given, by a quantity in that packing. Apply resolves the stored indexes against
 * document.CurrentItems and passes the lines to Document.DeleteItems. Rollback needs
 * BeginPrepareRollbackInfo to run before Apply, to snapshot the lines and their quantities. It
 * also needs EndPrepareRollbackInfo to run after Apply, to find a line whose quantity was reduced
 * rather than removed. The change writes itself to XML as attributes plus a node holding the index
 * list.
 */
using System;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    public class DeleteLineChange : Change, IXmlSelfSerializable
    {
        /// <summary>
        /// Positions taken from item.Lines.IndexOf(item) and later read as positions in
        /// document.CurrentItems. This stays null when a single-item constructor gets a non-current
        /// item, which makes Apply and Rollback return without doing anything.
        /// </summary>
        ArrayList deleteCurrentIndexes;
        decimal quantity;
        /// <summary>
        /// Id of the packing to delete by. Null or empty means whole lines are deleted and quantity
        /// is ignored.
        /// </summary>
        string packingIndex = "";

        public DeleteLineChange(DocumentItem item)
        {
            if (!item.IsCurrentItem)
                return;

            deleteCurrentIndexes = new ArrayList();
            deleteCurrentIndexes.Add(item.Lines.IndexOf(item));
        }

        public DeleteLineChange(DocumentItem item, decimal quantity, Packing packing)
        {
            if (!item.IsCurrentItem)
                return;

            deleteCurrentIndexes = new ArrayList();
            deleteCurrentIndexes.Add(item.Lines.IndexOf(item));

            this.quantity = quantity;
            if (packing != null)
                this.packingIndex = packing.Id;
        }

        /// <summary>
        /// Non-current items are skipped. The list is created even if nothing qualifies, so Apply
        /// then stops at the items.Count check.
        /// </summary>
        public DeleteLineChange(DocumentItemCollection items, decimal quantity, Packing packing)
        {
            deleteCurrentIndexes = new ArrayList();
            foreach (DocumentItem item in items)
            {
                if (item.IsCurrentItem)
                {
                    deleteCurrentIndexes.Add(item.Lines.IndexOf(item));
                }
            }

            this.quantity = quantity;
            if (packing != null)
                this.packingIndex = packing.Id;
        }

        public override void Apply(Document document)
        {
            if (document == null)
                return;

            if (deleteCurrentIndexes == null)
                return;

            DocumentItemCollection items = GetDeletingItems(document);

            if (items.Count == 0)
                return;

            if (packingIndex == null || packingIndex == "")
            {
                document.DeleteItems(items);
                return;
            }

            // The packing is looked up only on the first item's product. An unknown id throws
            // instead of deleting anything.
            Packing packing = items[0].Product.Packings.FindById(packingIndex);
            if (packing == null)
                throw new Exception(string.Format(LR.Get("A package with the ID '{0}'was not found"), packingIndex));

            document.DeleteItems(items, quantity, packing);
        }

        public override void Rollback(Document document)
        {
            if (document == null)
                return;

            if (deleteCurrentIndexes == null)
                return;

            if (deletedLinesInfo != null)
            {
                deletedLinesInfo.Sort(DeleteLineInfo.CompareByIndex);
                for (int i = 0; i < deletedLinesInfo.Count; i++)
                {
                    DeleteLineInfo info = deletedLinesInfo[i];
                    if (info != modifiedLineInfo)
                    {
                        document.CurrentItems.Insert(info.Index, info.Item);
                    }
                }
            }

            // A partially deleted line is restored in place by resetting its quantity and its
            // bound line's quantity. This throws if the line can no longer be found by Uid.
            if (modifiedLineInfo != null)
            {
                var foudnItem = document.CurrentItems.FindByUid(modifiedLineInfo.Item.Uid);
                if (foudnItem == null)
                    throw new InvalidOperationException(LR.GetLog("DeleteLineChange.Rollback. Modified item is no longer in the item's collection."));

                foudnItem.CurrentQuantity = modifiedLineInfo.OldCurrentQuanity;
                if (foudnItem.BindedLine != null)
                    foudnItem.BindedLine.CurrentQuantity = modifiedLineInfo.OldBindedCurrentQuantity;
            }
        }

        /// <summary>
        /// Snapshots filled by BeginPrepareRollbackInfo and read by EndPrepareRollbackInfo and
        /// Rollback.
        /// </summary>
        List<DeleteLineInfo> deletedLinesInfo;
        DeleteLineInfo modifiedLineInfo;

        /// <summary>
        /// Must run before Apply, while the indexes still point at the lines about to go. It
        /// discards snapshots from any earlier call.
        /// </summary>
        public void BeginPrepareRollbackInfo(Document document)
        {
            //Сохраняем информацию о строках, которые будут удалены.
            modifiedLineInfo = null;
            deletedLinesInfo = new List<DeleteLineInfo>();

            if (deleteCurrentIndexes == null)
                return;

            foreach (int deleteIndex in deleteCurrentIndexes)
            {
                if (deleteIndex < document.CurrentItems.Count)
                {
                    DeleteLineInfo info = new DeleteLineInfo()
                    {
                        Index = deleteIndex,
                        Item = document.CurrentItems[deleteIndex],
                        OldCurrentQuanity = document.CurrentItems[deleteIndex].CurrentQuantity
                    };
                    if (info.Item.BindedLine != null)
                        info.OldBindedCurrentQuantity = info.Item.BindedLine.CurrentQuantity;
                    
                    deletedLinesInfo.Add(info);
                }
            }
        }

        /// <summary>
        /// Without a packing the lines are deleted whole, so no snapshot line can survive with a
        /// changed quantity.
        /// </summary>
        public void EndPrepareRollbackInfo(Document document)
        {
            if (string.IsNullOrEmpty(packingIndex))
                return;
            foreach (DeleteLineInfo info in deletedLinesInfo)
            {
                DocumentItem newFoundItem = document.CurrentItems.FindByUid(info.Item.Uid);
                // A snapshot line still present with a different quantity was reduced, not
                // removed. Only the first such line is kept for rollback, and later ones only
                // produce a warning.
                if (newFoundItem != null && newFoundItem.CurrentQuantity != info.OldCurrentQuanity)
                {
                    if (modifiedLineInfo != null)
                        Alnotor.Log.Write(LR.GetLog("DeleteLineChange. Detect more then two not deleted lines with modified qunatity. Rollback can produce errors"), Log.LogType.Warning);
                    else
                        modifiedLineInfo = info;
                }
            }
        }

        /// <summary>
        /// Collects the lines at the stored positions that still exist, keeping the order of
        /// deleteCurrentIndexes.
        /// </summary>
        private DocumentItemCollection GetDeletingItems(Document document)
        {
            DocumentItemCollection items = new DocumentItemCollection();

            foreach (int deleteIndex in deleteCurrentIndexes)
            {
                if (deleteIndex < document.CurrentItems.Count)
                {
                    items.Add(document.CurrentItems[deleteIndex]);
                }
            }

            return items;
        }
        
        #region IXmlSerializable Members

        /// <summary>
        /// Deserialization counterpart of WriteObjectData. If the index node is absent or not an
        /// ArrayList, the cast yields null and the change becomes inert.
        /// </summary>
        public DeleteLineChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            packingIndex = formater.ReadAttribute(schema, "packingIndex", false);
            quantity = Convertion.ToDecimal(formater.ReadAttribute(schema, "quantity", false));
            Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
            UserId = formater.ReadAttribute(schema, "userId", false);
            deleteCurrentIndexes = formater.ReadNode(this, schema, "DeleteCurrentIndexes", false) as ArrayList;
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "packingIndex", packingIndex);
            formater.WriteAttribute(schema, "quantity", quantity);
            formater.WriteAttribute(schema, "time", Time);
            formater.WriteAttribute(schema, "userId", UserId);
            // A null index list is not written, so reading it back leaves the list null again.
            if (deleteCurrentIndexes != null)
                formater.WriteNode(schema, "DeleteCurrentIndexes", deleteCurrentIndexes, true);
        }

        #endregion
    }

    /// <summary>
    /// Snapshot of one targeted line: its position, the item, and its own and bound line's
    /// quantities before Apply.
    /// </summary>
    class DeleteLineInfo
    {
        public int Index { get; set; }
        public DocumentItem Item { get; set; }
        public decimal OldCurrentQuanity { get; set; }
        public decimal OldBindedCurrentQuantity { get; set; }

        /// <summary>
        /// Orders snapshots by ascending Index, so Rollback reinserts the lowest positions first.
        /// </summary>
        public static int CompareByIndex(DeleteLineInfo info1, DeleteLineInfo info2)
        {
            if (info1.Index < info2.Index)
                return -1;
            else if (info1.Index == info2.Index)
                return 0;
            else
                return 1;
        }
    }

}
