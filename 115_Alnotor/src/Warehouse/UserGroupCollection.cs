using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Collections;

using Alnotor.Data;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Entities collection class.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.UserGroupCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.List)]
    public class UserGroupCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UserGroupCollection() { }        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="collection">Collection contains Element type elements.</param>
        public UserGroupCollection(ICollection collection)
        {
            // Every element is validated before any is added, so one wrong item leaves the
            // collection empty instead of half filled.
            if (collection == null) throw new ArgumentNullException("collection");
            foreach (object element in collection) OnValidate(element);
            // AddRange on InnerList skips OnInsert, so the duplicate and id checks do not apply to
            // elements passed here.
            InnerList.AddRange(collection);
        }		
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private UserGroupCollection(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
        {
            // The stored count is converted and read, but the list is rebuilt from all items in
            // the array.
            Array items = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // CollectionBase keeps its items in a private field named list; reflection replaces it
            // directly because no public setter exists.
            System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fieldInfo.SetValue(this, new ArrayList(items));
        }

        /// <summary>
        /// Validation of element to add to collection.
        /// </summary>
        protected override void OnValidate(object element)
        {
	        CheckCollectionItemType(element, typeof(UserGroup));
	        base.OnValidate(element);
        }
        /// <summary>
        /// Performs additional custom processes when inserting a new element into the collection.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert value.</param>
        /// <param name="value">The new value of the element at index.</param>
        protected override void OnInsert(int index, object value) 
        {
            // Reference duplicates are rejected first; a second object with the same Id is
            // rejected next, so ids stay unique among items added through List.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
            
            UserGroup addedElement = value as UserGroup;
            // A null element fails here with NullReferenceException.
            if (FindById(addedElement.Id) != null)
                throw new ArgumentException("UserGroupCollection already contains element with Id = " + addedElement.Id.ToString() + ".");

            base.OnInsert(index, value);
        }
        /// <summary>
        /// The non processed call of the method.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing by index is blocked because it would bypass the duplicate and id checks
            // made in OnInsert.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds an element to the end of the collection.
        /// </summary>
        /// <param name="userGroup">The new element.</param>
        /// <returns>Index at which the new element has been added.</returns>
        public int Add(UserGroup userGroup)
        {
            return List.Add(userGroup);
        }
        /// <summary>
        /// Determines the index of element.
        /// </summary>
        /// <param name="userGroup">The element to locale. Can be null.</param>
        /// <returns>The zero-based index of the element, if element is found; otherwise, -1.</returns>
        public int IndexOf(UserGroup userGroup)
        {
            return List.IndexOf(userGroup);
        }
        /// <summary>
        /// Determines whether a collection contains element.
        /// </summary>
        /// <param name="userGroup">The element to locate. Can be null.</param>
        /// <returns>true, if the value parameter is found in the collection; otherwise, false.</returns>
        public bool Contains(UserGroup userGroup)
        {
            return List.Contains(userGroup);
        }
        /// <summary>
        /// Removes the first occurrence of a specific element from the collection.
        /// </summary>
        /// <param name="userGroup">The element to remove from the collection. Can be null.</param>
        public void Remove(UserGroup userGroup)
        {
            List.Remove(userGroup);
        }

        /// <summary>
        /// The indexer.
        /// </summary>
        public UserGroup this[int index]
        {
            get { return List[index] as UserGroup; }
        }

        /// <summary>
        /// Finds the first element of the collection by the specified name.
        /// </summary>
        /// <param name="name">UserGroup name. Can be null.</param>
        /// <returns> The first element, that founded.</returns>
        public UserGroup FindByName(string name)
        {
            // Comparison is ordinal and case-sensitive; a null name matches only groups whose Name
            // is null.
            if (Count == 0) return null;
            foreach (UserGroup ug in this)
                if (ug.Name == name)
                    return ug;
            return null;
        }
        /// <summary>
        /// Finds the first element of the collection by the specified id.
        /// </summary>
        /// <param name="id">UserGroup id. Can be null.</param>
        /// <returns> The first element, that founded.</returns>
        public UserGroup FindById(string id)
        {
            if (Count == 0) return null;
            foreach (UserGroup ug in this)
                if (ug.Id == id)
                    return ug;
            return null;
        }
        /// <summary>
        /// Finds elements in the collection by the specified batch mode.
        /// </summary>
        /// <param name="batchMode">A boolean value to search in collection.</param>
        /// <returns>This method returns the UserGroupCollection containing the search results.</returns>
        public UserGroupCollection FindByBatchMode(bool batchMode)
        {
            // The result holds the same UserGroup objects, not copies, so changes made through it
            // show up in this collection.
            if(Count == 0) return new UserGroupCollection();
            UserGroupCollection ugc = new UserGroupCollection();
            foreach (UserGroup ug in this)
                if (ug.BatchMode == batchMode)
                    ugc.Add(ug);
            return ugc;
        }
        /// <summary>
        /// Finds elements in the collection by the specified server side inventory flag.
        /// </summary>
        /// <param name="serverSideInventory">indicates whether this user group use Server Side Inventory.</param>
        /// <returns>This method returns the UserGroupCollection containing the search results.</returns>
        public UserGroupCollection FindByServerSideInventory(bool serverSideInventory)
        {
            if (Count == 0) return new UserGroupCollection();
            UserGroupCollection ugc = new UserGroupCollection();
            foreach (UserGroup ug in this)
                if (ug.ServerSideInventory == serverSideInventory)
                    ugc.Add(ug);
            return ugc;
        }
    }
}
