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
    /// <summary>A run that loads the marked tags in stock from the state marking system.</summary>
    public class GismStokedMarkedKizSyncSession
    {
        [Key]
        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        public bool IsCompleted { get; set; }
    }
}
