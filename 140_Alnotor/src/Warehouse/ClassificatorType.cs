/*
 * Defines a serializable record holding an exclusive flag and a string key, and a typed list of
 * such records. The record writes its fields by name in GetObjectData and reads them back by name
 * in its private constructor. Any entry that is absent is skipped, so a null Id round-trips as a
 * missing entry. The collection checks each element's type in OnValidate and keeps items in the
 * CollectionBase list. It serializes them as an array plus a count and offers linear searches by
 * flag and by key.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
namespace Alnotor.Warehouse
{
    #region Class definition

    #region ClassificatorType

    /// <summary>
    /// ClassificatorType
    /// </summary>
    [EntityBind("Alnotor.Warehouse.ClassificatorType")]
    [LocalizedName("ClassificatorType")]
    [Guid("8ea8a2cb-a8dc-44ad-b2e9-698d17a75d2d")]
    [EntityType(EntityTypeCode.Document)]
    public class ClassificatorType : ISerializable
    {
        /// <summary>
        /// Backing field for Exclusive; it stays false when deserialization finds no "exclusive"
        /// entry.
        /// </summary>
        private bool exclusive;
        private string id;

        #region Constructors
        /// <summary>
        /// Класс ClassificatorType
        /// </summary>
        public ClassificatorType()
            : base() { }

        /// <summary>
        /// The formatter calls this constructor because the class implements ISerializable. Entries
        /// are first copied into a Hashtable so each field can be tested with Contains instead of
        /// failing on a missing name.
        /// </summary>
        private ClassificatorType(SerializationInfo info, StreamingContext context)
        {
            Hashtable map = new Hashtable();
            SerializationInfoEnumerator membersEnum = info.GetEnumerator();

            while (membersEnum.MoveNext())
            {
                SerializationEntry entry = membersEnum.Current;
                // Hashtable.Add throws on a repeated key, so two entries with the same name would
                // stop deserialization here.
                map.Add(entry.Name, entry.Value);
            }

            // The keys match those written in GetObjectData.
            if (map.Contains("exclusive"))
                this.exclusive = (bool)Convertion.Convert(map["exclusive"], typeof(bool));

            // The "as string" cast gives null when the converted value is not a string.
            if (map.Contains("id"))
                this.id = Convertion.Convert(map["id"], typeof(string)) as string;

        }

        #endregion


        [LocalizedName("Exclusive")]
        public bool Exclusive
        {
            get
            {
                return exclusive;
            }
            set
            {
                // The hook runs only when the value really changes, so assigning true twice calls
                // OnExclusiveChanged once.
                if (exclusive != value)
                {
                    exclusive = value;
                    OnExclusiveChanged();
                }
            }
        }
        /// <summary>
        /// Вызывается при изменении свойства Exclusive
        /// </summary>
        protected virtual void OnExclusiveChanged() { }

        /// <summary>
        /// FindById in the collection compares this value with ==, which for strings is an ordinal,
        /// case-sensitive content comparison.
        /// </summary>
        [LocalizedName("Id")]
        [Primary]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                // string != compares content, so assigning an equal string from another instance
                // does not call OnIdChanged.
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Вызывается при изменении свойства Id
        /// </summary>
        protected virtual void OnIdChanged() { }

        /// <summary>
        /// This is reachable only through ISerializable. "exclusive" is always written, but "id"
        /// only when non-null, which is why the constructor checks Contains for each key.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("exclusive", this.exclusive);
            if (this.id != null)
                info.AddValue("id", this.id);
        }

    }

    #endregion
    #endregion

    /// <summary>
    /// ClassificatorType[]
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [LocalizedName("ClassificatorType[]")]
    public class ClassificatorTypeCollection :
        CollectionBase, ISerializable
    {
        #region Constructors
        /// <summary>
        /// Класс ClassificatorTypeCollection
        /// </summary>
        public ClassificatorTypeCollection()
            : base() { }

        /// <summary>
        /// Every item is validated before any is stored. One null or foreign element throws
        /// ArgumentException and adds nothing, and a null collection throws ArgumentNullException.
        /// </summary>
        public ClassificatorTypeCollection(ICollection collection)
            : base()
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object item in collection)
                OnValidate(item);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Rebuilds the list from the "_items" array by assigning a new ArrayList to
        /// CollectionBase's private "list" field through reflection.
        /// </summary>
        private ClassificatorTypeCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo listField = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);

            listField.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Items are saved as an object array copy, with the count stored beside them.
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// CollectionBase calls this before inserting or removing through List. It rejects null and
        /// any type not assignable to ClassificatorType, while subclasses pass.
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(ClassificatorType).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString()
                    + " cannot contain '"
                    + (element == null ? "<null>" : element.ToString())
                    + "'. It can only contain objects of " + typeof(ClassificatorType).FullName + " type");
            base.OnValidate(element);
        }
        /// <summary>
        /// Throwing here makes every assignment through the IList indexer fail. To replace an item,
        /// Remove it and Add the new one.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region CollectionBase members

        /// <summary>
        /// Going through List runs OnValidate and returns the new index. The same instance can be
        /// added more than once.
        /// </summary>
        public int Add(ClassificatorType classificatorType)
        {
            return this.List.Add(classificatorType);
        }

        public int IndexOf(ClassificatorType classificatorType)
        {
            return this.List.IndexOf(classificatorType);
        }

        /// <summary>
        /// ClassificatorType does not override Equals, so Contains, IndexOf and Remove match by
        /// reference, not by field values.
        /// </summary>
        public bool Contains(ClassificatorType classificatorType)
        {
            return this.List.Contains(classificatorType);
        }

        /// <summary>
        /// CollectionBase's IList.Remove throws ArgumentException when the item is not in the list.
        /// </summary>
        public void Remove(ClassificatorType classificatorType)
        {
            this.List.Remove(classificatorType);
        }

        /// <summary>
        /// The getter casts the stored object. An index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ClassificatorType this[int index]
        {
            get
            {
                return (ClassificatorType)this.List[index];
            }
        }

        #endregion

        #region Find Utilities
        /// <summary>
        /// The result keeps the original order and shares the same instances, not copies. An empty
        /// source gives an empty collection.
        /// </summary>
        public ClassificatorTypeCollection FindByExclusive(bool exclusive)
        {
            if (this.Count == 0)
                return new ClassificatorTypeCollection();

            ClassificatorTypeCollection result = new ClassificatorTypeCollection();
            foreach (ClassificatorType item in this)
            {
                if (item.Exclusive == exclusive) result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Returns the first match, or null if there is none. A null id matches items whose Id is
        /// null.
        /// </summary>
        public ClassificatorType FindById(string id)
        {
            if (this.Count == 0)
                return null;

            foreach (ClassificatorType item in this)
            {
                if (item.Id == id) return item;
            }
            return null;
        }
        #endregion
    }
}
