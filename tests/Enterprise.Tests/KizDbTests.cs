using MelleVia.KIZ.DB;
using MelleVia.KIZ.DB.Helpers;
using MelleVia.KIZ.DB.MoveCommits;
using MelleVia.KIZ.DB.ReferenceBooks;
using Xunit;

namespace Enterprise.Tests
{
    // 066's KIZ database: whether a document may still be edited follows its last exchange with the state marking system.
    public class KizDbTests
    {
        [Fact]
        public void ExchangeDocumentDecidesWhetherAnIncomingMoveCanBeEdited()
        {
            var move = new IncomingMoveDocument { OrderId = 7 };
            var cancel = new MoveOrderCancelDocument(move);
            move.MoveOrderCancelDocuments.Add(cancel);

            var sent = new MarcyroniaExchangeDocument { State = MarcyroniaExchangeDocumentStates.Created };
            cancel.AddExchangeDocument(sent);
            Assert.Same(sent, cancel.LastExchangeDocument);
            Assert.Equal("Отказ от приёмки - 7", sent.Title);
            Assert.Equal(DocumentType.MoveOrderCancel, sent.ParentDocumentType);
            Assert.True(DocumentsHelper.CanEditDocument(cancel));

            // Waiting for the previous document: the child alone is closed, its parent stays open.
            sent.State = MarcyroniaExchangeDocumentStates.WaitForPrevious;
            Assert.False(DocumentsHelper.CanEditDocument(cancel));
            Assert.True(DocumentsHelper.CanEditDocument(move));

            // A newer exchange document replaces the last one; a failed exchange opens the document again.
            var resent = new MarcyroniaExchangeDocument { State = MarcyroniaExchangeDocumentStates.Error };
            cancel.AddExchangeDocument(resent);
            Assert.Same(resent, cancel.LastExchangeDocument);
            Assert.True(DocumentsHelper.CanEditDocument(cancel));
        }
    }
}
