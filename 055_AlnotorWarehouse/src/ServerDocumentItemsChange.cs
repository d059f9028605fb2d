/*
 * Applies a batch of changed server lines to a document by copying every value of each incoming
 * line onto the existing line that has the same Uid. The search checks the document's current
 * items first and its declared items second, and the first match is used. An incoming line of
 * another type, or one with no match, throws an exception and stops the batch. Lines processed
 * before it stay updated.
 */
using System;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
    public class ServerDocumentItemsChange : ServerChange
    {
        /// <summary>
        /// Callers fill this before calling Apply, and each entry must be a ServerDocumentItem or
        /// Apply throws.
        /// </summary>
        DocumentItemCollection changedItems = new DocumentItemCollection();
        public DocumentItemCollection ChangedItems
        {
            get { return changedItems; }
        }

        public override void Apply(Document document)
        {
            foreach (DocumentItem di in changedItems)
            {
                if (!(di is ServerDocumentItem))
                    throw new Exception("Изменение применимо только для серверных строк.");
                ServerDocumentItem sdi = di as ServerDocumentItem;
                ServerDocumentItem destSdi = null;
                foreach (DocumentItem ldi in document.CurrentItems)
                {
                    if (!(ldi is ServerDocumentItem))
                        continue;
                    if ((ldi as ServerDocumentItem).Uid == sdi.Uid)
                    {
                        destSdi = (ldi as ServerDocumentItem);
                        break;
                    }
                }
                // Declared items are searched only when no current item matched, so a Uid present
                // in both lists updates the current one.
                if (destSdi == null)
                {
                    foreach (DocumentItem ldi in document.DeclaredItems)
                    {
                        if (!(ldi is ServerDocumentItem))
                            continue;
                        if ((ldi as ServerDocumentItem).Uid == sdi.Uid)
                        {
                            destSdi = (ldi as ServerDocumentItem);
                            break;
                        }
                    }
                }
                if (destSdi != null)
                {
                    SyncLine(destSdi, sdi);
                    continue;
                }
                // This is reached only when neither list holds the Uid, so an unknown line ends
                // the whole Apply.
                throw new Exception("В документе не найдена строка для применения изменения.");
            }
        }

        public override void Rollback(Document document)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Overwrites the old line's values in place and does not replace the object, so the
        /// document keeps the same line object and its own Uid. The Index value is copied as well.
        /// </summary>
        private void SyncLine(ServerDocumentItem oldLine, ServerDocumentItem newLine)
        {
            oldLine.BindedLineUid = newLine.BindedLineUid;
            oldLine.CurrentQuantity = newLine.CurrentQuantity;
            oldLine.DeclaredQuantity = newLine.DeclaredQuantity;
            oldLine.ExpiredDate = newLine.ExpiredDate;
            oldLine.FirstCellId = newLine.FirstCellId;
            oldLine.Index = newLine.Index;
            oldLine.PackingId = newLine.PackingId;
            oldLine.ProductId = newLine.ProductId;
            oldLine.RegisteredDate = newLine.RegisteredDate;
            oldLine.SecondCellId = newLine.SecondCellId;
            oldLine.SSCC = newLine.SSCC;
            // Clearing before adding means a field missing from the new line does not survive on
            // the old one.
            oldLine.Fields.Clear();
            foreach (FieldValue fv in newLine.Fields)
                oldLine.Fields.Add(fv);
        }

    }
}
