/*
 * Entity that links one KIZ entity to its store movement document. Its Id is stored in a column
 * named ID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Stores
{
    public class StoreMovementPosition : ILogTrackerEntity
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key, Column("ID")]
        public int Id { get; set; }

        public KIZEntity KIZEntity { get; set; }


        public StoreMovementDocument MovementDocument { get; set; }
    }
}
