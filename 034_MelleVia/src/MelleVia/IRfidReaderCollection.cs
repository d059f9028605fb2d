using System;
using System.Runtime.InteropServices;


using MelleVia;

namespace MelleVia
{
    /// <summary>
    /// Представление списка, содержащего элементы типа <see cref="RfidReader"/>
    /// </summary>
    [ComVisible(true)]
    [Guid("CA69A0FB-BE15-4c3b-896E-7A011EE8749D")]
    public interface IRfidReaderCollection
    {
        /// <summary>
        /// Получает или задает элемент с определенным индексом.
        /// </summary>
        /// <param name="index">Индекс получаемого или задаваемого элемента.</param>
        /// <returns><see cref="RfidReader"/></returns>
        RfidReader this[int index]
        {
            // The setter replaces the reader at an index; it does not insert one.
            get;
            set;
        }

        /// <summary>
        /// Добавляет <see cref="RfidReader"/> в конец <see cref="IRfidReaderCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        void Add(RfidReader item);

        /// <summary>
        /// Удаляет все элементы из <see cref="IRfidReaderCollection"/>.
        /// </summary>
        void Clear();

        /// <summary>
        /// Проверяет, принадлежит ли RfidReader к <see cref="IRfidReaderCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool Contains(RfidReader item);

        /// <summary>
        /// Копирует все RfidReader из <see cref="IRfidReaderCollection"/> в совместимый одномерный массив, начиная с определенного индекса массива назначения.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        void CopyTo(RfidReader[] array, int arrayIndex);

        /// <summary>
        /// Число элементов, содержащихся в <see cref="IRfidReaderCollection"/>.
        /// </summary>
        int Count
        {
            get;
        }

        /// <summary>
        /// Has no DispId, unlike the tag collection, so the numbers come from declaration order.
        /// </summary>
        int IndexOf(RfidReader item);

        /// <summary>
        /// Inserts at the index and shifts the later readers up by one.
        /// </summary>
        void Insert(int index, RfidReader item);

        /// <summary>
        /// Удаляет первый экземпляр указанного RfidReader из <see cref="IRfidReaderCollection"/>.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool Remove(RfidReader item);

        /// <summary>
        /// Удаляет элемент <see cref="IRfidReaderCollection"/>, находящийся по указанному индексу.
        /// </summary>
        /// <param name="index"></param>
        void RemoveAt(int index);
    }
}
