/*
 * Records one movement of a remain: its dress model, remain, shift, KIZ entity, store and
 * description. The full constructor stamps Date with the local clock, while the parameterless one
 * leaves every member at its default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB
{
    public class RemainMovement : ILogTrackerEntity
    {
        public RemainMovement() { }

        public RemainMovement(DressModel model, Remain remain, int shift, KIZEntity kiz, Store store, string description)
        {
            DressModel = model;
            Remain = remain;
            // Local time, not UTC, so the value depends on the machine's time zone.
            Date = DateTime.Now;
            Shift = shift;
            KIZ = kiz;
            Store = store;
            Description = description;
        }

        [Key]
        public int ID { get; set; }

        [Required]
        public DressModel DressModel { get; set; }

        public Remain Remain { get; set; }

        [Required]
        public DateTime Date { get; set; }

        public int Shift { get; set; }

        public KIZEntity KIZ { get; set; }

        public Store Store { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Explicit implementation, reachable only through an ILogTrackerEntity reference; it
        /// mirrors ID and has no setter.
        /// </summary>
        int ILogTrackerEntity.Id
        {
            get { return ID; }
        }
    }
}
