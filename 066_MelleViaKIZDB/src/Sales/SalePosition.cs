using System;
using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Sales
{
    /// <summary>
    /// Позиция для печати в документе "Чек"
    /// </summary>
    public class SalePosition : ILogTrackerEntity
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }
       
        /// <summary>
        /// Документ продажи
        /// </summary>
        [Required]
        public SaleDocument SaleDocument { get; set; }

        /// <summary>
        /// Цена
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Дата регистрации
        /// </summary>
        public DateTime SaleDate { get; set; }

        /// <summary>
        /// Налог на добавленную стоимость
        /// </summary>
        public decimal Nds { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DocNumber { get; set; }
        
        /// <summary>
        /// Наименование документа
        /// </summary>
        public string DocName { get; set; }
        /// <summary>
        /// Тип строки для вывода (Подиум, Без ндс, полная информация, с датой, ...)
        /// <remarks>
        /// Позиция 2 в документе
        /// </remarks>
        /// </summary>
        public SalePositionDocType DocType { get; set; }

        /// <summary>
        /// Модель продажы. В которой прописаны итемы: "Бренд модели", "Артикул модели", "Размер", "Фирма"...
        /// </summary>
        public KIZEntity Kiz { get; set; }

        /// <summary>
        /// Sale date defaults to local time at construction; SaleDocument is Required, so saving
        /// fails validation until it is set.
        /// </summary>
        public SalePosition()
        {
            // Values read from the database replace this default on load.
            this.SaleDate = DateTime.Now;
        }

    }
}
