/*
 * Directory entity for a TN VED classifier entry. It holds the entry's GS1 part, its reference
 * name, a classifier number of at most 10 characters and the fur types linked to it. The
 * three-argument constructor chains to the parameterless one, so both start with an empty fur type
 * collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelleVia.KIZ.DB.Abstract;


namespace MelleVia.KIZ.DB
{
    public class TNVED : IDirectoryItemBaseGS1, ILogTrackerEntity
    {
        public TNVED()
        {
            this.FurTypes = new ObservableCollection<FurType>();
        }

        public TNVED(string gs1Name, string name, string number)
            : this()
        {
            this.GS1Value = gs1Name;
            this.Name = name;
            this.Number = number;
        }

        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Часть TNVED в формате GS1
        /// </summary>
        [MaxLength(100)]
        public string GS1Value { get; set; }

        /// <summary>
        /// Эталонное имя этого TNVED
        /// </summary>
        [MaxLength(100)]
        public string Name { get; set; }

        /// <summary>
        /// Номер согласно классификатору ТН ВЭД
        /// </summary>
        [MaxLength(10)]
        public string Number { get; set; }
        /// <summary>
        /// Вид(ы) меха
        /// </summary>
        public virtual ICollection<FurType> FurTypes { get; set; }

        public override string ToString()
        {
            // Returns GS1Value rather than Name, and the result is null when GS1Value is unset.
            return this.GS1Value;
        }

        public string ToGS1String()
        {
            // Number fills both of the first two placeholders. For example, Number 6202 and Name
            // Coat give "<6202> 6202 - Coat".
            return string.Format("<{0}> {1} - {2}",
                this.Number, this.Number, this.Name);
        }

        int ILogTrackerEntity.Id { get { return this.ID; } }

    }
}
