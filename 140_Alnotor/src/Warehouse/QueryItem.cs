/*
 * Builds the condition tree of a query. QueryItem compares a field name with a value,
 * SimpleValueItem holds a constant or wraps another element, and QueryItemGroup combines child
 * elements under And or Or. The IsGroup and IsValueItem flags let callers tell the three kinds
 * apart. QueryItemGroup.Reduce simplifies a tree before use: it drops null children, unwraps
 * wrapped elements, reduces nested groups and folds boolean constants.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
  [EntityType(2)]
  [EntityBind("Alnotor.Warehouse.QueryItem")]
  public class QueryItem : IQueryElement
  {
    private string left;
    private object right;

    public QueryItem() { }

    public QueryItem(string left, ComparisonType comparision, object right)
    {
      LeftValue = left;
      Comparison = comparision;
      RightValue = right;
    }

    [ComVisible(false)]
    public ComparisonType Comparison { get; set; }

    /// <summary>
    /// Gives the operator text for Comparison by using its integer value as an index into the names
    /// table, and an empty string when that value lies outside the table.
    /// </summary>
    public string ComparisonTypeStr
    {
      get
      {
        int comparIndex = (int)this.Comparison;
        if (comparIndex < 0 || comparIndex >= _comparisonTypeNames.Length)
          return "";

        return _comparisonTypeNames[(int)Comparison];
      }
    }

    public string LeftValue
    {
      get { return left; }
      set { left = value; }
    }

    public object RightValue
    {
      get { return right; }
      set { right = value; }
    }

    public bool IsGroup
    {
      get { return false; }
    }

    public bool IsValueItem
    {
      get { return false; }
    }

    #region Private
    /// <summary>
    /// Order matters: the position of each entry must match the integer value of the ComparisonType
    /// member it names.
    /// </summary>
    static readonly string[] _comparisonTypeNames = new string[] 
    {  "==",  "!=", "<", ">", "<=", ">=", "Contains", "StartsWith" };
    #endregion
  }

  [EntityType(2)]
  [EntityBind("Alnotor.Warehouse.SimpleValueItem")]
  public class SimpleValueItem : IQueryElement
  {
    public SimpleValueItem() { }
    public SimpleValueItem(object value)
    {
      Value = value;
    }

    public object Value { get; set; }

    public bool IsGroup
    {
      get { return false; }
    }

    public bool IsValueItem
    {
      get { return true; }
    }
  }

  [EntityType(2)]
  [EntityBind("Alnotor.Warehouse.QueryElementCollection")]
  public class QueryElementCollection : System.Collections.Generic.List<IQueryElement>
  {
    public QueryElementCollection()
      : base()
    {
    }

    /// <summary>
    /// Deserialization adds the first "_count" entries of the stored "_items" array to the list.
    /// </summary>
    private QueryElementCollection(SerializationInfo info, StreamingContext context)
    {
      Array values = info.GetValue("_items", typeof(object)) as System.Array;
      // The stored count is read as a string and converted to int before the loop.
      int size = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
      for (int i = 0; i < size; i++)
        Add((IQueryElement)values.GetValue(i));
    }
  }

  public class QueryItemGroup : IQueryElement
  {
    private QueryElementCollection _elements = new QueryElementCollection();

    public QueryItemGroup()
    {
    }

    public bool IsGroup
    {
      get { return true; }
    }

    public bool IsValueItem
    {
      get { return false; }
    }

    public QueryElementCollection Elements
    {
      get { return _elements; }
    }

    [ComVisible(false)]
    public QueryItemGroupType GroupType { get; set; }
    public string GroupTypeStr
    {
      get
      {
        return GroupType.ToString();
      }
    }

    /// <summary>
    /// Mutates this group, because it replaces _elements during reduction, and returns either this
    /// group, one remaining child, or a SimpleValueItem holding the folded boolean.
    /// </summary>
    public IQueryElement Reduce()
    {
      if (_elements.Count == 0)
        return this;

      for (int i = 0; i < _elements.Count; i++)
      {
        if (_elements[i] == null)
        {
          _elements.RemoveAt(i);
          // Steps back so that the element moved into the freed slot is checked too.
          i--;
        }
      }

      // A group with one child reduces to that child as it is, without the flattening and folding
      // below.
      if (_elements.Count == 1)
        return _elements[0];

      QueryElementCollection tmp = new QueryElementCollection();

      // Flatten nesting
      foreach (IQueryElement elem in _elements)
      {
        if (elem is QueryItemGroup)
        {
          // A nested group is reduced but not merged. If it folds to a constant, that
          // SimpleValueItem is seen by the constant pass below.
          tmp.Add((elem as QueryItemGroup).Reduce());
        }
        else if (elem is SimpleValueItem) // Развертка простого значения в само значение а не завернутое в SVI значение
        {
          SimpleValueItem unwraped_item = elem as SimpleValueItem;
          if (unwraped_item.Value is IQueryElement)
            tmp.Add(unwraped_item.Value as IQueryElement);
          else
            tmp.Add(unwraped_item);
        }
        else
        {
          tmp.Add(elem);
        }
      }

      _elements = tmp;

      // Collapse constants
      tmp = new QueryElementCollection();

      // Or: one true constant makes the whole group true. False constants are dropped, and the
      // group is false only when every element is a false constant. Example: [false, A] gives tmp
      // = [A], and A is returned.
      if (GroupType == QueryItemGroupType.Or)
      {
        bool found = false;
        bool resultValue = false;
        int trues = 0;
        foreach (IQueryElement elem in _elements)
        {
          if (elem is SimpleValueItem)
          {
            if (Convertion.CanConvert((elem as SimpleValueItem).Value, typeof(bool)))
            {
              if ((bool)Convertion.Convert((elem as SimpleValueItem).Value, typeof(bool)))
              {
                found = true;
                resultValue = true;
                break;
              }
              else
              {
                // Despite its name, this counter holds the number of false constants found in the
                // Or case.
                trues++; // Считаем сколько false нашли
                continue;
              }
            }
            else
              tmp.Add(elem);
          }
          else
            tmp.Add(elem);
        }

        // Compared with the full element count, so a group that mixes false constants with
        // conditions does not collapse to false.
        if (trues == _elements.Count) // Если все - false, значит результат false
        {
          found = true;
          resultValue = false;
        }

        if (found)
          return new SimpleValueItem(resultValue);
      }
      else if (GroupType == QueryItemGroupType.And)
      {
        // And: one false constant makes the whole group false, and true constants are dropped.
        // Example: [true, true] gives SimpleValueItem(true), while [true, A] gives A.
        bool found = false;
        bool resultValue = false;
        int trues = 0;
        foreach (IQueryElement elem in _elements)
        {
          if (elem is SimpleValueItem)
          {
            if (Convertion.CanConvert((elem as SimpleValueItem).Value, typeof(bool)))
            {
              if (!(bool)Convertion.Convert((elem as SimpleValueItem).Value, typeof(bool)))
              {
                found = true;
                resultValue = false;
                break;
              }
              else
              {
                trues++; // Считаем сколько true нашли
                continue;
              }
            }
            else
              tmp.Add(elem);
          }
          else
            tmp.Add(elem);
        }

        if (trues == _elements.Count) // Если все - true, значит результат true
        {
          found = true;
          resultValue = true;
        }

        if (found)
          return new SimpleValueItem(resultValue);
      }

      // After folding, a single remaining element is returned by itself. Otherwise the group keeps
      // only the elements that were not dropped as constants.
      if (tmp.Count == 1)
        return tmp[0];
      else
      {
        this._elements = tmp;
        return this;
      }
    }
  }
}
