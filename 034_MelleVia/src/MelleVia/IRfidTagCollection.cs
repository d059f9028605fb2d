using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    /// <summary>
    /// COM view of a tag list; the DispIds do not follow the declaration order, so keep each number
    /// with its member.
    /// </summary>
    [Guid("084ABE5E-6DD4-4e7e-8C8C-F391EBFE81E7")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidTagCollection
    {
        /// <summary>
        /// Получает или задает элемент с определенным индексом.
        /// <param name="index">Индекс получаемого или задаваемого элемента.</param>
        /// </summary>
        /// <returns>RfidTag</returns>
        RfidTag this[int index]
        {
            // Read-only through COM; Insert and RemoveAt change the list.
            get;
        }

        /// <summary>
        /// Добавляет <see cref="RfidTag"/> в конец <see cref="IRfidTagCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        [DispId(104)]
        void Add(RfidTag item);

        /// <summary>
        /// Удаляет все элементы из <see cref="RfidTagCollection"/>.
        /// </summary>
        [DispId(105)]
        void Clear();

        /// <summary>
        /// Проверяет, принадлежит ли RfidTag к <see cref="RfidTagCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [DispId(106)]
        bool Contains(RfidTag item);

        /// <summary>
        /// Копирует все RfidTag из <see cref="RfidTagCollection"/> в совместимый одномерный массив, начиная с определенного индекса массива назначения.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        [DispId(107)]
        void CopyTo(RfidTag[] array, int arrayIndex);

        /// <summary>
        /// Число элементов, содержащихся в <see cref="RfidTagCollection"/>.
        /// </summary>
        [DispId(108)]
        int Count { get;}

        /// <summary>
        /// Starts the ids at 100; 101 is not used, and the indexer has no DispId of its own.
        /// </summary>
        [DispId(100)]
        int IndexOf(RfidTag item);

        /// <summary>
        /// Inserts at the index and shifts the later tags up by one.
        /// </summary>
        [DispId(102)]
        void Insert(int index, RfidTag item);

        /// <summary>
        /// Удаляет первый экземпляр указанного IRfidTag из <see cref="RfidTagCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [DispId(109)]
        bool Remove(RfidTag item);

        /// <summary>
        /// Удаляет элемент <see cref="RfidTagCollection"/>, находящийся по указанному индексу.
        /// </summary>
        /// <param name="index"></param>
        [DispId(103)]
        void RemoveAt(int index);
    }
}
