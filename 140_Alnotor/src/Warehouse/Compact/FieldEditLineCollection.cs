using Alnotor.Warehouse.Forms;
using System.Collections;
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Коллекция FieldEditLine блоков
    /// </summary>
    public class FieldEditLineCollection : CollectionBase
    {
        /// <summary>
        /// Конструирует пустую коллекцию.
        /// </summary>
        public FieldEditLineCollection()
        {
        }
        /// <summary>
        /// Конструирует копию коллекции FieldEditLine элементов.
        /// </summary>
        /// <param name="collection">Коллекция, которую надо скопировать.</param>
        public FieldEditLineCollection(ICollection collection)
        {
            // A null source is rejected up front, so the copy constructor never yields a
            // half-filled collection.
            if (collection == null)
                throw new System.ArgumentNullException("collection");
            // Every element is validated before any is stored, so one bad element leaves the
            // collection empty rather than partly copied.
            foreach (object obj in collection)
                this.OnValidate(obj);
            // Items go straight to InnerList, which skips the validate and insert hooks that List
            // would run again for each item.
            this.InnerList.AddRange(collection);
        }
        /// <summary>
        /// Execs on call of Add function. Checks if item is FieldEditLine.
        /// </summary>
        /// <param name="element">Элемент, который необходимо проверить.</param>
        protected override void OnValidate(object element)
        {
            // Null and any object that is not a FieldEditLine or a subclass of it are refused, so
            // the indexer's cast can only yield null for a missing element, not a wrong type.
            if (element == null || !typeof(FieldEditLine).IsAssignableFrom(element.GetType()))
                throw new System.ArgumentException(
                    GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString())
                             + "'. It can only contain objects of " + typeof(FieldEditLine).FullName + " type");
            base.OnValidate(element);
        }
        /// <summary>
        /// Добавляет элемент в коллекцию.
        /// </summary>
        /// <param name="block">Элемент, который необходимо добавить в коллекцию.</param>
        /// <returns>Индекс элемента в коллекции.</returns>
        public int Add(FieldEditLine block)
        {
            // Adding through List runs OnValidate, so a null block throws ArgumentException here.
            return List.Add(block);
        }
        /// <summary>
        /// Возвращает индекс указанного элемента.
        /// </summary>
        /// <param name="block">Элемент для которого необходимо вернуть индекс.</param>
        /// <returns>Позиция элемента. Если -1, то такого элемента нет в коллекции.</returns>
        public int IndexOf(FieldEditLine block)
        {
            return List.IndexOf(block);
        }
        /// <summary>
        /// Execs on call of Contains function. Checks if item is in collection.
        /// </summary>
        /// <param name="block">Item to check for containance.</param>
        /// <returns>true if the item is in the collection, otherwise false</returns>
        public bool Contains(FieldEditLine block)
        {
            return List.Contains(block);
        }
        /// <summary>
        /// Execs on call of Remove function. Removes the item from the collection.
        /// </summary>
        /// <param name="block">Item to remove.</param>
        public void Remove(FieldEditLine block)
        {
            List.Remove(block);
        }
        /// <summary>
        /// Индексирует коллекцию.
        /// </summary>
        public FieldEditLine this[int index]
        {
            get
            {
                // An index outside the range throws from the inner list; the as cast itself never
                // fails because validation admits only FieldEditLine.
                return List[index] as FieldEditLine;
            }
        }
    }
}
