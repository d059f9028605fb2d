// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Helpers;

namespace MelleVia.KIZ.DB.KIZ
{
    public class RejectMarkedKizDocument
    {
        [Key]
        public int Id { get; set; }

        public DateTime CreateDateTime { get; set; } = DateTime.Now;

        public virtual ICollection<RejectMarkedKizDocumentPosition> Positions { get; set; } = new ObservableCollection<RejectMarkedKizDocumentPosition>();
    }
}
