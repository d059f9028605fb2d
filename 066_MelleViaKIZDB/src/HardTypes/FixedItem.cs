/*
 * These classes embed a copy of a directory item as a complex type. The base class keeps only the
 * item's Name, and the GS1 subclass also keeps its GS1Value. Equality, hashing and ToString each
 * use one value, so a copy can be compared directly with a directory entity or with another copy.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace MelleVia.KIZ.DB.HardTypes
{
    [ComplexType]
    public class FixedItem: IDirectoryItemBase
    {
        public FixedItem()
        {
            
        }

        public FixedItem(IDirectoryItemBase baseOn)
        {
            // A null source leaves Name null.
            if (baseOn != null)
            {
                this.Name = baseOn.Name;
            }
        }
        public string Name { get; set; }

        /// <summary>
        /// Any object that implements IDirectoryItemBase matches if its Name is the same, so two
        /// items with null Names are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as IDirectoryItemBase;
            if (item == null)
            {
                return false;
            }
            return Name == item.Name;
        }

        public override int GetHashCode()
        {
            if (Name == null)
                return 0;
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }

    [ComplexType]
    public class FixedItemGS1 : FixedItem, IDirectoryItemBaseGS1
    {
        public FixedItemGS1()
        {
            
        }
        
        public FixedItemGS1(IDirectoryItemBaseGS1 baseOn) : base(baseOn)
        {
            if (baseOn != null)
                this.GS1Value = baseOn.GS1Value;
        }

        public string GS1Value { get; set; }

        /// <summary>
        /// Only GS1Value is compared here, so two items with different Names but the same GS1Value
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as IDirectoryItemBaseGS1;
            if (item == null)
            {
                return false;
            }
            return GS1Value == item.GS1Value;
        }

        public override int GetHashCode()
        {
            if (GS1Value == null)
                return 0;
            return GS1Value.GetHashCode();
        }

        public override string ToString()
        {
            return this.GS1Value;
        }
    }

}
