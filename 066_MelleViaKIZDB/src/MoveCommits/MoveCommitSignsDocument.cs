/*
 * Represents the confirmation document of type DocumentTypeName attached to an
 * IncomingMoveDocument, carrying its positions, its exchange documents, hide and lock state, and a
 * link to a following MoveOrderCommitDocument. Lock state has no field of its own and is read and
 * written through LockableHelper, while the latest exchange document is looked up by
 * DocumentsHelper. Setters raise PropertyChanged only on change and also notify computed members
 * that depend on them: ReceiveDate refreshes DocumentTitle, Positions refreshes RowCount, and
 * Parent also raises the explicit interface member's full name.
 */
using System;
using System.Collections.ObjectModel;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace MelleVia.KIZ.DB.MoveCommits
{
    public class MoveCommitSignsDocument : ICanExchangeWithGismChild, ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returned by DocumentTypeString and used as the first part of DocumentTitle.
        /// </summary>
        public const string DocumentTypeName = "Подтверждение приёмки";

        public MoveCommitSignsDocument()
        { }

        /// <summary>
        /// Assigns through the Parent setter, which raises PropertyChanged, though nothing can be
        /// subscribed yet during construction.
        /// </summary>
        public MoveCommitSignsDocument(IncomingMoveDocument parent)
        {
            Parent = parent;
        }   

        int _id;
        DateTime _createDateTime = DateTime.Now;
        Guid? _lastExchangeDocument_DocID;
        bool _isHide;
        DateTime? _lockDateTime;
        IncomingMoveDocument _parent;
        DateTime _receiveDate = DateTime.Now;

        [DataAnnotations.Key]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        public DateTime CreateDateTime
        {
            get { return _createDateTime; }
            set
            {
                if (System.DateTime.Equals(_createDateTime, value))
                    return;
                _createDateTime = value;
                OnPropertyChanged("CreateDateTime");
            }
        }
        [Schema.NotMapped]
        public string DocumentTitle
        {
            // Puts the type name, a dash, then ReceiveDate as day.month.year with hours, minutes
            // and seconds separated by dots rather than colons.
            get { return string.Format("{0} - {1:dd.MM.yyyy HH.mm.ss}", DocumentTypeString, ReceiveDate); }
        }
        public DocumentType DocumentType
        {
            get { return DocumentType.MoveCommitSigns; }
        }
        public string DocumentTypeString
        {
            get { return DocumentTypeName; }
        }
        public virtual System.Collections.Generic.ICollection<MarcyroniaExchangeDocument> ExchangeDocuments
        {
            get { return _exchangeDocuments; }
            set
            {
                if (_exchangeDocuments == value)
                    return;
                _exchangeDocuments = value;
                OnPropertyChanged("ExchangeDocuments");
            }
        }
        [Schema.NotMapped]
        public MarcyroniaExchangeDocument LastExchangeDocument
        {
            // Not mapped; computed on each read by DocumentsHelper from this document, so nothing
            // is cached here.
            get { return DocumentsHelper.GetLastExchangeDocument(this); }
        }
        public Guid? LastExchangeDocument_DocID
        {
            get { return _lastExchangeDocument_DocID; }
            set
            {
                if (System.Nullable.Equals(_lastExchangeDocument_DocID, value))
                    return;
                _lastExchangeDocument_DocID = value;
                OnPropertyChanged("LastExchangeDocument_DocID");
            }
        }

        /// <summary>
        /// Counts the current Positions collection on each read, so Positions must be non-null
        /// whenever RowCount is read.
        /// </summary>
        public int RowCount { get { return Positions.Count; } }

        /// <summary>
        /// Starts as an empty ObservableCollection so a new document can take exchange documents
        /// without a collection being assigned first.
        /// </summary>
        private System.Collections.Generic.ICollection<MarcyroniaExchangeDocument> _exchangeDocuments = new ObservableCollection<MarcyroniaExchangeDocument>();

        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
            // Additions go through DocumentsHelper with this document passed along, rather than
            // straight into ExchangeDocuments.
            DocumentsHelper.AddExchangeDocument(doc, this);
        }

        public bool IsHide
        {
            get { return _isHide; }
            set
            {
                if (_isHide == value)
                    return;
                _isHide = value;
                OnPropertyChanged("IsHide");
            }
        }
        public DateTime? LockDateTime
        {
            get { return _lockDateTime; }
            set
            {
                if (System.Nullable.Equals(_lockDateTime, value))
                    return;
                _lockDateTime = value;
                OnPropertyChanged("LockDateTime");
            }
        }
        public bool IsLocked
        {
            // No backing field: the getter reads lock state through LockableHelper, and the setter
            // compares against that read first, so the helper is called and IsLocked raised only
            // when the state actually changes.
            get { return LockableHelper.Get(this); }
            set
            {
                if (IsLocked == value)
                    return;
                LockableHelper.Set(this, value);
                OnPropertyChanged("IsLocked");
            }
        }
        [DataAnnotations.Required]
        public IncomingMoveDocument Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value)
                    return;
                _parent = value;
                // The full explicit interface name is raised before Parent so bindings to
                // ICanExchangeWithGismChild.Parent refresh as well.
                OnPropertyChanged("MelleVia.KIZ.DB.Abstract.ICanExchangeWithGismChild.Parent");
                OnPropertyChanged("Parent");
            }
        }
        public DateTime ReceiveDate
        {
            get { return _receiveDate; }
            set
            {
                if (System.DateTime.Equals(_receiveDate, value))
                    return;
                _receiveDate = value;
                // DocumentTitle is built from ReceiveDate, so it is notified along with the date.
                OnPropertyChanged("DocumentTitle");
                OnPropertyChanged("ReceiveDate");
            }
        }

        private System.Collections.Generic.ICollection<IncomingMovePosition> _positions = new ObservableCollection<IncomingMovePosition>();
        public virtual System.Collections.Generic.ICollection<IncomingMovePosition> Positions
        {
            get { return _positions; }
            set
            {
                if (_positions == value)
                    return;
                _positions = value;
                // RowCount is notified only when the whole collection is replaced; adding or
                // removing items in the current collection raises nothing from this class.
                OnPropertyChanged("RowCount");
                OnPropertyChanged("Positions");
            }
        }

        /// <summary>
        /// Explicit read-only implementation returning the same Parent as an IParentDocument;
        /// NotMapped keeps it out of the stored columns.
        /// </summary>
        [Schema.NotMapped]
        IParentDocument ICanExchangeWithGismChild.Parent
        {
            get { return Parent; }
        }
        private MoveOrderCommitDocument _next;
        /// <summary>
        /// Not Required, so it may stay null; MoveOrderCommitDocument holds a Required Previous of
        /// this type, but nothing here keeps the two links in step.
        /// </summary>
        public MoveOrderCommitDocument Next
        {
            get { return _next; }
            set
            {
                if (_next == value)
                    return;
                _next = value;
                OnPropertyChanged("Next");
            }
        }

        [field: NonSerialized]
        public event ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
