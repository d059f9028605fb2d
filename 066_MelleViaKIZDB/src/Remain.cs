// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.HardTypes;

namespace MelleVia.KIZ.DB
{
    /// <summary>The marked and unmarked count of a model in a store.</summary>
    public class Remain
    {
        [Key]
        public int ID { get; set; }

        public int DressModelId { get; set; }

        [ForeignKey("DressModelId")]
        public virtual DressModel DressModel { get; set; }

        public int UnmarkedCount { get; set; }

        public int MarkedCount { get; set; }

        public int? StoreId { get; set; }

        [ForeignKey("StoreId")]
        public virtual Store Store { get; set; }

        [InverseProperty("Owner")]
        public virtual ICollection<KIZEntity> KIZes { get; set; } = new ObservableCollection<KIZEntity>();
    }
}
