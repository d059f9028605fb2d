/*
 * Represents the refusal document of type DocumentTypeName for an IncomingMoveDocument, built from
 * plain auto-properties that raise no change notifications. Lock state goes through LockableHelper
 * and the latest exchange document is looked up by DocumentsHelper.
 */
using System;
using System.Collections.ObjectModel;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace MelleVia.KIZ.DB.MoveCommits
{
    public class MoveOrderCancelDocument : ICanExchangeWithGismChild
    {
        public const string DocumentTypeName = "Отказ от приёмки";

        public MoveOrderCancelDocument() { }

        public MoveOrderCancelDocument(IncomingMoveDocument parent)
        {
            Parent = parent;
        }

        [DataAnnotations.Key]
        public int Id { get; set; }

        [Schema.NotMapped]
        public string DocumentTitle
        {
            // Reads Parent.OrderId, so Parent must be set before the title is requested.
            get { return string.Format("{0} - {1}", DocumentTypeString, Parent.OrderId); }
        }
        public DocumentType DocumentType
        {
            get { return DocumentType.MoveOrderCancel; }
        }
        public string DocumentTypeString
        {
            get { return DocumentTypeName; }
        }
        [Schema.NotMapped]
        public MarcyroniaExchangeDocument LastExchangeDocument
        {
            get { return DocumentsHelper.GetLastExchangeDocument(this); }
        }
        public Guid? LastExchangeDocument_DocID { get; set; }

        /// <summary>
        /// The class holds no positions, so a constant -1 is returned instead of a count.
        /// </summary>
        [Schema.NotMapped]
        public int RowCount { get { return -1; } }

        /// <summary>
        /// Defaults to the local time at which the instance is created.
        /// </summary>
        public System.DateTime CreateDateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Starts as an empty ObservableCollection; AddExchangeDocument hands additions to
        /// DocumentsHelper rather than adding here.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MarcyroniaExchangeDocument> ExchangeDocuments { get; set; } = new ObservableCollection<MarcyroniaExchangeDocument>();
        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
            DocumentsHelper.AddExchangeDocument(doc, this);
        }

        public bool IsHide { get; set; }
        public DateTime? LockDateTime { get; set; }
        /// <summary>
        /// Both accessors defer to LockableHelper with no change check and no notification, since
        /// this class has no PropertyChanged.
        /// </summary>
        public bool IsLocked { get { return LockableHelper.Get(this); } set { LockableHelper.Set(this, value); } }
        [DataAnnotations.Required]
        public IncomingMoveDocument Parent { get; set; }
        [Schema.NotMapped]
        IParentDocument ICanExchangeWithGismChild.Parent
        {
            get { return Parent; }
        }
    }
}
