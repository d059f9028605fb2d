/*
 * Holds label templates in a thread-safe list that rejects a template whose full name is already
 * present, so FindByName, which searches by full name, finds the only template added under that
 * name. Insertion through Add runs the duplicate check. Deserialization writes the stored array
 * directly and skips it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция шаблонов этикеток
    /// </summary>
    [
    EntityType(EntityTypeCode.List),
    LocalizedName("LabelTemplate[]", "ru-RU"),
    LocalizedName("LabelTemplate[]", ""),
    ProgId("Alnotor.Warehouse.LabelTemplateCollection"),
    ClassInterface(ClassInterfaceType.AutoDual)
    ]
    public class LabelTemplateCollection : ThreadSafeCollection<LabelTemplate>, ISerializable
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public LabelTemplateCollection()
        {
        }
        /// <summary>
        /// A collection of the given templates (the designer's labels' nodes: written from its callers).
        /// </summary>
        public LabelTemplateCollection(List<LabelTemplate> labels)
        {
            // Each template goes through Add and therefore OnInsert. A repeated full name in the
            // list throws partway through, leaving the earlier templates already added, and a null
            // list throws from the foreach.
            foreach (LabelTemplate label in labels)
                Add(label);
        }
        private LabelTemplateCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(System.Object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));

            // Sets CollectionBase's private list field directly to a new ArrayList of the stored
            // items. OnInsert never runs, so duplicates in the stored array are kept as they are.
            System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fieldInfo.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ToArray snapshots the current items under the same _items name the constructor
            // reads.
            info.AddValue("_items", this.ToArray());
            info.AddValue("_count", Count);
        }
        /// <summary>
        /// OnInsert
        /// </summary>
        /// <param name="index">Номер в коллекции</param>
        /// <param name="obj">Объект шаблона</param>
        protected override void OnInsert(int index, LabelTemplate obj)
        {
            // The base hook runs before the duplicate check, so whatever it does happens even when
            // this method then throws and the insertion is refused.
            base.OnInsert(index, obj);

            // The new template's FullName is compared against each existing template's FullName.
            LabelTemplate existsObject = FindByName(obj.FullName());
            // Because full names are compared, Price under directory Zebra and Price with no
            // directory are both accepted. A second Zebra\Price throws, with a message that shows
            // only the bare Name.
            if (existsObject != null)
            {
                throw new ArgumentException("LabelTemplateCollection already contains element with Name = " + obj.Name + ".");
            }
        }
        /// <summary>
        /// Выбирает из коллекции объекты по условию
        /// </summary>
        public LabelTemplate FindByName(String name)
        {
            if (Count == 0)
            {
                return null;
            }

            foreach (LabelTemplate labelTemplate in this)
            {
                // Returns the first template whose FullName equals the argument by ordinal
                // comparison, or null when none does. Templates that have a DirName must be looked
                // up by the combined directory-and-name form.
                if (labelTemplate.FullName() == name)
                {
                    return labelTemplate;
                }
            }
            return null;
        }
        /// <summary>
        /// Выбирает из коллекции объекты по условию
        /// </summary>
        public LabelTemplateCollection FindByTemplateCode(String templateCode)
        {
            if (Count == 0)
            {
                return new LabelTemplateCollection();
            }

            LabelTemplateCollection result = new LabelTemplateCollection();

            foreach (LabelTemplate item in this)
            {
                // Template codes may repeat, so this returns a new collection of every match,
                // which is empty but not null when nothing matches.
                if (item.TemplateCode == templateCode)
                {
                    result.Add(item);
                }
            }

            return result;
        }
    }
}
