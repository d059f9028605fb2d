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
    /// <summary>A marking tag (KIZ).</summary>
    public class KIZEntity : ILogTrackerEntity
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(20)]
        public string GTIN { get; set; }

        [MaxLength(40)]
        public string Serial { get; set; }

        public virtual Remain Owner { get; set; }

        public virtual DressModel DressModel { get; set; }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
