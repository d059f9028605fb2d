using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    
    /// <summary>
    /// Коллекция версий объектов из справочников эталонов и профилей.
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [LocalizedName("EntityVersion[]", "ru-RU")]
    [LocalizedName("EntityVersion[]")] //en locale implicity  
    [ProgId("Alnotor.Warehouse.EntityVersionCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EntityVersionCollection : ThreadSafeCollection<EntityVersion>, ISerializable
    {
        /// <summary>
        /// Клиентский конструктор коллекции версии объектов.
        /// </summary>
        public EntityVersionCollection()
            : base()
        {
        }

        #region ISerializable Members

        /// <summary>
        /// Same reflective restore as DocumentTypeCollection: items are placed directly and skip
        /// the OnInsert duplicate check.
        /// </summary>
        private EntityVersionCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            // The count is read but not used; the list length comes from the array.
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo fi = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fi.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_items", ToArray());
            info.AddValue("_count", Count);
        }

        #endregion

        /// <summary>
        /// Метод является вызываемым обработчиком событий при вставке элемента коллекции в коллекцию
        /// <seealso cref="Alnotor.Collections.ThreadSafeCollection{T}.OnInsert"/>.
        /// </summary>
        protected override void OnInsert(int index, EntityVersion obj)
        {
            // Base insert first, then the Id check; unlike DocumentTypeCollection there is no way
            // to turn the check off.
            base.OnInsert(index, obj);

            // Вставляем типовую проверку на основе первичных ключей.
            // Каждый объект имеет идентификатор, уникальный для всей коллекции.

            if (this.FindById(obj.Id) != null)
                throw new System.ArgumentException("EntityVersionCollection already contains element with Id = " + obj.Id + ".");
        }

        /// <summary>
        /// Метод выполняет первичный поиск по уникальному полю объекта полю Id в текущей коллекции.
        /// </summary>
        /// <param name="id">Значение поля для поиска.</param>
        /// <returns>Найденный объект версии товара</returns>
        public EntityVersion FindById(string id)
        {
            if (this.Count == 0) return null;

            foreach (EntityVersion item in this)
                if (item.Id == id)
                    return item;

            return null;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля Version.
        /// </summary>
        /// <param name="version">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция объектов версии товара</returns>
        public EntityVersionCollection FindByVersion(int version)
        {
            if (this.Count == 0) return new EntityVersionCollection();

            // Result collections validate Ids, but the source already holds unique Ids, so
            // filtered copies do not clash.
            EntityVersionCollection result = new EntityVersionCollection();

            foreach (EntityVersion item in this)
                if (item.Version == version)
                    result.Add(item);

            return result;
        }

    }

}
