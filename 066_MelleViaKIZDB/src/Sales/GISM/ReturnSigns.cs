using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;
using MelleVia.KIZ.DB.KIZ;

namespace MelleVia.KIZ.DB.Sales.GISM
{
    /// <summary>
    /// Список КМ для возврата
    /// </summary>
    public class ReturnSigns : ICanExchangeWithGismChild
    {
        public ReturnSigns()
        {
        }

        public const string DocumentTypeName = "Возврат товара";

        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Both dates default to the local clock when the object is constructed. Entity Framework
        /// overwrites them with stored values when it loads a row, so the default only holds for
        /// new documents.
        /// </summary>
        public DateTime ReturnDate { get; set; } = DateTime.Now;

        public DateTime CreateDateTime { get; set; } = DateTime.Now;

        public string DocNumber { get; set; }

        [NotMapped]
        public string DocumentTitle
        {
            get
            {
                // The time is written with dots instead of colons. A null DocNumber leaves two
                // adjacent spaces in the title.
                return $"{DocumentTypeString} {DocNumber} - {CreateDateTime:dd.MM.yyyy HH.mm.ss}";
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
                return DocumentType.SaleReturn;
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
        /// Has no field of its own. Both reading and writing go through LockableHelper with this
        /// document, so the value follows whatever state the helper keeps.
        /// </summary>
        public bool IsLocked { get => LockableHelper.Get(this); set => LockableHelper.Set(this, value); }

        /// <summary>
        /// Родительский документ
        /// </summary>
        [Required]
        public SalesReturnDocument Parent { get; set; }

        /// <summary>
        /// Explicit, so the interface sees the parent as IParentDocument while Entity Framework
        /// maps only the typed, required Parent above.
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
        /// Следующий
        /// </summary>
        public RejectMarkedKizDocument Next { get; set; }
    }
}
