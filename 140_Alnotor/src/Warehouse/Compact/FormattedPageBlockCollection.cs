/*
 * Keeps an ordered list of page blocks and refuses any element that is not a FormattedPageBlock.
 * Every add, insert and set goes through OnValidate, and the copying constructor checks each
 * element before adding them all at once.
 */
using System;
using System.Collections;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Коллекция блоков страницы
    /// </summary>
    public class FormattedPageBlockCollection : System.Collections.CollectionBase
    {
        public FormattedPageBlockCollection()
            : base()
        {
        }

        public FormattedPageBlockCollection(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // All elements are checked first, so a bad one throws before anything is added.
            foreach (object o in collection)
            {
                OnValidate(o);
            }

            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Переопределяем валидацию типов
        /// </summary>
        /// <param name="element"></param>
        protected override void OnValidate(object element)
        {
            // Null is rejected along with any type that is not a FormattedPageBlock or derived
            // from it.
            if (element == null || !typeof(FormattedPageBlock).IsAssignableFrom(element.GetType()))
            {
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" +
                    (element == null ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(FormattedPageBlock).FullName + " type");
            }
            base.OnValidate(element);
        }

        public int Add(FormattedPageBlock block)
        {
            return List.Add(block);
        }

        public int IndexOf(FormattedPageBlock block)
        {
            return List.IndexOf(block);
        }

        public bool Contains(FormattedPageBlock block)
        {
            return List.Contains(block);
        }

        public void Remove(FormattedPageBlock block)
        {
            List.Remove(block);
        }

        /// <summary>
        /// Read-only by index; elements are replaced with Remove and Add.
        /// </summary>
        public FormattedPageBlock this[int index]
        {
            get { return ((FormattedPageBlock)List[index]); }
        }
    }
}
