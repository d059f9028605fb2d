// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.HardTypes;

namespace MelleVia.KIZ.DB
{
    /// <summary>What the models of one kind share: name, maker, furs, collar, sleeve, images.</summary>
    public class DressModelTemplate : ILogTrackerEntity
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(200), Index]
        public string ModelName { get; set; }

        [MaxLength(300), Index]
        public string FullName { get; set; }

        public virtual LabelName LabelName { get; set; }

        public virtual Country Country { get; set; }

        public virtual Manufacturer Manufacturer { get; set; }

        public virtual BrandName BrandName { get; set; }

        public virtual Declaration Declaration { get; set; }

        [Required]
        public virtual FurType MainFur { get; set; }

        public virtual ICollection<FurType> OtherFurs { get; set; } = new ObservableCollection<FurType>();

        public virtual CollarType CollarType { get; set; }

        public virtual SleeveType SleeveType { get; set; }

        public bool HasHood { get; set; }

        public string Sex { get; set; }

        /// <summary>The file of the first image, or null.</summary>
        [NotMapped]
        public string MainImagePath
        {
            get { return Images.Select(x => x.FileName).FirstOrDefault(); }
        }

        public virtual ICollection<Image> Images { get; set; } = new ObservableCollection<Image>();

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
