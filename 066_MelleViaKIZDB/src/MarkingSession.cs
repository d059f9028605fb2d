// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;

namespace MelleVia.KIZ.DB
{
    /// <summary>A marking session: the tags marked on models in one run, sent to the state marking system.</summary>
    public class MarkingSession : ICanExchangeWithGism, ILogTrackerEntity
    {
        public const string DocumentTypeName = "Маркировка";

        [Key]
        public int Id { get; set; }

        public DateTime BirthDate { get; set; } = DateTime.Now;

        public DateTime CreateDateTime { get; set; } = DateTime.Now;

        public virtual ICollection<MarkingItem> MarkingItems { get; set; } = new ObservableCollection<MarkingItem>();

        [NotMapped]
        public string DocumentTitle
        {
            get { return string.Format("{0} - {1:dd.MM.yyyy HH.mm.ss}", DocumentTypeString, CreateDateTime); }
        }

        public DocumentType DocumentType
        {
            get { return DocumentType.Marking; }
        }

        public string DocumentTypeString
        {
            get { return DocumentTypeName; }
        }

        [NotMapped]
        public int RowCount { get { return MarkingItems.Count; } }

        public virtual ICollection<MarcyroniaExchangeDocument> ExchangeDocuments { get; set; } = new ObservableCollection<MarcyroniaExchangeDocument>();

        [NotMapped]
        public MarcyroniaExchangeDocument LastExchangeDocument
        {
            get { return DocumentsHelper.GetLastExchangeDocument(this); }
        }

        public Guid? LastExchangeDocument_DocID { get; set; }

        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
            DocumentsHelper.AddExchangeDocument(doc, this);
        }

        public bool IsHide { get; set; }

        public DateTime? LockDateTime { get; set; }

        public bool IsLocked { get { return LockableHelper.Get(this); } set { LockableHelper.Set(this, value); } }
    }
}
