/*
 * Defines a serializable link record that pairs an object id with a classificator id, and a typed
 * list of such links. Both ids are strings written by name in GetObjectData only when non-null.
 * The private constructor restores only the names it finds. The collection checks element types in
 * OnValidate, stores items in the CollectionBase list, and serializes them as an array plus count.
 * It filters links by either id, returning new collections that share the same instances.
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

    #region ClassificatorUsing

    /// <summary>
    /// ClassificatorUsing
    /// </summary>
    [Guid("9388feba-592b-4409-9fb8-20eb2ed3d113")]
    [EntityBind("Alnotor.Warehouse.ClassificatorUsing")]
    [EntityType(EntityTypeCode.Document)]
    [LocalizedName("ClassificatorUsing")]
    public class ClassificatorUsing : ISerializable
    {
        /// <summary>
        /// Both ids stay null after deserialization when their entries are absent.
        /// </summary>
        private string objectId;
        private string classificatorId;

        #region Constructors
        /// <summary>
        /// Класс ClassificatorUsing
        /// </summary>
        public ClassificatorUsing()
            : base() { }

        /// <summary>
        /// Entries are copied into a Hashtable first so each field can be tested with Contains. A
        /// field whose name is missing keeps its default of null.
        /// </summary>
        private ClassificatorUsing(SerializationInfo info, StreamingContext context)
        {
            Hashtable map = new Hashtable();
            SerializationInfoEnumerator membersEnum = info.GetEnumerator();

            while (membersEnum.MoveNext())
            {
                SerializationEntry entry = membersEnum.Current;
                // Hashtable.Add throws on a repeated key, so duplicate entry names would stop
                // deserialization.
                map.Add(entry.Name, entry.Value);
            }

            if (map.Contains("objectId"))
                this.objectId = Convertion.Convert(map["objectId"], typeof(string)) as string;

            if (map.Contains("classificatorId"))
                this.classificatorId = Convertion.Convert(map["classificatorId"], typeof(string)) as string;

        }

        #endregion


        [LocalizedName("ObjectId")]
        public string ObjectId
        {
            get
            {
                return objectId;
            }
            set
            {
                // The change hook fires only when the new string differs in content from the
                // stored one.
                if (objectId != value)
                {
                    objectId = value;
                    OnObjectIdChanged();
                }
            }
        }
        /// <summary>
        /// Вызывается при изменении свойства ObjectId
        /// </summary>
        protected virtual void OnObjectIdChanged() { }

        [LocalizedName("ClassificatorId")]
        public string ClassificatorId
        {
            get
            {
                return classificatorId;
            }
            set
            {
                // string != compares content, so setting an equal classificator id again does not
                // call OnClassificatorIdChanged.
                if (classificatorId != value)
                {
                    classificatorId = value;
                    OnClassificatorIdChanged();
                }
            }
        }
        /// <summary>
        /// Вызывается при изменении свойства ClassificatorId
        /// </summary>
        protected virtual void OnClassificatorIdChanged() { }

        /// <summary>
        /// Null ids are left out, which matches the constructor's Contains checks and restores them
        /// as null.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.objectId != null)
                info.AddValue("objectId", this.objectId);
            if (this.classificatorId != null)
                info.AddValue("classificatorId", this.classificatorId);
        }

    }

    #endregion
    #endregion

    /// <summary>
    /// ClassificatorUsing[]
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [LocalizedName("ClassificatorUsing[]")]
    public class ClassificatorUsingCollection :
        CollectionBase, ISerializable
    {
        #region Constructors
        /// <summary>
        /// Класс ClassificatorUsingCollection
        /// </summary>
        public ClassificatorUsingCollection()
            : base() { }

        /// <summary>
        /// All items are validated before any is added, so one bad element throws ArgumentException
        /// and stores nothing. A null argument throws ArgumentNullException.
        /// </summary>
        public ClassificatorUsingCollection(ICollection collection)
            : base()
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object item in collection)
                OnValidate(item);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Chaining to this() starts with an empty list, which is then replaced by an ArrayList
        /// over the "_items" array assigned to CollectionBase's private "list" field by reflection.
        /// </summary>
        private ClassificatorUsingCollection(SerializationInfo info, StreamingContext context)
            : this()
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo listField = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);

            listField.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Items go out as an object array copy, alongside the count.
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Runs before inserts and removals through List. It rejects null and any type not
        /// assignable to ClassificatorUsing, and the message names the rejected value or
        /// "&lt;null&gt;".
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(ClassificatorUsing).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString()
                    + " cannot contain '"
                    + (element == null ? "<null>" : element.ToString())
                    + "'. It can only contain objects of " + typeof(ClassificatorUsing).FullName + " type");
            base.OnValidate(element);
        }
        /// <summary>
        /// Every assignment through the IList indexer throws here. The typed indexer has no setter,
        /// so items change only by Remove and Add.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region CollectionBase members

        /// <summary>
        /// Adding through List runs OnValidate and returns the index. Duplicate instances are
        /// allowed.
        /// </summary>
        public int Add(ClassificatorUsing classificatorUsing)
        {
            return this.List.Add(classificatorUsing);
        }

        public int IndexOf(ClassificatorUsing classificatorUsing)
        {
            return this.List.IndexOf(classificatorUsing);
        }

        /// <summary>
        /// ClassificatorUsing does not override Equals, so lookups and removal match by reference.
        /// </summary>
        public bool Contains(ClassificatorUsing classificatorUsing)
        {
            return this.List.Contains(classificatorUsing);
        }

        /// <summary>
        /// CollectionBase's IList.Remove throws ArgumentException when the item is not present.
        /// </summary>
        public void Remove(ClassificatorUsing classificatorUsing)
        {
            this.List.Remove(classificatorUsing);
        }

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the inner list.
        /// </summary>
        public ClassificatorUsing this[int index]
        {
            get
            {
                return (ClassificatorUsing)this.List[index];
            }
        }

        #endregion

        #region Find Utilities
        /// <summary>
        /// Every link with an equal ObjectId is copied by reference into a new collection in
        /// original order. For example, three links with ids "A", "B", "A" and argument "A" give
        /// two items.
        /// </summary>
        public ClassificatorUsingCollection FindByObjectId(string objectId)
        {
            if (this.Count == 0)
                return new ClassificatorUsingCollection();

            ClassificatorUsingCollection result = new ClassificatorUsingCollection();
            foreach (ClassificatorUsing item in this)
            {
                if (item.ObjectId == objectId) result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Same filter on ClassificatorId, using ordinal == string comparison. A null argument
        /// selects links whose ClassificatorId is null.
        /// </summary>
        public ClassificatorUsingCollection FindByClassificatorId(string classificatorId)
        {
            if (this.Count == 0)
                return new ClassificatorUsingCollection();

            ClassificatorUsingCollection result = new ClassificatorUsingCollection();
            foreach (ClassificatorUsing item in this)
            {
                if (item.ClassificatorId == classificatorId) result.Add(item);
            }
            return result;
        }
        #endregion
    }
}
