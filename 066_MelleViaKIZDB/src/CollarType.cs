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
    public class CollarType : IDirectoryItemBaseGS1, ILogTrackerEntity
    {
        public CollarType() { }

        public CollarType(string gs1Value, string simpleValue)
        {
            this.GS1Value = gs1Value;
            this.Name = simpleValue;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(100), Index]
        public string Name { get; set; }

        [MaxLength(80), Index]
        public string GS1Value { get; set; }

        public virtual ICollection<DressModelTemplate> UsedIn { get; set; }

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
