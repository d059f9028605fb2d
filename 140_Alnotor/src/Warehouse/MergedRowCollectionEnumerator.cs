#region Using directives

using System;
using System.Collections;

#endregion

namespace Alnotor.Warehouse {
  /// <summary>
  /// Перечислитель коллекции RowCollection. Используется при
  /// рассматривании результата запросов к серверной части с использованием SELECT.
  /// </summary>
  public class MergedRowCollectionEnumerator : IEnumerator {

    #region Fields
    private MergedRowCollection _rows;
    private int _index = -1;

    #endregion //Fields
    /// <summary>
    /// определяем перечислитель для коллекции
    /// </summary>
    public MergedRowCollectionEnumerator(MergedRowCollection rows) {
      if (rows == null) {
        throw new ArgumentNullException("rows");
      }

      _rows = rows;
    }
    #region public
    /// <summary>
    /// Возвращает текущий объект
    /// </summary>
    public object Current {
      get {
        // Before the first MoveNext and after the end, Current throws instead of returning null.
        // Count is read on every access, so a position can become invalid if the collection
        // shrinks.
        if (_index < 0 || _index >= _rows.Count) {
          throw new IndexOutOfRangeException(Alnotor.LR.Get("The enumerator does not point to any element of the collection."));
        }
        return _rows[_index];
      }
    }
    /// <summary>
    /// Перемещает указатель к следующему объекту в collection
    /// </summary>
    public bool MoveNext() {
      // Once the index has passed the end it stays there, so later MoveNext calls keep returning
      // false and the position never grows further.
      if (_index >= _rows.Count) {
        return false; // конец перечисления
      }
      _index++;
      if (_index >= _rows.Count) {
        return false; // конец перечисления
      }
      return true;
    }
    /// <summary>
    /// Возвращает указатель к начальному положению.
    /// </summary>
    public void Reset() {
      _index = -1;
    }

    #endregion //public
  }
}
