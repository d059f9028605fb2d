/*
 * Holds one organization's record: identifying strings, role flags, lock and favourite flags, and
 * external-sync fields. Equality and hashing are keyed on GLN rather than on the database key. The
 * interface's Id is served from ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB
{
    public class Organization : ILogTrackerEntity
    {
        [Key]
        public int ID { get; set; }
        public string FullName { get; set; }
        public string GLN { get; set; }
        public string INN { get; set; }
        public string KPP { get; set; }
        public string Address { get; set; }

        public bool IsLocked { get; set; }
        public DateTime? LockDate { get; set; }

        public bool IsRetail { get; set; }
        public bool IsWholesaler { get; set; }
        public bool IsImporter { get; set; }
        public bool IsProducer { get; set; }
        public bool IsEmitent { get; set; }

        public bool Favorite { get; set; }
        public bool IsFromExternalSource { get; set; }
        public bool IsGISMMember { get; set; }
        public DateTime? LastSyncDateTime { get; set; }
        public int ExternalId { get; set; }
        public string DocRegNumber { get; set; }

        public override string ToString()
        {
            // Returns null when FullName is unset.
            return this.FullName;
        }

        /// <summary>
        /// Two organizations are equal when their GLN strings match; an organization without a GLN
        /// equals only itself. ID and every other field are ignored.
        /// </summary>
        public override bool Equals(Object obj)
        {
            Organization c = obj as Organization;
            if (c == null)
            {
                return false;
            }
            else
            {
               // GLN values are compared with ordinal, case-sensitive string equality, so "a" and
               // "A" differ.
               return this.GLN == null ? ReferenceEquals(c, this) : c.GLN == this.GLN;
            }
        }

        public override int GetHashCode()
        {
            // Matches Equals: a null GLN falls back to the identity hash. Because GLN is settable,
            // changing it while the object is in a hash set or dictionary key makes it unfindable.
            return this.GLN == null ? base.GetHashCode() : this.GLN.GetHashCode();
        }

        /// <summary>
        /// This explicit implementation is reachable only through an ILogTrackerEntity reference.
        /// </summary>
        int ILogTrackerEntity.Id
        {
            get
            {
                return this.ID;
            }
        }
    }
}
