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
    /// <summary>A tag marked on a model in a marking session.</summary>
    public class MarkingItem
    {
        [Key]
        public int ID { get; set; }

        public virtual DressModel DressModel { get; set; }

        public virtual KIZEntity KIZEntity { get; set; }

        public virtual MarkingSession MarkingSession { get; set; }
    }
}
