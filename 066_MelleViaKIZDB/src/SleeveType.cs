/*
 * Directory entity for a sleeve type. It holds a GS1 value and a display name, both indexed, plus
 * the dress model templates that use it. ILogTrackerEntity receives its ID through an explicit
 * implementation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB
{
    /// <summary>
    /// Тип рукава
    /// </summary>
    [Description("Тип рукава")]
    public class SleeveType : IDirectoryItemBaseGS1, ILogTrackerEntity
    {
        public SleeveType() { }
        public SleeveType(string gs1Value, string simpleValue)
        {
            this.GS1Value = gs1Value;
            this.Name = simpleValue;
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(100), Index]
        public string GS1Value { get; set; }

        [MaxLength(80), Index]
        public string Name { get; set; }

        public virtual ICollection<DressModelTemplate> UsedIn { get; set; }

        public override string ToString()
        {
            // If Name is null, this falls back to object.ToString, which gives the type name.
            return this.Name ?? base.ToString();
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }
    }
}
