/*
 * Models an incoming move from a required Sender organization as a change-notifying entity whose
 * mapped properties are stored and whose [NotMapped] members are computed on each read. Every
 * setter compares the new value with the stored one and returns early when nothing changed.
 * Otherwise it stores the value and raises PropertyChanged through OnPropertyChanged, also naming
 * any computed property built from it. DocumentTitle and RowCount are derived from the number,
 * date and positions, and Children merges the three follow-up document collections into one
 * sequence of ICanExchangeWithGismChild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Moves;

namespace MelleVia.KIZ.DB.MoveCommits
{
    /// <summary>
    /// Отгрузка на точку
    /// </summary>
    public class IncomingMoveDocument : IParentDocument, IWithoutSendingDocument, INotifyPropertyChanged
    {
        public IncomingMoveDocument()
        {
        }

        /// <summary>
        /// Returned by DocumentTypeString, so it is also the first word of DocumentTitle.
        /// </summary>
        public const string IncomingMoveDocumentTypeName = "Приёмка";

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so binary serialization of
        /// the document skips its subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private int _id;
        [Key]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id == value)
                {
                    return;
                }
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Starts at the local time the object is constructed; a value loaded from the database
        /// replaces it through the setter.
        /// </summary>
        private DateTime _createTime = DateTime.Now;
        public DateTime CreateDateTime
        {
            get
            {
                return _createTime;
            }
            set
            {
                // DateTime.Equals compares ticks only, so a value with the same ticks but a
                // different Kind counts as unchanged and is not stored; MoveDate and MoveDocDate
                // behave the same way.
                if (CreateDateTime.Equals(value))
                {
                    return;
                }
                _createTime = value;
                OnPropertyChanged("CreateDateTime");
            }
        }

        /// <summary>
        /// Recomputed on every read and never stored: with MoveDocNum "15" it reads "Приёмка 15 - "
        /// followed by MoveDocDate as day.month.year and then hour.minute.second, with dots between
        /// the time parts too.
        /// </summary>
        [NotMapped]
        public string DocumentTitle
        {
            get
            {
                return $"{DocumentTypeString} {MoveDocNum} - {MoveDocDate:dd.MM.yyyy HH.mm.ss}";
            }
        }

        /// <summary>
        /// Returns Move, the same value MoveDocument reports, so only DocumentTypeString tells an
        /// incoming document apart by type.
        /// </summary>
        public DocumentType DocumentType
        {
            get
            {
                return DocumentType.Move;
            }
        }

        public string DocumentTypeString
        {
            get
            {
                return IncomingMoveDocumentTypeName;
            }
        }

        /// <summary>
        /// Reads the live count of Positions; a RowCount notification is raised only when the whole
        /// collection is replaced, not when items are added to or removed from it.
        /// </summary>
        public int RowCount
        {
            get
            {
                return Positions.Count;
            }
        }

        private int _orderId;
        /// <summary> Порядковый номер (на случай появления одного и того же документа получателя у разных отправителей. Чтоб не было конфликта PK) </summary>
        [Index]
        public int OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                if (_orderId == value)
                {
                    return;
                }
                _orderId = value;
                OnPropertyChanged("OrderId");
            }
        }

        private Organization _sender;
        /// <summary>
        /// Required makes Entity Framework validation reject a document saved without a sender.
        /// </summary>
        [Required]
        public Organization Sender
        {
            get
            {
                return _sender;
            }
            set
            {
                if (_sender == value)
                {
                    return;
                }
                _sender = value;
                OnPropertyChanged("Sender");
            }
        }

        private DateTime _moveDate = DateTime.Now;
        public DateTime MoveDate
        {
            get
            {
                return _moveDate;
            }
            set
            {
                if (MoveDate.Equals(value))
                {
                    return;
                }
                _moveDate = value;
                OnPropertyChanged("MoveDate");
            }
        }

        private string _moveDocNum;
        public string MoveDocNum
        {
            get
            {
                return _moveDocNum;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so a change of letter case counts as a new
                // number, while two nulls count as equal.
                if (string.Equals(_moveDocNum, value, StringComparison.Ordinal))
                {
                    return;
                }
                _moveDocNum = value;
                // DocumentTitle is notified as well because it is built from this number.
                OnPropertyChanged("DocumentTitle");
                OnPropertyChanged("MoveDocNum");
            }
        }

        private DateTime _moveDocDate = DateTime.Now;
        public DateTime MoveDocDate
        {
            get
            {
                return _moveDocDate;
            }
            set
            {
                if (MoveDocDate.Equals(value))
                {
                    return;
                }
                _moveDocDate = value;
                OnPropertyChanged("DocumentTitle");
                OnPropertyChanged("MoveDocDate");
            }
        }

        /// <summary>
        /// New documents start as Sale until set otherwise.
        /// </summary>
        private TurnoverTypeEnum _turnoverType = TurnoverTypeEnum.Sale;
        public TurnoverTypeEnum TurnoverType
        {
            get
            {
                return _turnoverType;
            }
            set
            {
                if (_turnoverType == value)
                {
                    return;
                }
                _turnoverType = value;
                OnPropertyChanged("TurnoverType");
            }
        }

        /// <summary>
        /// Starts as an empty observable collection so Positions and RowCount work on a new
        /// document; the property is virtual so Entity Framework can supply a lazily loaded
        /// collection.
        /// </summary>
        private ICollection<IncomingMovePosition> _positions = new ObservableCollection<IncomingMovePosition>();
        public virtual ICollection<IncomingMovePosition> Positions
        {
            get
            {
                return _positions;
            }
            set
            {
                // Reference comparison: assigning the same instance does nothing, while any other
                // instance, even with equal contents, raises RowCount and Positions.
                if (_positions == value)
                {
                    return;
                }
                _positions = value;
                OnPropertyChanged("RowCount");
                OnPropertyChanged("Positions");
            }
        }

        private bool _isHide;
        /// <summary> Скрыт вручную </summary>
        public bool IsHide
        {
            get
            {
                return _isHide;
            }
            set
            {
                if (_isHide == value)
                {
                    return;
                }
                _isHide = value;
                OnPropertyChanged("IsHide");
            }
        }

        private ICollection<MoveOrderCancelDocument> _moveOrderCancel = new ObservableCollection<MoveOrderCancelDocument>();
        public virtual ICollection<MoveOrderCancelDocument> MoveOrderCancelDocuments
        {
            get
            {
                return _moveOrderCancel;
            }
            set
            {
                if (_moveOrderCancel == value)
                {
                    return;
                }
                _moveOrderCancel = value;
                // Children is computed from this collection, so it is notified too; the commit and
                // sign collection setters do the same.
                OnPropertyChanged("Children");
                OnPropertyChanged("MoveOrderCancelDocuments");
            }
        }

        private ICollection<MoveOrderCommitDocument> _moveOrderCommit = new ObservableCollection<MoveOrderCommitDocument>();
        public virtual ICollection<MoveOrderCommitDocument> MoveOrderCommitDocuments
        {
            get
            {
                return _moveOrderCommit;
            }
            set
            {
                if (_moveOrderCommit == value)
                {
                    return;
                }
                _moveOrderCommit = value;
                OnPropertyChanged("Children");
                OnPropertyChanged("MoveOrderCommitDocuments");
            }
        }

        private ICollection<MoveCommitSignsDocument> _moveCommitSigns = new ObservableCollection<MoveCommitSignsDocument>();
        public virtual ICollection<MoveCommitSignsDocument> MoveCommitSignsDocuments
        {
            get
            {
                return _moveCommitSigns;
            }
            set
            {
                if (_moveCommitSigns == value)
                {
                    return;
                }
                _moveCommitSigns = value;
                OnPropertyChanged("Children");
                OnPropertyChanged("MoveCommitSignsDocuments");
            }
        }

        [NotMapped]
        public IEnumerable<ICanExchangeWithGismChild> Children
        {
            get
            {
                // Union is deferred, so it reads the three collections when the result is
                // enumerated. Items come as cancel documents, then commit documents, then sign
                // documents, and Union drops any object seen earlier under default equality.
                return MoveOrderCancelDocuments.Cast<ICanExchangeWithGismChild>().Union(this.MoveOrderCommitDocuments.Cast<ICanExchangeWithGismChild>()).Union(MoveCommitSignsDocuments.Cast<ICanExchangeWithGismChild>());
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how notifications are raised; every setter in the class
        /// goes through here.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
