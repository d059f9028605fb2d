/*
 * Serves pages of rows from an in-memory IList for a paging consumer. Each page is a typed array
 * of exactly rowsPerPage slots, and slots past the end of the list stay null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
  [ComVisible(false)]
  public class ListDataPageRetriever : IDataPageRetriever, IDisposable
  {
    private System.Collections.IList _list;
    /// <summary>
    /// Used when no element type is passed to the constructor.
    /// </summary>
    private Type _arrayElementType = typeof(Alnotor.Warehouse.Row);

    public ListDataPageRetriever(IList _list) : this(_list, null) { }
    public ListDataPageRetriever(IList _list, Type arrayElementType)
    {
      if (_list == null)
        throw new ArgumentNullException("_list");
      this._list = _list;

      if(arrayElementType != null)
        _arrayElementType = arrayElementType;
    }

    /// <summary>
    /// Called with every non-empty page just before it is returned; subclasses can override it.
    /// </summary>
    protected virtual void OnDataRetrieved(object[] data)
    {
    }

    #region IDataPageRetriever Members

    public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
    {
      // A start past the end or a zero page size gives an empty array instead of a page of nulls.
      if (lowerPageBoundary >= _list.Count || rowsPerPage == 0)
        return new object[0];

      int upperPageBoundary = lowerPageBoundary + rowsPerPage - 1;
      // Example: with 25 items, a start of 20 and a page size of 10, the upper bound of 29 is
      // clipped to 24. Items 20–24 go to slots 0–4, and slots 5–9 stay null.
      upperPageBoundary = upperPageBoundary >= _list.Count ? _list.Count - 1 : upperPageBoundary;
      object[] returnValue = Array.CreateInstance(_arrayElementType, rowsPerPage) as object[];
      for (int i = lowerPageBoundary; i <= upperPageBoundary; i++)
      {
        returnValue[i - lowerPageBoundary] = _list[i];
      }
      OnDataRetrieved(returnValue);
      return returnValue;
    }


    public int GetCount()
    {
      return _list.Count;
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      _list = null;
    }

    #endregion
  }
}
