/*
 * Defines a unit of measure business object, with a name, a weight-or-volume flag, a quantity and
 * an Id, and a typed collection of such units. Each property setter calls a virtual change hook
 * only when the new value differs from the stored one. The serialization constructor restores
 * whichever of the four stored values are present. The collection refuses nulls, non-Unit objects,
 * the same object twice and a second unit with an equal Id, and it forbids replacement by index.
 * It offers linear searches that return new collections, or the first unit with a given Id.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    #region Описание класса

    /// <summary> Единица измерения товара.</summary>
    [ProgId("Alnotor.Warehouse.Unit")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("a012d6d5-1974-41f8-8f7a-779720394af1")]
    [EntityBindAttribute("Alnotor.Warehouse.Unit")]
    [Summary("Единица измерения товара", "")]
    [EntityType(EntityTypeCode.CollectionElement)]

    #endregion
    public class Unit : BusinessObject
    {
        public Unit()
        {
        }
        /// <summary>
        /// Entries are first copied into a hashtable so each name can be tested with ContainsKey; a
        /// value that was not stored leaves its field at the default (null, false or 0).
        /// </summary>
        private Unit(SerializationInfo info, StreamingContext context)
        {
            Hashtable values = new Hashtable();

            foreach (SerializationEntry entry in info)
            {
                values.Add(entry.Name, entry.Value);
            }

            if (values.ContainsKey("name"))
                name = Convertion.Convert(values["name"], typeof(string)) as String;
            if (values.ContainsKey("isWeight"))
                isWeight = (bool)Convertion.Convert(values["isWeight"], typeof(bool));
            if (values.ContainsKey("quantity"))
                quantity = (double)Convertion.Convert(values["quantity"], typeof(double));
            if (values.ContainsKey("id"))
                id = Convertion.Convert(values["id"], typeof(String)) as String;
        }

        #region Property Name

        private string name;

        #region Описание свойства

        /// <summary> 
        /// Наименование единицы измерения.
        /// </summary>

        #endregion

        [Summary("Наименование единицы измерения.", "")]
        [LocalizedName("Имя", "ru-RU")]
        [LocalizedName("Name", "")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Assigning an equal string again does not call OnNameChanged, because string !=
                // compares contents.
                if (name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }
        /// <summary>
        /// Empty here; subclasses override it to react after the field has already changed.
        /// </summary>
        protected virtual void OnNameChanged()
        {
        }
        #endregion

        #region Property IsWeight

        private bool isWeight;

        #region Описание свойства

        /// <summary> 
        /// Признак того, что единица представляет собой весовую характеристику. Если false - единица  объема.
        /// </summary>

        #endregion

        [Summary("Признак того, что единица представляет собой весовую характеристику. Если false - единица  объема.", "")]
        [LocalizedName("IsWeight", "")]
        [LocalizedName("МерятьВесом", "ru-RU")]
        public bool IsWeight
        {
            get
            {
                return isWeight;
            }
            set
            {
                if (isWeight != value)
                {
                    isWeight = value;
                    OnIsWeightChanged();
                }
            }
        }
        protected virtual void OnIsWeightChanged()
        {
        }
        #endregion

        #region Property Quantity

        private double quantity;

        #region Описание свойства

        /// <summary> 
        /// Количественная характеристика единицы измерения.
        /// </summary>

        #endregion

        [Summary("Количественная характеристика единицы измерения.", "")]
        [LocalizedName("Количество", "ru-RU")]
        [LocalizedName("Quantity", "")]
        public double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // Doubles are compared with !=, so assigning NaN while the field is already NaN
                // still counts as a change and calls the hook again.
                if (quantity != value)
                {
                    quantity = value;
                    OnQuantityChanged();
                }
            }
        }
        protected virtual void OnQuantityChanged()
        {
        }
        #endregion

        #region Property Id
        /// <summary> 
        /// Уникальный идентификатор единицы измерения.
        /// </summary>

        private string id;

        /// <summary>
        /// UnitCollection.OnInsert uses this value to refuse a second unit with an equal Id.
        /// </summary>
        [LocalizedName("Id", "")]
        [LocalizedName("Id", "ru-RU")]
        [Summary("Уникальный идентификатор единицы измерения.", "")]
        [Primary]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        protected virtual void OnIdChanged()
        {
        }
        #endregion


    }

    #region Описание класса

    /// <summary> Коллекция единиц измерения товара.</summary>
    [ProgId("Alnotor.Warehouse.UnitCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Collection)]

    #endregion
    public class UnitCollection : BusinessObjectCollection
    {
        public UnitCollection()
        {
        }
        /// <summary>
        /// As with Condition collections, all elements are validated first; AddRange goes around
        /// OnInsert, so neither repeated objects nor repeated Ids in the given collection are
        /// checked.
        /// </summary>
        public UnitCollection(ICollection collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            foreach (object o in collection)
            {
                this.OnValidate(o);
            }
            this.InnerList.AddRange(collection);
        }

        private UnitCollection(SerializationInfo info, StreamingContext context)
        {
            Array array = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            // Replaces CollectionBase's private list field with a new ArrayList that copies the
            // deserialized array.
            FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fieldInfo.SetValue(this, new ArrayList(array));
        } 
        protected override void OnValidate(object element)
        {
            // Subclasses of Unit are accepted; null and every other type throw ArgumentException.
            if (element == null || !typeof(Unit).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Unit).FullName + " type");
            base.OnValidate(element);
        }
        protected override void OnInsert(int index, object value)
        {
            // Two checks run in order: the same object (by Equals) is refused first, then FindById
            // refuses a different unit that has an equal Id.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
            Unit temp = value as Unit;
            if (FindById(temp.Id) != null)
                throw new ArgumentException("UnitCollection already contains element with Id = " + temp.Id.ToString() + ".");
            base.OnInsert(index, value);
        }
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Any assignment through the non-generic IList indexer throws, so an Id cannot be
            // duplicated by replacing an element.
            throw new NotSupportedException();
        }
        public int Add(Unit unit)
        {
            return List.Add(unit);
        }
        public int IndexOf(Unit unit)
        {
            return List.IndexOf(unit);
        }
        public bool Contains(Unit unit)
        {
            return List.Contains(unit);
        }
        public void Remove(Unit unit)
        {
            List.Remove(unit);
        }
        public Unit this[int index]
        {
            get
            {
                // Returns null for a non-Unit element and throws for an index outside 0..Count-1.
                return List[index] as Unit;
            }
        }
        /// <summary>
        /// Scans every element and returns a new collection that shares the same Unit objects,
        /// empty when nothing matches; the empty shortcut gives the same result as the loop would.
        /// </summary>
        public UnitCollection FindByName(string name)
        {
            if (this.Count == 0) return new UnitCollection();
            UnitCollection res = new UnitCollection();
            foreach (Unit element in this)
            {
                if (element.Name == name) res.Add(element);
            }
            return res;
        }
        public UnitCollection FindByIsWeight(bool isWeight)
        {
            if (this.Count == 0) return new UnitCollection();
            UnitCollection res = new UnitCollection();
            foreach (Unit element in this)
            {
                if (element.IsWeight == isWeight) res.Add(element);
            }
            return res;
        }
        /// <summary>
        /// Uses exact double equality, so a quantity of 0.1+0.2 does not match 0.3.
        /// </summary>
        public UnitCollection FindByQuantity(double quantity)
        {
            if (this.Count == 0) return new UnitCollection();
            UnitCollection res = new UnitCollection();
            foreach (Unit element in this)
            {
                if (element.Quantity == quantity) res.Add(element);
            }
            return res;
        }
        /// <summary>
        /// Returns the first unit whose Id equals id by string value, or null; OnInsert calls this
        /// to keep Ids unique.
        /// </summary>
        public Unit FindById(string id)
        {
            if (this.Count == 0) return null;
            foreach (Unit element in this)
            {
                if (element.Id == id) return element;
            }
            return null;
        }

    }
}
