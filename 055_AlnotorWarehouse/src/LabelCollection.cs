/*
 * Keeps a thread-safe list of Label objects and serializes it as an item array plus a count. Its
 * filters each return a new collection holding the matching labels from this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// LabelCollection
    /// </summary>
    [
    EntityType(EntityTypeCode.List),
    LocalizedName("Label[]", "ru-RU"),
    LocalizedName("Label[]", ""),
    ProgId("Alnotor.Warehouse.LabelCollection")
    ]
    public class LabelCollection : ThreadSafeCollection<Label>, ISerializable
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public LabelCollection()
        {
        }
        private LabelCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(System.Object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));

            // A new ArrayList is written straight into the private list field declared on
            // CollectionBase, which bypasses Add and any insert hooks. This works only while the
            // base chain of this class includes CollectionBase.
            System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fieldInfo.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ToArray takes a snapshot of the items, and the constructor above reads it back under
            // the same _items name.
            info.AddValue("_items", this.ToArray());
            info.AddValue("_count", Count);
        }
        /// <summary>
        /// Выбирает из коллекции объекты по условию
        /// </summary>
        public LabelCollection FindByTemplateName(String templateName)
        {
            // Whether or not the collection is empty, the result is a new collection and never
            // null. It shares the same Label instances rather than copies.
            if (Count == 0)
            {
                return new LabelCollection();
            }

            LabelCollection result = new LabelCollection();

            foreach (Label item in this)
            {
                // Ordinal string equality, so a null templateName matches labels whose
                // TemplateName is null.
                if (item.TemplateName == templateName)
                {
                    result.Add(item);
                }
            }

            return result;
        }
        /// <summary>
        /// Выбирает из коллекции объекты по условию
        /// </summary>
        public LabelCollection FindByFieldNames(ArrayList fieldNames)
        {
            if (Count == 0)
            {
                return new LabelCollection();
            }

            LabelCollection result = new LabelCollection();

            foreach (Label item in this)
            {
                // Compares list references, not contents: only labels holding the very ArrayList
                // instance passed in are returned. A separate list with the same names matches
                // nothing.
                if (item.FieldNames == fieldNames)
                {
                    result.Add(item);
                }
            }

            return result;
        }
        /// <summary>
        /// Выбирает из коллекции объекты по условию
        /// </summary>
        public LabelCollection FindByFieldValues(ArrayList fieldValues)
        {
            if (Count == 0)
            {
                return new LabelCollection();
            }

            LabelCollection result = new LabelCollection();

            foreach (Label item in this)
            {
                // Uses the same reference comparison as FindByFieldNames, applied to the values
                // list.
                if (item.FieldValues == fieldValues)
                {
                    result.Add(item);
                }
            }

            return result;
        }
    }
}
