using System;
using System.Collections;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Коллекция подсказок
    /// </summary>
    /// <remarks>
    /// Коллекция является стандартной для .Net и реализует разнообразные итераторы. 
    /// При обращении из C# можно использовать foreach, а из VBNet - оператор For Each...Next.
    /// </remarks>
    public class TextBlockCollection : CollectionBase
    {

        private TextBlock owner;

        /// <summary>
        /// Создает пустую коллекцию элементов.
        /// </summary>
        public TextBlockCollection()
        {
        }
        /// <summary>
        /// Создает новый экземпляр <see cref="TextBlockCollection"/> 
        /// который содержит элементы, которые копируются из указанной коллекции.
        /// </summary>
        /// <param name="collection">коллекция, из которой будут скопированы элементы</param>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> имеет значение null. </exception>
        /// <remarks>
        /// <para>
        /// Исходная коллекция должна реализовывать интерфейс <see cref="ICollection"/> .
        /// </para>
        /// </remarks>
        public TextBlockCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            // Every item is checked before any is copied, so one bad item leaves the collection
            // empty rather than half filled.
            foreach (object child in collection)
                OnValidate(child);

            // AddRange on InnerList skips the OnInsert hook, so the parent link is set by the loop
            // below instead.
            InnerList.AddRange(collection);

            // The owner is still null here, so copied items get a null parent until
            // InternalSetOwner runs.
            foreach (object child in this)
                ((TextBlock)child).InternalSetParent(owner);
        }

        /// <summary>
        /// Replaces the owner and relinks every item already held, so items added before the owner
        /// was known point to it too.
        /// </summary>
        internal void InternalSetOwner(TextBlock owner)
        {
            this.owner = owner;
            foreach (object child in this)
                ((TextBlock)child).InternalSetParent(this.owner);
        }

        protected override void OnValidate(object element)
        {
            // Null is refused, and TextBlock or any type derived from it is accepted.
            if (element == null || !typeof(TextBlock).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(TextBlock).FullName + " type");
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            (value as TextBlock).InternalSetParent(owner);
            base.OnInsert(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            (value as TextBlock).InternalSetParent(null);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an item by index is refused, so the indexer offers only get.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Добавляет подсказку в конец коллекции
        /// </summary>
        /// <param name="textBlock">подсказка, которую нужно добавить</param>
        public int Add(TextBlock textBlock)
        {
            return List.Add(textBlock);
        }

        /// <summary>
        /// Возвращает индекс определённой подсказки в коллекции
        /// </summary>
        /// <param name="textBlock">подсказка, индекс которой хотим узнать</param>
        /// <returns>индекс подсказки в коллекции</returns>
        public int IndexOf(TextBlock textBlock)
        {
            // Returns -1 when the item is absent.
            return List.IndexOf(textBlock);
        }

        /// <summary>
        /// Определяет, находится ли элемент в коллекции.
        /// </summary>
        /// <param name="textBlock">подсказка, находится ли она в коллекции</param>
        /// <returns>true- подсказка есть в коллекции</returns>
        /// <returns>false - подсказка не найдена в коллекции</returns>
        public bool Contains(TextBlock textBlock)
        {
            return List.Contains(textBlock);
        }

        /// <summary>
        /// Удаляет подсказку из коллекции
        /// </summary>
        /// <param name="textBlock">подсказка, которую нужно удалить</param>
        public void Remove(TextBlock textBlock)
        {
            // CollectionBase throws ArgumentException when the item is not in the collection.
            List.Remove(textBlock);
        }

        /// <summary>
        /// Возвращает подсказку с заданным индексом.
        /// </summary>
        public TextBlock this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                return List[index] as TextBlock;
            }
        }



    }
}
