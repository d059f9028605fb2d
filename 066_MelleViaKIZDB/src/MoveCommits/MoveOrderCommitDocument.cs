/*
 * Represents the closing document of type DocumentTypeName for an IncomingMoveDocument, following
 * the MoveCommitSignsDocument it keeps as Previous and exposes through ISequenceDocument. Each new
 * instance takes a default CommitDocNum built from today's date and a static counter that every
 * constructor call then advances. Lock state goes through LockableHelper and the latest exchange
 * document through DocumentsHelper. Setters raise PropertyChanged only on change, and
 * CommitDocNum, Parent and Previous also notify the members that depend on them.
 */
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;
using System;
using System.Collections.ObjectModel;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace MelleVia.KIZ.DB.MoveCommits
{
    public class MoveOrderCommitDocument : ICanExchangeWithGismChild, ISequenceDocument, ComponentModel.INotifyPropertyChanged
    {
        public const string DocumentTypeName = "Закрытие приёмки";
        int _id;
        DateTime _createDateTime = DateTime.Now;
        Guid? _lastExchangeDocument_DocID;
        bool _isHide;
        DateTime? _lockDateTime;
        IncomingMoveDocument _parent;
        DateTime _commitDocDate = DateTime.Now;
        /// <summary>
        /// Instance field initializers run before the constructor body, so this reads IdForName
        /// before the increment: the first instance in a process gets a number ending in "/1" and
        /// leaves the counter at 2 for the next. The date part is today's local date as
        /// year-month-day.
        /// </summary>
        string _commitDocNum = string.Format("{0:yyyy-MM-dd}/{1}", DateTime.Now, IdForName);
        MoveCommitSignsDocument _previous;
        
        /// <summary>
        /// Static and public, so it is shared by all instances and starts at 1 in each process; it
        /// is not read back from stored documents, so numbering begins again from 1 whenever the
        /// process starts.
        /// </summary>
        public static int IdForName = 1;
        public MoveOrderCommitDocument()
        {
            // Runs for every instance, including those made through the two-argument constructor,
            // so the counter advances even when CommitDocNum is assigned afterwards.
            IdForName++;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the counter is advanced before Parent and
        /// Previous are assigned through their setters.
        /// </summary>
        public MoveOrderCommitDocument(IncomingMoveDocument parent, MoveCommitSignsDocument previous)
            :this()
        {
            Parent = parent;
            Previous = previous;
        }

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
            // Combines the type name with CommitDocNum; the CommitDocNum setter notifies
            // DocumentTitle so the two stay in step.
            get { return string.Format("{0} - {1}", DocumentTypeString, CommitDocNum); }
        }
        public DocumentType DocumentType
        {
            get { return DocumentType.MoveOrderCommit; }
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
        /// Positions are not counted here: a constant -1 is returned whatever Positions holds.
        /// </summary>
        [Schema.NotMapped]
        public int RowCount { get { return -1; } }

        private System.Collections.Generic.ICollection<MarcyroniaExchangeDocument> _exchangeDocuments = new ObservableCollection<MarcyroniaExchangeDocument>();

        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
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
            get { return LockableHelper.Get(this); }
            set
            {
                // Reads the current state through LockableHelper first, so the helper is called
                // and the event raised only on an actual change.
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
                // Raising the explicit interface member's full name lets bindings to
                // ICanExchangeWithGismChild.Parent refresh along with Parent.
                OnPropertyChanged("MelleVia.KIZ.DB.Abstract.ICanExchangeWithGismChild.Parent");
                OnPropertyChanged("Parent");
            }
        }
        public DateTime CommitDocDate
        {
            get { return _commitDocDate; }
            set
            {
                if (System.DateTime.Equals(_commitDocDate, value))
                    return;
                _commitDocDate = value;
                OnPropertyChanged("CommitDocDate");
            }
        }
        public string CommitDocNum
        {
            get { return _commitDocNum; }
            set
            {
                // Ordinal comparison, so a value differing only in letter case still counts as a
                // change.
                if (string.Equals(_commitDocNum, value, System.StringComparison.Ordinal))
                    return;
                _commitDocNum = value;
                OnPropertyChanged("DocumentTitle");
                OnPropertyChanged("CommitDocNum");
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
                // Only Positions is notified, since RowCount here does not depend on it.
                OnPropertyChanged("Positions");
            }
        }
        [Schema.NotMapped]
        IParentDocument ICanExchangeWithGismChild.Parent
        {
            get { return Parent; }
        }
        /// <summary>
        /// Required: a closing document is not stored without the MoveCommitSignsDocument it
        /// follows.
        /// </summary>
        [DataAnnotations.Required]
        public MoveCommitSignsDocument Previous
        {
            get { return _previous; }
            set
            {
                if (_previous == value)
                    return;
                _previous = value;
                // Same pattern as Parent, so bindings through ISequenceDocument.Previous also
                // refresh.
                OnPropertyChanged("MelleVia.KIZ.DB.Abstract.ISequenceDocument.Previous");
                OnPropertyChanged("Previous");
            }
        }
        /// <summary>
        /// Explicit read-only implementation returning Previous as ICanExchangeWithGism; NotMapped
        /// keeps it out of the stored columns.
        /// </summary>
        [Schema.NotMapped]
        ICanExchangeWithGism ISequenceDocument.Previous
        {
            get { return Previous; }
        }

        /// <summary>
        /// NonSerialized on the delegate field keeps subscribers out of the serialized object.
        /// </summary>
        [field: NonSerialized]
        public event ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
