using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.KIZ;
using MelleVia.KIZ.DB.Sales.GISM;

namespace MelleVia.KIZ.DB.Sales
{

    /// <summary>
    /// Документ "Возврат товара"
    /// </summary>
    public class SalesReturnDocument : IParentDocument, IWithoutSendingDocument, IDocument, IHidable, ILogTrackerEntity
    {
        /// <summary>
        /// Used as the first word of DocumentTitle through DocumentTypeString.
        /// </summary>
        public const string SaleDocumentTypeName = "Возврат";

        /// <summary>
        /// Initialized here so Children can enumerate a new document without meeting null
        /// collections.
        /// </summary>
        public virtual ICollection<RejectMarkedKizDocument> RejectKizDocuments { get; set; } = new ObservableCollection<RejectMarkedKizDocument>();
        public virtual ICollection<MarkingSession> MarkingSessions { get; set; } = new ObservableCollection<MarkingSession>();
        public virtual ICollection<ReturnSigns> ReturnSigns { get; set; } = new ObservableCollection<ReturnSigns>();
        public virtual ICollection<SignDetail> SignDetails { get; set; } = new ObservableCollection<SignDetail>();

        #region Конструктор
        public SalesReturnDocument()
        {
            this.Positions = new ObservableCollection<SalesReturnDocumentPosition>();
            // Creation and return times are read separately, so they can differ by a few ticks.
            this.CreateDateTime = DateTime.Now;
            ReturnDateTime = DateTime.Now;
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DocNumber { get; set; }

        /// <summary>
        /// Дата и время создания
        /// </summary>
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// Дата и время возврата
        /// </summary>
        public DateTime ReturnDateTime { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Склад, на который осуществляется возврат
        /// </summary>
        public Store Store { get; set; }


        /// <summary>
        /// Позиции
        /// </summary>
        public virtual ICollection<SalesReturnDocumentPosition> Positions { get; set; }

        /// <summary>
        /// Шаблон заголовка
        /// (Возврат № - Дата и время создания)
        /// </summary>
        [NotMapped]
        public string DocumentTitle
        {
            // Title is type name, number and creation time in day.month.year hour.minute.second
            // form with dots between time parts.
            get
            {
                // A null DocNumber prints as an empty gap between type name and the dash.
                return string.Format("{0} {1} - {2:dd.MM.yyyy HH.mm.ss}",
                    this.DocumentTypeString, this.DocNumber,
                    this.CreateDateTime);
            }
        }

        /// <summary>
        /// Количество строк
        /// </summary>
        [NotMapped]
        public int RowCount { get { return Positions.Count; } }

        #endregion

        #region  Реализация IParentDocument

        /// <summary>
        /// Fixed for this class; never read from the database.
        /// </summary>
        public DocumentType DocumentType
        {
            get { return DocumentType.SaleReturn; }
        }
        
        public string DocumentTypeString
        {
            // Always the constant, so every return document shows the same type word.
            get { return SaleDocumentTypeName; }
        }

        /// <summary>
        /// Документ скрыт от отображения в основном списке
        /// </summary>
        public bool IsHide { get; set; }

        /// <summary>
        /// Получить всех дочерних
        /// </summary>
        [NotMapped]
        public IEnumerable<ICanExchangeWithGismChild> Children => ReturnSigns.Cast<ICanExchangeWithGismChild>().
            Concat(RejectKizDocuments.Cast<ICanExchangeWithGismChild>()).
            Concat(MarkingSessions.Cast<ICanExchangeWithGismChild>()).
            Concat(SignDetails.Cast<ICanExchangeWithGismChild>()).ToList();

        #endregion
    }

    /// <summary>
    /// Позиция в документе "Возврат товара"
    /// </summary>
    public class SalesReturnDocumentPosition
    {

        #region Свойства

        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Документ
        /// </summary>
        [Required]
        public SalesReturnDocument SalesReturnDocument { get; set; }

        /// <summary>
        /// Цена возвращения
        /// </summary>
        public decimal ReturnPrice { get; set; }

        /// <summary>
        /// Действителен ли срок годности
        /// </summary>
        public bool IsDateRight { get; set; }

        /// <summary>
        /// Повреждена ли КИЗ
        /// </summary>
        public bool IsKizDamaged { get; set; }

        /// <summary>
        /// КИЗ 
        /// </summary>
        public KIZEntity Kiz { get; set; }

        /// <summary>
        /// Модель
        /// </summary>
        public DressModel Model { get; set; }
        
        /// <summary>
        /// Разметка позиции
        /// </summary>
        public MarkingItem MarkingItem { get; set; }

        /// <summary>
        /// Тип позиции
        /// </summary>
        [NotMapped]
        public SalesReturnDocumentPositionType Type
        {
            get
            {
                // A valid date with an intact tag is a normal return.
                if (IsDateRight && !IsKizDamaged)
                {
                    return SalesReturnDocumentPositionType.KizIsNormal;
                }
                // A valid date with a damaged tag keeps the tag known but marks it damaged.
                if (IsDateRight && IsKizDamaged)
                {
                    return SalesReturnDocumentPositionType.KizIsKnownButDamaged;
                }
                // An invalid date wins over damage: the tag counts as unknown whether damaged or
                // not.
                if (!IsDateRight)
                {
                    return SalesReturnDocumentPositionType.KizIsUnknownOrDateOver;
                }
                // The three checks cover every combination of the two flags, so this line is never
                // reached.
                throw new NotSupportedException("Неизвестный случай");
            }
        }
        #endregion
    }
}
