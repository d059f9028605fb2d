/*
 * Holds a unit of measure: a name, a weight-or-volume flag, a quantity and an id. It serializes
 * itself by hand through ISerializable. GetObjectData writes the fields under fixed keys, and the
 * private constructor reads them back by the same keys, so a missing key leaves that field at its
 * default. Each setter calls its virtual On...Changed hook only when the value really changes, so
 * subclasses can react to edits.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Unit of measure of a product
    /// </summary>
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.Unit")]
    [Summary("Единица измерения товара", "")]
    [Guid("a012d6d5-1974-41f8-8f7a-779720394af1")]
    [ProgId("Alnotor.Warehouse.Unit")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Unit : ISerializable
    {
        private string name;
        private bool isWeight;
        private double quantity;
        private string id;

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public Unit() { }

        /// <summary>
        /// Serialization constructor. It copies every entry into a Hashtable first so each key can
        /// be tested and skipped when absent; for example, a unit saved with a null name has no
        /// "name" entry and keeps name null.
        /// </summary>
        private Unit(SerializationInfo info, StreamingContext context)
        {
            Hashtable values = new Hashtable();
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                // Entry names in a SerializationInfo are unique, so this Add does not meet a
                // duplicate key.
                values.Add(entry.Name, entry.Value);
            }

            if (values.Contains("name"))
                name = Convertion.Convert(values["name"], typeof(string)) as string;
            if (values.Contains("isWeight"))
                isWeight = (bool)Convertion.Convert(values["isWeight"], typeof(bool));
            if (values.Contains("quantity"))
                quantity = (double)Convertion.Convert(values["quantity"], typeof(double));
            if (values.Contains("id"))
                id = Convertion.Convert(values["id"], typeof(string)) as string;
        }

        /// <summary>
        /// Name of the unit
        /// </summary>
        [LocalizedName("Имя", "ru-RU")]
        [LocalizedName("Name", "")]
        [Summary("Наименование единицы измерения.", "")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Assigning an equal string does nothing and fires no hook; the != test compares
                // string contents ordinally, not references.
                if (name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }

        /// <summary>
        /// Empty hook called after the name has already changed; a subclass overrides it to react.
        /// </summary>
        protected virtual void OnNameChanged() { }

        /// <summary>
        /// True if the unit measures weight, false if it measures volume
        /// </summary>
        [LocalizedName("МерятьВесом", "ru-RU")]
        [LocalizedName("IsWeight", "")]
        [Summary("Признак того, что единица представляет собой весовую характеристику. Если false - единица  объема.", "")]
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

        protected virtual void OnIsWeightChanged() { }

        /// <summary>
        /// Quantity of the unit
        /// </summary>
        [LocalizedName("Количество", "ru-RU")]
        [LocalizedName("Quantity", "")]
        [Summary("Количественная характеристика единицы измерения.", "")]
        public double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // Exact double comparison: setting 1.0 over 1.0 fires nothing, but any tiny
                // difference does. NaN never equals NaN, so setting NaN again fires the hook every
                // time.
                if (quantity != value)
                {
                    quantity = value;
                    OnQuantityChanged();
                }
            }
        }

        protected virtual void OnQuantityChanged() { }

        /// <summary>
        /// Unique identifier of the unit
        /// </summary>
        [LocalizedName("Id", "ru-RU")]
        [LocalizedName("Id", "")]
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

        protected virtual void OnIdChanged() { }

        /// <summary>
        /// Explicit implementation, reached only through ISerializable, for example by a formatter.
        /// Null strings are left out rather than stored, so the constructor leaves them null. The
        /// bool and double values are always written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (name != null)
                info.AddValue("name", name);
            info.AddValue("isWeight", isWeight);
            info.AddValue("quantity", quantity);
            if (id != null)
                info.AddValue("id", id);
        }
    }
}
