/*
 * A thread-safe collection of SessionPair objects that serializes itself as an item array plus a
 * count. When deserialized, it rebuilds its contents from the stored array.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class SessionPairCollection : ThreadSafeCollection<SessionPair>, ISerializable
    {
        public SessionPairCollection()
        {
        }

        private SessionPairCollection(SerializationInfo info, StreamingContext context)
        {
            var items = info.GetValue("_items", typeof (object)) as Array;
            var count = (int) Convertion.Convert(info.GetValue("_count", typeof (string)), typeof (int));

            // Restores the contents by putting an ArrayList of the stored items into
            // CollectionBase's non-public list field, found by reflection, rather than adding the
            // items one by one.
            System.Reflection.FieldInfo field = typeof (CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(this, new ArrayList(items));
        }

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_items", ToArray());
            info.AddValue("_count", Count);
        }

        #endregion
    }
}
