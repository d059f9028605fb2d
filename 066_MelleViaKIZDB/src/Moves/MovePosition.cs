/*
 * One shipped line: an Id key, a required owning MoveDocument, a Price, an Nds amount and a Kiz
 * entity.
 */
using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Moves
{
    /// <summary>
    /// Отгрузка
    /// </summary>
    public class MovePosition : ILogTrackerEntity
    {
        public MovePosition()
        {
        }

        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Required makes validation reject a position saved without its document.
        /// </summary>
        [Required]
        public MoveDocument MoveDocument { get; set; }

        public decimal Price { get; set; }

        public decimal Nds { get; set; }

        public KIZEntity Kiz { get; set; }
    }
}
