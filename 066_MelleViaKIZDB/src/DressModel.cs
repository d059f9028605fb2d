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
    /// <summary>A model of a fur garment; its older fields kept the template's data as plain items.</summary>
    public class DressModel : ILogTrackerEntity
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(200)]
        public string ModelName { get; set; }

        [MaxLength(20), Index]
        public string GTIN { get; set; }

        public string FullName { get; set; }

        public string ImageName { get; set; }

        public FixedItem LabelName { get; set; } = new FixedItem();

        public FixedItemGS1 Country { get; set; } = new FixedItemGS1();

        public FixedItem Manufacturer { get; set; } = new FixedItem();

        public FixedItem BrandName { get; set; } = new FixedItem();

        public FixedItem Declaration { get; set; } = new FixedItem();

        public FixedItem MainFur { get; set; } = new FixedItem();

        [NotMapped]
        public ICollection<FixedItem> OtherFurs { get; set; } = new List<FixedItem>();

        public FixedItemGS1 CollarType { get; set; } = new FixedItemGS1();

        public FixedItemGS1 SleeveType { get; set; } = new FixedItemGS1();

        public bool HasHood { get; set; }

        public string Sex { get; set; }

        public virtual DressModelTemplate DressModelTemplate { get; set; }

        [InverseProperty("DressModel")]
        public virtual ICollection<KIZEntity> KIZEntities { get; set; } = new ObservableCollection<KIZEntity>();

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
