/*
 * Entity for a document that moves goods from a source store to a destination store. It is dated
 * when it is created and starts with an empty observable collection of positions. Its ID reaches
 * ILogTrackerEntity through an explicit implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Stores
{
    public class StoreMovementDocument : ILogTrackerEntity
    {
        private DateTime _date;

        #region Конструктор

        public StoreMovementDocument()
        {
            // The default is the local time at construction. A value set later, for example when
            // the entity is loaded, replaces it.
            this.Date = DateTime.Now;

            this.MovementPositions = new System.Collections.ObjectModel.ObservableCollection<StoreMovementPosition>();
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Склад источник
        /// </summary>
        public Store SourceStore { get; set; }
        /// <summary>
        /// Склад назначение
        /// </summary>
        public Store DistanceStore { get; set; }

        /// <summary>
        /// Позиции
        /// </summary>
        public virtual ICollection<StoreMovementPosition> MovementPositions { get; set; }

        #endregion


        #region Реализация ILogTrackerEntity

        /// <summary>
        /// The explicit implementation maps the tracker's Id onto ID without adding a second public
        /// property.
        /// </summary>
        int ILogTrackerEntity.Id
        {
            get { return this.ID; }
        }

        #endregion
    }
}
