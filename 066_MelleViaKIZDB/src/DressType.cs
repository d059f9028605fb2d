/*
 * Database entity for a named dress type: a key, a name of at most 50 characters, and the dress
 * model templates that use it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;


namespace MelleVia.KIZ.DB
{
    [Description("???")]
    public class DressType
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(50)]
        public string Name { get; set; }

        public virtual ICollection<DressModelTemplate> UsedIn { get; set; }
    }
}
