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
    public class LabelName : IDirectoryItemBase, ILogTrackerEntity
    {
        public LabelName() { }

        public LabelName(string name, bool isDefault)
        {
            this.Name = name;
            this.Default = isDefault;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(300), Index]
        public string Name { get; set; }

        public bool Default { get; set; }

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
