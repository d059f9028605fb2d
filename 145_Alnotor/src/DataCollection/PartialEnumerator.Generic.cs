using System.Collections;
using System.Collections.Generic;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// A simple wrapper around the simple array
    /// </summary>
    public class PartialEnumerator<T> : IEnumerator<T>
    {
        private IList<T> _list;
        /// <summary>
        /// Starts before the first item, so MoveNext must be called before Current.
        /// </summary>
        private int _nIndex = -1;

        public PartialEnumerator(IList<T> list)
        {
            _list = list;
        }

        #region IEnumerator Members

        public object Current
        {
            get { return _list[_nIndex]; }
        }

        public bool MoveNext()
        {
            ++_nIndex;
            // Если после только что совершенного перехода мы вышли за границы массива, считаем, что перехода через границу не было
            if (_nIndex == _list.Count) return false;
            return true;
        }

        public void Reset() { _nIndex = -1; }

        #endregion

        #region IEnumerator<T> Members

        T IEnumerator<T>.Current
        {
            get { return _list[_nIndex]; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
