/*
 * Keeps a list of PackedProduct items on top of CollectionBase. It refuses nulls and other types,
 * and Add refuses any item that PackedProduct.Equals reports equal to one already present. Items
 * can be added and removed but never replaced by index. The Find methods scan linearly and return
 * new collections holding the same item references, while Clone copies each item. Binary
 * serialization stores the inner list as an array and restores it into CollectionBase's private
 * list field through reflection.
 */
using System;
using System.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Список товаров
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [Intellisense(true)]
    public class PackedProductCollection : CollectionBase, System.Runtime.Serialization.ISerializable
    {
        #region Constructors
        public PackedProductCollection()
            : base()
        {
        }
        
        /// <summary>
        /// A null source is rejected, and every element is validated before any is added, so one
        /// bad element leaves the collection empty. AddRange writes to InnerList directly and skips
        /// OnInsert, so this path does not check for duplicates.
        /// </summary>
        public PackedProductCollection(ICollection collection)
            : base()
        {
            if (collection == null)
                throw new System.ArgumentNullException("collection");
            
            foreach (object item in collection)
            {
                OnValidate(item);
            }
            
            InnerList.AddRange(collection);
        }
        #endregion Constructors
        
        #region Serialize and Deserialize
        private PackedProductCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base()
        {
            // Rebuilds the state written by GetObjectData. The array is wrapped in a new ArrayList
            // and assigned to CollectionBase's private list field by reflection, because InnerList
            // has no setter. Items restored this way are not validated again.
            var list=info.GetValue("_items", typeof(object)) as System.Array;
            var _count=(int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new ArrayList(list));
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Stores the items as an array together with their count, under the names that the
            // private constructor reads back.
            info.AddValue("_items", InnerList.ToArray());
            info.AddValue("_count", InnerList.Count);
        }
        #endregion Serialize and Deserialize

        #region Base overrides
        protected override void OnValidate(object element)
        {
            // Accepts PackedProduct or any subclass. Anything else, including null, throws an
            // ArgumentException that names the rejected element.
            if (element == null || !(typeof(PackedProduct).IsAssignableFrom(element.GetType())))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + ((element == null) ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(PackedProduct).FullName + " type");
            base.OnValidate(element);
        }
        
        #region new virtual events
        protected override void OnInsert(int index, object value)
        {
            // List.Contains calls Equals, so PackedProduct.Equals decides what counts as a
            // duplicate, not object identity. The check scans the whole list on every insert.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element by index always throws NotSupportedException, so callers must
            // remove the old item and add the new one.
            throw new NotSupportedException();
        }
        #endregion new virtual events
        #endregion Base overrides

        #region Public Methods
        public int Add(PackedProduct packedProduct)
        {
            // Goes through CollectionBase, so OnValidate and OnInsert run, and a null, a wrong
            // type or a duplicate throws.
            return List.Add(packedProduct);
        }

        public int IndexOf(PackedProduct packedProduct)
        {
            return List.IndexOf(packedProduct);
        }

        public bool Contains(PackedProduct packedProduct)
        {
            return List.Contains(packedProduct);
        }

        public void Remove(PackedProduct packedProduct)
        {
            // Removes the first item that PackedProduct.Equals reports equal to the argument.
            List.Remove(packedProduct);
        }
        /// <summary>
        /// Удаляет PackedProduct по полям Product.Id и Packing.Id
        /// </summary>
        /// <param name="productId">Id продукта</param>
        /// <param name="packingId">Id упаковки</param>
        public void RemoveByIds(string productId, string packingId)
        {
            // Matches are gathered into a separate collection first, so this collection is not
            // changed while it is being enumerated. Each removal then deletes the first item equal
            // to that match.
            PackedProductCollection arr = this.FindByIds(productId, packingId);
            foreach (PackedProduct item in arr)
            {
                List.Remove(item);
            }
        }
        /// <summary>
        /// Доступ по индексу к коллекции PackedProduct
        /// </summary>
        /// <param name="index">Индекс в коллекции</param>
        public PackedProduct this[int index]
        {
            // Read-only, because replacement through IList is blocked in OnSet.
            get { return (PackedProduct)(List[index]); }
        } 
        #endregion Public Methods

        #region Option Find Methods
        /// <summary>
        /// Поиск коллекции PackedProduct по продукту.
        /// </summary>
        /// <param name="product">Объект продукта.</param>
        public PackedProductCollection FindByProduct(Product product)
        {
            // The empty check is only a shortcut, since the loop would give the same empty result.
            // Results share the same PackedProduct objects, so changes made through them show up
            // in this collection too.
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                if (p.Product == product)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по упаковке.
        /// </summary>
        /// <param name="packing">Объект упаковки.</param>
        public PackedProductCollection FindByPacking(Packing packing)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Reads each item's Packing property, which may load packings from their offsets.
                if (p.Packing == packing)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по SSCC.
        /// </summary>
        /// <param name="sSCC">SSCC.</param>
        public PackedProductCollection FindBySSCC(string sSCC)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Plain string comparison, so a null argument matches items whose SSCC is null.
                if (p.SSCC == sSCC)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по ID продукта (свойство 
        /// PackedProduct.Product.Id) и ID упаковки товара (свойство 
        /// PackedProduct.Packing.Id).
        /// </summary>
        /// <param name="productId">Свойство PackedProduct.Product.Id</param>
        /// <param name="packingId">Свойство PackedProduct.Packing.Id</param>
        public PackedProductCollection FindByIds(string productId, string packingId)
        {
            // There is no empty shortcut here, but the result is the same. Id comparison is
            // ordinal and case-sensitive, and reading Packing may trigger lazy loads.
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                //добавим условие, что все входящие свойства не могут быть null
                if (p.Product != null && p.Packing != null && p.Product.Id == productId && p.Packing.Id == packingId)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по ID продукта
        /// </summary>
        /// <param name="productId">Свойство PackedProduct.Product.Id</param>
        public PackedProductCollection FindByProductId(string productId)
        {
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Items without a product are skipped. Packing plays no part in this match.
                if (p.Product != null && p.Product.Id == productId)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по сроку годности.
        /// </summary>
        /// <param name="expiredDate">Срок годности.</param>
        public PackedProductCollection FindByExpiredDate(DateTime expiredDate)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Exact DateTime equality, so the time of day must match as well.
                if (p.ExpiredDate == expiredDate)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по количеству (в конкретной упаковке, без пересчета)
        /// </summary>
        /// <param name="quantity">Количество в единицах упаковки.</param>
        public PackedProductCollection FindByQuantity(decimal quantity)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Compares the Quantity property, which under a quantity policy is the unit sum
                // from Quantities rather than the stored field.
                if (p.Quantity == quantity)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по дате регистрации.
        /// </summary>
        /// <param name="registrationDate">Дата регистрации.</param>
        public PackedProductCollection FindByRegistrationDate(DateTime registrationDate)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Exact DateTime equality, so the time of day must match as well.
                if (p.RegistrationDate == registrationDate)
                    arr.Add(p);
            }
            return arr;
        }

        /// <summary>
        /// Поиск коллекции PackedProduct по значению классификатора
        /// </summary>
        /// <param name="classId">Значение классификатора.</param>
        [Intellisense(false)]
        public PackedProductCollection FindByClassificatorId(string classId)
        {
            if (Count == 0)
                return new PackedProductCollection();
            PackedProductCollection arr = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                // Items without a product are skipped, and the match itself is left to the
                // product's ClassificatorIds.Contains.
                if (p.Product != null && p.Product.ClassificatorIds.Contains(classId))
                    arr.Add(p);
            }
            return arr;
        } 
        #endregion Option Find Methods

        /// <summary>
        /// Сделать копию коллекции PackedProduct
        /// </summary>
        public PackedProductCollection Clone()
        {
            // Each item is copied with PackedProduct.Clone, so the new collection holds new
            // PackedProduct objects that still share their Product and Packing references with the
            // originals.
            PackedProductCollection list = new PackedProductCollection();
            foreach (PackedProduct item in List)
            {
                list.Add(item.Clone());
            }
            return list;
        }
    }
}
