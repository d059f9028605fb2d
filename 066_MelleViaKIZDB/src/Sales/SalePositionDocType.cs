using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Sales
{
    /// <summary>
    /// Формат позиции для печати в документе "Чек"
    /// <remarks>
    /// Позиция изделия по 32Fz
    /// </remarks>
    /// </summary>
    public class SalePositionDocType : ILogTrackerEntity
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
    }

}
