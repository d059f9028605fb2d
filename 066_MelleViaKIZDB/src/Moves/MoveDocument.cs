/*
 * Models an outgoing move to a required Receiver organization with the same change-notifying
 * pattern: each setter returns early on an unchanged value, otherwise stores it and raises
 * PropertyChanged, plus DocumentTitle or RowCount where those are built from it. It also
 * implements ICanExchangeWithGism: it keeps its ExchangeDocuments and the id of the last one, and
 * leaves adding and finding the last exchange document to DocumentsHelper. Lock state is split
 * between the stored LockDateTime and IsLocked, which reads and writes only through
 * LockableHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;

namespace MelleVia.KIZ.DB.Moves
{
    /// <summary>
    /// Unlike IncomingMoveDocument it carries exchange and lock state, yet it reports the same
    /// DocumentType value, so type names are what separate the two.
    /// </summary>
    public class MoveDocument : ICanExchangeWithGism, INotifyPropertyChanged
    {
        public MoveDocument()
        {
        }

        /// <summary>
        /// Returned by DocumentTypeString, so DocumentTitle for number "7" starts "Отгрузка 7 - "
        /// and is followed by the formatted MoveDocDate.
        /// </summary>
        public const string MoveDocumentTypeName = "Отгрузка";

        /// <summary>
        /// Applied to the backing delegate field, so binary serialization skips attached handlers.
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
        /// Defaults to the local time of construction; the setter's DateTime.Equals check compares
        /// ticks only and ignores Kind.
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
                if (CreateDateTime.Equals(value))
                {
                    return;
                }
                _createTime = value;
                OnPropertyChanged("CreateDateTime");
            }
        }

        [NotMapped]
        public string DocumentTitle
        {
            get
            {
                return $"{DocumentTypeString} {MoveDocNum} - {MoveDocDate:dd.MM.yyyy HH.mm.ss}";
            }
        }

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
                return MoveDocumentTypeName;
            }
        }

        /// <summary>
        /// Starts empty so a new document can take exchange documents at once; virtual so Entity
        /// Framework can lazy-load it like the other collections.
        /// </summary>
        private ICollection<MarcyroniaExchangeDocument> _exchangeDocuments = new ObservableCollection<MarcyroniaExchangeDocument>();
        public virtual ICollection<MarcyroniaExchangeDocument> ExchangeDocuments
        {
            get
            {
                return _exchangeDocuments;
            }
            set
            {
                if (_exchangeDocuments == value)
                {
                    return;
                }
                _exchangeDocuments = value;
                // Only ExchangeDocuments is notified; LastExchangeDocument raises nothing here and
                // is simply recomputed on its next read.
                OnPropertyChanged("ExchangeDocuments");
            }
        }

        [NotMapped]
        public MarcyroniaExchangeDocument LastExchangeDocument
        {
            get
            {
                // Nothing is cached: each read calls DocumentsHelper.GetLastExchangeDocument with
                // this document.
                return DocumentsHelper.GetLastExchangeDocument(this);
            }
        }

        /// <summary>
        /// Stored apart from the computed LastExchangeDocument; the nullable comparison treats two
        /// nulls as equal and null against a Guid as a change.
        /// </summary>
        private Guid? _lastExchangeDocument_DocID;
        public Guid? LastExchangeDocument_DocID
        {
            get
            {
                return _lastExchangeDocument_DocID;
            }
            set
            {
                if (_lastExchangeDocument_DocID == value)
                {
                    return;
                }
                _lastExchangeDocument_DocID = value;
                OnPropertyChanged("LastExchangeDocument_DocID");
            }
        }

        public int RowCount
        {
            get
            {
                // Live count of Positions; it is notified only when the whole collection is
                // replaced.
                return Positions.Count;
            }
        }
        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
            // Passes this document to DocumentsHelper, the same call ReturnSigns and SignDetail
            // make, so all three attach exchange documents the same way.
            DocumentsHelper.AddExchangeDocument(doc, this);
        }

        private Organization _receiver;
        /// <summary>
        /// Required makes Entity Framework validation reject a document saved without a receiver.
        /// </summary>
        [Required]
        public Organization Receiver
        {
            get
            {
                return _receiver;
            }
            set
            {
                if (_receiver == value)
                {
                    return;
                }
                _receiver = value;
                OnPropertyChanged("Receiver");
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
                // Ordinal comparison: a change of letter case counts as a new number, and two
                // nulls count as equal.
                if (string.Equals(_moveDocNum, value, StringComparison.Ordinal))
                {
                    return;
                }
                _moveDocNum = value;
                // DocumentTitle is notified too because it embeds this number.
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
                // DocumentTitle is notified too because it embeds this date.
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

        private ICollection<MovePosition> _positions = new ObservableCollection<MovePosition>();
        public virtual ICollection<MovePosition> Positions
        {
            get
            {
                return _positions;
            }
            set
            {
                // Reference comparison: only a different collection instance raises RowCount and
                // Positions, even if its contents are equal.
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
        /// <summary> Документ вручную скрыт из списка и далее экспороа не будет </summary>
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

        private DateTime? _lockDateTime;
        /// <summary>
        /// Устанавливается, когда начинается любая работа с документом, отличающаяся от открыть-закрыть.
        /// Взаимное исключение цепочки Отчет - Движение - (Приемка - Подтверждение расхождения или Отбраковка) 
        /// </summary>
        /// <remarks>
        /// Блокировка снимается только через метод ЛокальнаяБД.ЗавершитьРаботуСДокументом(....).
        /// Время устанавливается при любом обращении к ЗавершитьРаботуСДокументом, чтобы потом можно было узнать - идет ли в данный момент работа с документом
        /// </remarks>
        public DateTime? LockDateTime
        {
            get
            {
                return _lockDateTime;
            }
            set
            {
                if (_lockDateTime == value)
                {
                    return;
                }
                _lockDateTime = value;
                OnPropertyChanged("LockDateTime");
            }
        }
        /// <summary>
        /// Has no field of its own: the getter asks LockableHelper, and the setter first compares
        /// with the getter so a redundant set neither calls LockableHelper.Set nor notifies. Only
        /// IsLocked is notified here.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return LockableHelper.Get(this);
            }
            set
            {
                if (IsLocked == value)
                {
                    return;
                }
                LockableHelper.Set(this, value);
                OnPropertyChanged("IsLocked");
            }
        }

        private bool _canceledByReceiverAtGism;
        /// <summary>
        /// Признак отмены отгрузки получателем в ГИС.
        /// Хак для нормальной подсветки в гриде.
        /// </summary>
        public bool CanceledByReceiverAtGism
        {
            get
            {
                return _canceledByReceiverAtGism;
            }
            set
            {
                if (_canceledByReceiverAtGism == value)
                {
                    return;
                }
                _canceledByReceiverAtGism = value;
                OnPropertyChanged("CanceledByReceiverAtGism");
            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed on another thread after the null check from
            // being invoked as null.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
