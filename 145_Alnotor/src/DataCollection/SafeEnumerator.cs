using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Класс-обертка, выполняющая "безопасный" перебор коллекции, находящийся под блокировкой
    /// </summary>
    public class SafeEnumerator : IEnumerator, IDisposable
    {
        /// <summary>Внутренний перечислитель вкладываемых элементов</summary>
        private IEnumerator _inner;

        /// <summary>Объект гибких блокировок для потокобезопасной работы</summary>
        private ReaderWriterLock _rwl;

        /// <summary>
        /// Конструктор класса-обертки
        /// </summary>
        /// <param name="inner">Акутальный перечислитель</param>
        /// <param name="rwl">Объект гибких блокировок для потокобезопасной работы</param>
        public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
        {
            // The enumerator takes ownership of a reader lock its caller has already acquired; it
            // does not acquire one itself.
            _inner = inner;

            _rwl = rwl;
        }

        /// <summary>
        /// Освобождение блокировки для данного перечислителя
        /// </summary>
        public void Dispose()
        {
            // Снимаем блокировку
            _rwl.ReleaseReaderLock();
        }

        /// <summary>
        /// Переход к следующему элементу перечисления
        /// </summary>
        /// <returns>Признак успешного перемещения</returns>
        public bool MoveNext()
        {
            return _inner.MoveNext();
        }

        /// <summary>
        /// Возврат к первоначальному положению перечисления
        /// </summary>
        public void Reset()
        {
            _inner.Reset();
        }

        /// <summary>
        /// Текущий элемент перечисления
        /// </summary>
        public object Current
        {
            get { return _inner.Current; }
        }
    }

    /// <summary>
    /// Класс-обертка, выполняющая "безопасный" перебор коллекции, находящийся под блокировкой
    /// </summary>
    public class SafeEnumerator<T> : SafeEnumerator, IEnumerator<T>
    {
        /// <summary>
        /// Конструктор класса-обертки
        /// </summary>
        /// <param name="inner">Акутальный перечислитель</param>
        /// <param name="rwl">Объект гибких блокировок для потокобезопасной работы</param>
        public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
            : base(inner, rwl)
        {
        }

        /// <summary>
        /// Текущий элемент перечисления
        /// </summary>
        public new T Current
        {
            get
            {
                // The cast fails when the inner enumerator yields an item of another type; a null
                // item is passed through for a reference type.
                return (T)base.Current;
            }
        }
    }
}
