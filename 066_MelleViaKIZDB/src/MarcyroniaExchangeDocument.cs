// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.HardTypes;
using MelleVia.KIZ.DB.ReferenceBooks;

namespace MelleVia.KIZ.DB
{
    /// <summary>A document exchanged with the state marking system for one of the database's documents.</summary>
    public class MarcyroniaExchangeDocument
    {
        [Key]
        public int ID { get; set; }

        public Guid DocID { get; set; } = Guid.NewGuid();

        public MarcyroniaExchangeDocumentStates State { get; set; }

        public int ParentId { get; set; }

        public DocumentType ParentDocumentType { get; set; }

        public string Title { get; set; }

        public int RowCount { get; set; }
    }
}
