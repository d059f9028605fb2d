using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;

namespace MelleVia.KIZ.DB.Sales.GISM
{
    /// <summary>
    /// Список перемаркированных КМ
    /// </summary>
    public class SignDetail : ICanExchangeWithGismChild, ISequenceDocument
    {
        public SignDetail()
        {
        }

        public const string DocumentTypeName = "Перемаркировка";

        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Defaults to the local clock at construction and is replaced by the stored value when the
        /// row is loaded.
        /// </summary>
        public DateTime CreateDateTime { get; set; } = DateTime.Now;

        [NotMapped]
        public string DocumentTitle
        {
            get
            {
                // Unlike the return document, the title carries no number, only the type and
                // creation time. The time uses dots instead of colons.
                return $"{DocumentTypeString} - {CreateDateTime:dd.MM.yyyy HH.mm.ss}";
            }
        }

        /// <summary>
        /// Количество строк
        /// </summary>
        [NotMapped]
        public int RowCount
        {
            get
            {
                // Throws if Positions has been set to null. On a lazy-loading proxy, reading Count
                // loads the whole collection.
                return Positions.Count;
            }
        }

        /// <summary>
        /// Позиции
        /// </summary>
        public virtual ICollection<SalesReturnDocumentPosition> Positions { get; set; } = new ObservableCollection<SalesReturnDocumentPosition>();

        [NotMapped]
        public MarcyroniaExchangeDocument LastExchangeDocument
        {
            get
            {
                return DocumentsHelper.GetLastExchangeDocument(this);
            }
        }

        public Guid? LastExchangeDocument_DocID { get; set; }

        /// <summary>
        /// Документы обмена
        /// </summary>
        public virtual ICollection<MarcyroniaExchangeDocument> ExchangeDocuments { get; set; } = new ObservableCollection<MarcyroniaExchangeDocument>();
        public void AddExchangeDocument(MarcyroniaExchangeDocument doc)
        {
            DocumentsHelper.AddExchangeDocument(doc, this);
        }

        public DocumentType DocumentType
        {
            get
            {
                return DocumentType.Remarking;
            }
        }

        public string DocumentTypeString
        {
            get
            {
                return DocumentTypeName;
            }
        }

        /// <summary> Документ вручную скрыт из списка и далее экспороа не будет </summary>
        public bool IsHide { get; set; }

        /// <summary>
        /// Устанавливается, когда начинается любая работа с документом, отличающаяся от открыть-закрыть.
        /// Взаимное исключение цепочки Отчет - Движение - (Приемка - Подтверждение расхождения или Отбраковка) 
        /// </summary>
        /// <remarks>
        /// Блокировка снимается только через метод ЛокальнаяБД.ЗавершитьРаботуСДокументом(....).
        /// Время устанавливается при любом обращении к ЗавершитьРаботуСДокументом, чтобы потом можно было узнать - идет ли в данный момент работа с документом
        /// </remarks>
        public DateTime? LockDateTime { get; set; }
        /// <summary>
        /// Stored nowhere in this class. Both directions go through LockableHelper with this
        /// document.
        /// </summary>
        public bool IsLocked { get => LockableHelper.Get(this); set => LockableHelper.Set(this, value); }

        /// <summary>
        /// Родительский документ
        /// </summary>
        [Required]
        public SalesReturnDocument Parent { get; set; }

        /// <summary>
        /// Explicit, so the interface sees the parent as IParentDocument. Only the typed, required
        /// Parent is mapped.
        /// </summary>
        [NotMapped]
        IParentDocument ICanExchangeWithGismChild.Parent
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Документ-предшественик
        /// </summary>
        public MarkingSession Previous { get; set; }

        /// <summary>
        /// The explicit implementation hands out the MarkingSession predecessor as
        /// ICanExchangeWithGism, while Entity Framework maps only the typed Previous. It is null
        /// when no predecessor is set.
        /// </summary>
        [NotMapped]
        ICanExchangeWithGism ISequenceDocument.Previous
        {
            get
            {
                return Previous;
            }
        }
    }
}
