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
    public class Country : IDirectoryItemBaseGS1, ILogTrackerEntity
    {
        public Country() { }

        public Country(string name, string gs1Value, int? priority)
        {
            this.Name = name;
            this.GS1Value = gs1Value;
            this.Priority = priority;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(200), Index]
        public string Name { get; set; }

        [MaxLength(150), Index]
        public string GS1Value { get; set; }

        public int? Priority { get; set; }

        public virtual ICollection<Manufacturer> Manufacturers { get; set; } = new ObservableCollection<Manufacturer>();

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
