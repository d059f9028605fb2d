// Written from its callers (066's entities, migrations and seed initializer; 001's CydaLix exchange tasks, which
// derive from it): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.HardTypes;

namespace MelleVia.KIZ.DB
{
    /// <summary>A task of the GS1 portal exchange for some models.</summary>
    public class GS1ExchangeTask
    {
        public enum Types { Import }

        public enum Statuses { None, Requested, Completed }

        [Key]
        public int ID { get; set; }

        [MaxLength(70)]
        public string CrownId { get; set; }

        [Column("CreatedDate")]
        public DateTime CreationTime { get; set; }

        public Types Type { get; set; }

        [Column("State")]
        public Statuses Status { get; set; }

        /// <summary>The file the portal makes for the task; the add-in keeps it with its tasks, not in the database.</summary>
        [NotMapped]
        public string FileName { get; set; }

        [NotMapped]
        public bool Canceled { get; set; }

        [NotMapped]
        public int NumberOfAttempts { get; set; }

        public bool IsError { get; set; }

        public virtual ICollection<DressModel> DressModels { get; set; } = new ObservableCollection<DressModel>();
    }
}
