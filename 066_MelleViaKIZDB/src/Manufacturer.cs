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
    public class Manufacturer : IDirectoryItemBase, ILogTrackerEntity
    {
        public Manufacturer() { }

        public Manufacturer(string name)
        {
            this.Name = name;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(200), Index]
        public string Name { get; set; }

        public bool Default { get; set; }

        public virtual ICollection<BrandName> BrandNames { get; set; } = new ObservableCollection<BrandName>();

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
