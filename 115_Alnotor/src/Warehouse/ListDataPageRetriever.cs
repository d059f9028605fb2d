using System;
using System.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Ретривер объекта List
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ListDataPageRetriever : IDataPageRetriever, IDisposable
    {
        IList _list;

        /// <summary>
        /// Конструктор от ретривера объекта List
        /// </summary>
        /// <param name="_list">объект List</param>
        public ListDataPageRetriever(IList _list) : this(_list, null) { }

        /// <summary>
        /// The element type of the returned array defaults to Row unless another type is given in
        /// the constructor.
        /// </summary>
        private System.Type _arrayElementType = typeof (Row);

        /// <param name="arrayElementType">Required in cases, when array elelement type differs from data elemnent type, for example - row in navigatble colection base. </param>
        public ListDataPageRetriever(IList _list, Type arrayElementType)
        {
            if (_list == null)
                throw new ArgumentNullException("_list");
            this._list = _list;
            if (arrayElementType != null)
                _arrayElementType = arrayElementType;
        }

        protected virtual void OnDataRetrieved(object[] data)
        {
            
        }

        /// <summary>
        /// Метод ретривера объекта List, который вернет страницу (массив) запрошенной длины запрошенных строк
        /// </summary>
        /// <param name="lowerPageBoundary">Номер начальной строки запрошенной страницы</param>
        /// <param name="rowsPerPage">Длина страницы</param>
        /// <returns>Массив строк указной длины</returns>
        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            // A start at or beyond the end of the list, or a zero page size, gives an empty array.
            if (lowerPageBoundary >= _list.Count || rowsPerPage==0)
                return new object[0];

            int upperPageBoundary = lowerPageBoundary + rowsPerPage - 1;
            // The last index is limited to the end of the list. For example, with 25 items, start
            // 20 and page size 10, indexes 20 to 24 are copied.
            upperPageBoundary = upperPageBoundary >= _list.Count ? _list.Count - 1 : upperPageBoundary;

            // The array always has the full page size. For example, 10 slots where only 5 are
            // filled, so the unused slots stay null.
            object[] resultPage = Array.CreateInstance(_arrayElementType, rowsPerPage) as object[];
            for (int iIndx = lowerPageBoundary; iIndx <= upperPageBoundary; iIndx ++)
            {
                resultPage[iIndx - lowerPageBoundary] = _list[iIndx];
            }
            OnDataRetrieved(resultPage);
            return resultPage;
        }

        public int GetCount ()
        {
            return _list.Count;
        }

        public void Dispose()
        {
            // After Dispose, the list is null, so any further call throws NullReferenceException.
            _list = null;
        }
    }
}
