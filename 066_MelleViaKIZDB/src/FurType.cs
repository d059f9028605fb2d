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
    public class FurType : IDirectoryItemBase, ILogTrackerEntity
    {
        public FurType() { }

        public FurType(string name, TNVED tnved, bool decorative)
        {
            this.Name = name;
            this.TNVED = tnved;
            this.Decorative = decorative;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(50), Index]
        public string Name { get; set; }

        public bool Decorative { get; set; }

        public bool IsGs1Template_f08_0201 { get; set; }

        [Required]
        public virtual TNVED TNVED { get; set; }

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
