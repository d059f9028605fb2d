/*
 * Keeps each added list in insertion order with its header and maps it to the list the base
 * currently shows, either the original or its filtered result. Filter rebuilds the shown lists
 * from the originals, so filters never stack.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Parsing;


namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// A list of collections that can be filtered.
	/// </summary>
	public class FilterableHybridCollection : HybridCollection, IFilterableList
	{
		readonly List<IList> _listInt = new List<IList>();
		readonly Dictionary<IList, IList> _dict = new Dictionary<IList, IList>();
		readonly Dictionary<IList, string> _hdrs = new Dictionary<IList, string>();
		public override void AddCollection(IList collection)
		{
			AddCollection(collection, "");
		}
		public override void AddCollection(IList collection, string collectionHeader)
		{
			base.AddCollection(collection, collectionHeader);
			_listInt.Add(collection);
			// Dictionary.Add throws on a list that was already added, after the base has already
			// taken it.
			_dict.Add(collection, collection);
			_hdrs.Add(collection, collectionHeader);
		}
		public override void RemoveCollection(IList collection)
		{
			// The base holds the shown list, which after filtering is not the original key.
			base.RemoveCollection(_dict[collection]);
			_listInt.Remove(collection);
			_dict.Remove(collection);
			_hdrs.Remove(collection);
		}
		public override void Clear()
		{
			_listInt.Clear();
			_dict.Clear();
			_hdrs.Clear();
			base.Clear();
		}
		public void Filter(DocumentQuery query, ActionSession scope)
		{
			if (string.IsNullOrEmpty(query.WhereExpression))
			{
				base.Clear();
				foreach(var list in _listInt)
				{
					_dict[list] = list;
					base.AddCollection(list, _hdrs[list]);
				}
			} else
			{
				foreach(var list in _listInt)
				{
					// Each original list is bound under a fixed name, and the query's From is
					// pointed at that name, overwriting the caller's value.
					scope.SetWithoutEvent("_forFilter", list);
					query.From = "_forFilter";
					ICollection result = query.SelectLines(scope);
					// A null result becomes an empty list, and a result that is not an IList is
					// copied into an ArrayList.
					if (result == null) result = new ArrayList();
					IList resultList;
					if (result is IList) resultList = (IList)result;
					else resultList = new ArrayList(result);

					// Update hybrid list.
					base.RemoveCollection(_dict[list]);
					_dict[list] = resultList;
					base.AddCollection(resultList, _hdrs[list]);
				}
			}
		}

	}
}
