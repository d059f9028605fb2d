using System.Collections.Generic;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Partially reusable C#3.0 implementation for an List based on an List&lt;T&gt;
    /// </summary>
    public partial class PartialCollection<T> : IList<T>
    {
        /// <summary>Пределы максимального размера "куска" списка данных</summary>
        private int _nMaxCapacity = 10000;

        /// <summary>Вложенные списки данных</summary>
        private List<List<T>> _list = new List<List<T>>();

        public PartialCollection()
        {
        }

        /// <summary>
        /// A capacity of zero makes every index and Add fail with a divide-by-zero error; a
        /// negative one fails when the first chunk is created.
        /// </summary>
        public PartialCollection(int nMaxCapacity)
            : this()
        {
            _nMaxCapacity = nMaxCapacity;
        }

        #region IList<T> Members

        public T this[int index]
        {
            get
            {
                // Chunk mapping assumes every chunk before the last is full: with a capacity of
                // 10000, index 23456 maps to chunk 2, slot 3456.
                int outerIndex = index / _nMaxCapacity;    // Находим внешний блок списка
                int innerIndex = index % _nMaxCapacity;    // Получаем внутренний индекс

                return _list[outerIndex][innerIndex];
            }
            set
            {
                int outerIndex = index / _nMaxCapacity;    // Находим внешний блок списка
                int innerIndex = index % _nMaxCapacity;    // Получаем внутренний индекс

                _list[outerIndex][innerIndex] = value;
            }
        }

        #endregion

        #region ICollection<T> Members

        /// <summary>
        /// Fills the first chunk that has room; since nothing here removes from a chunk, that is
        /// always the last one.
        /// </summary>
        public void Add(T item)
        {
            foreach (List<T> subList in _list)
            {
                if (subList.Count >= _nMaxCapacity) continue;

                // На этом подсписке найдется место
                subList.Add(item);
                return;
            }

            // Все подсписки заполнены (или вообще список пуст)
            List<T> list = new List<T>(_nMaxCapacity);
            list.Add(item);
            _list.Add(list);
        }

        public void Clear()
        {
            foreach (List<T> subList in _list)
                subList.Clear();
            _list.Clear();
        }

        public int Count
        {
            get
            {
                int count = 0;
                foreach (List<T> subList in _list)
                    count += subList.Count;
                return count;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// The enumerator reads through this list's own indexer and Count, so it sees changes made
        /// while it runs.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return new PartialEnumerator<T>(this);
        }

        #endregion
    }
}
