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
    public class Declaration : IDirectoryItemBase, ILogTrackerEntity
    {
        public Declaration() { }

        public Declaration(string name, NumberType number, DateTime? date, bool isDefault)
        {
            this.Name = name;
            this.Number = number;
            this.Date = date;
            this.IsDefault = isDefault;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(256), Index]
        public string Name { get; set; }

        public NumberType Number { get; set; }

        public DateTime? Date { get; set; }

        [Column("Default")]
        public bool IsDefault { get; set; }

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
