/*
 * Builds filter trees from three kinds of elements: QueryItem compares a named document field with
 * a value, SimpleValueItem holds a bare value, and QueryItemGroup joins elements held in a
 * QueryElementCollection. Each kind reports itself through IsGroup and IsValueItem, so code
 * walking the tree can tell them apart without type checks. QueryItemGroup.Reduce simplifies a
 * group in place. It drops null entries, reduces nested groups and unwraps value items that wrap
 * other elements. It then folds bool constants under Or and And, and may return a single child or
 * a constant instead of the group.
 */
using System;
using System.Collections;
using System.Text;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.SerializeBinary;
using System.Web;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Infrastructure;
using System.Management;
using Alnotor.DataCollection.DataObjects;
using Alnotor.DataCollection.DataAccess.SQLite;
using Alnotor.DataCollection.SerializeBinary;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse {
/// <summary>
/// This class allows you to use a document in a filter as a query item value.
/// </summary>
[EntityType(EntityTypeCode.Business)]
[EntityBind("Alnotor.Warehouse.QueryItem")]
[Guid("B6725B6E-B8AD-4042-80A9-27E2E00A35F0")]
[ComVisible(true)]
[ProgId("Alnotor.Warehouse.QueryItem")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class QueryItem : BusinessObject, IQueryElement {
	private string left;

	private object right;
	public QueryItem() {
	}
	public QueryItem(string left, ComparisonType comparision, object right) {
		LeftValue = left;
		Comparison = comparision;
		RightValue = right;
	}
	[ComVisible(false)]
	public ComparisonType Comparison { get; set; }
	/// <summary>
	/// Indexed by the integer value of Comparison; for example, a value of 6 yields "Contains".
	/// </summary>
	private static string[] _comparisonTypeNames = new string[] {"==", "!=", "<", ">", "<=", ">=", "Contains", "StartsWith"};

	public string ComparisonTypeStr {
		get {
			int num = (int)Comparison;
			// Values outside the table give an empty string rather than throwing.
			if (num < 0 || num >= _comparisonTypeNames.Length) return "";
			return _comparisonTypeNames[(int)Comparison];
		}
	}
	/// <summary>
	/// Name of document field in left part of filter
	/// </summary>
	public string LeftValue {
		get {
			return left;
		}
		set {
			left = value;
		}
	}

	/// <summary>
	/// Value used as right part of filter
	/// </summary>
	public object RightValue {
		get {
			return right;
		}
		set {
			right = value;
		}
	}

	/// <summary>
	/// QueryItem reports false for both flags; SimpleValueItem and QueryItemGroup each set exactly
	/// one of them.
	/// </summary>
	public bool IsGroup {
		get {
			return false;
		}
	}
	public bool IsValueItem {
		get {
			return false;
		}
	}
}

[EntityType(EntityTypeCode.Business)]
[EntityBind("Alnotor.Warehouse.SimpleValueItem")]
[Guid("A34D92F7-C4ED-4981-A038-0844116CF626")]
[ComVisible(true)]
[ProgId("Alnotor.Warehouse.SimpleValueItem")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class SimpleValueItem : IQueryElement {
	public SimpleValueItem() {
	}
	public SimpleValueItem(object value) {
		Value = value;
	}
	public object Value { get; set; }
	public bool IsGroup {
		get {
			return false;
		}
	}
	public bool IsValueItem {
		get {
			return true;
		}
	}
}

[EntityType(EntityTypeCode.Business)]
[EntityBind("Alnotor.Warehouse.QueryElementCollection")]
[Guid("1627171A-4BF4-4C37-8871-2A93B64C9915")]
[ComVisible(true)]
[ProgId("Alnotor.Warehouse.QueryElementCollection")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class QueryElementCollection : BusinessObjectCollection {
	public QueryElementCollection() {}
	/// <summary>
	/// Rebuilds the items by setting CollectionBase's private list field through reflection, so the
	/// OnInsert and OnValidate hooks that Add would run are not called.
	/// </summary>
	private QueryElementCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
		Array arr = info.GetValue("_items", typeof(object)) as Array;
		int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
		System.Reflection.FieldInfo field = typeof(System.Collections.CollectionBase).GetField("list",System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic);

		field.SetValue(this, new ArrayList(arr));
		
	}
	public int Add(IQueryElement queryItem) {
		return List.Add(queryItem);
	}
	public int IndexOf(IQueryElement queryItem) {
		return List.IndexOf(queryItem);
	}
	public bool Contains(IQueryElement queryItem) {
		return List.Contains(queryItem);
	}
	public void Remove(IQueryElement queryItem) {
		List.Remove(queryItem);
	}
	public IQueryElement this[int index] {
		get {
			return List[index] as IQueryElement;
		}
	}
}

[EntityType(EntityTypeCode.Business)]
[EntityBind("Alnotor.Warehouse.QueryItemGroup")]
[Guid("BBEB4B99-86A7-418C-BF3B-C6DC9C109A5B")]
[ComVisible(true)]
[ProgId("Alnotor.Warehouse.QueryItemGroup")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class QueryItemGroup : BusinessObject, IQueryElement {
	QueryElementCollection _elements = new QueryElementCollection();
	public QueryItemGroup() {
	}
	public bool IsGroup {
		get {
			return true;
		}
	}
	public bool IsValueItem {
		get {
			return false;
		}
	}
	public QueryElementCollection Elements {
		get {
			return _elements;
		}
	}
	[ComVisible(false)]
	public QueryItemGroupType GroupType { get; set; }
	public string GroupTypeStr {
		get {
			return GroupType.ToString();
		}
	}
	/// <summary>
	/// Changes this group's Elements even when it returns some other element.
	/// </summary>
	public IQueryElement Reduce() {
		if (_elements.Count == 0) return this;
		// Stepping i back after RemoveAt makes the element that moved into slot i get checked too.
		for(int i = 0; i < _elements.Count; i++) {
			IQueryElement element = _elements[i];
			if(element == null) {
				_elements.RemoveAt(i);
				i--;
			}
		} 
		// A lone remaining child is returned as is, without being reduced itself.
		if (_elements.Count == 1) return _elements[0];
		QueryElementCollection temp = new QueryElementCollection();
		foreach (IQueryElement item in _elements) {
			// A nested group may reduce to a SimpleValueItem constant, which the folding below can
			// then absorb.
			if (item as QueryItemGroup != null) temp.Add((item as QueryItemGroup).Reduce());
			else {
				if (item as SimpleValueItem != null) {
					SimpleValueItem svi = item as SimpleValueItem;
					// A value item whose Value is itself a query element is replaced by that
					// element.
					if (svi.Value is IQueryElement) temp.Add(svi.Value as IQueryElement);
					else temp.Add(svi);
				} else temp.Add(item);
			}
		}
		_elements = temp;
		temp = new QueryElementCollection();
		if (GroupType == QueryItemGroupType.Or) {
			bool constReduced = false;
			bool constValue = false;
			int countFalse = 0;
			// Bool constants are left out of temp. Under Or, a single true decides the whole
			// group, while false constants are only counted.
			foreach (IQueryElement item in _elements) {
				if (item as SimpleValueItem != null) {
					if (Convertion.CanConvert((item as SimpleValueItem).Value, typeof (bool))) {
						if ((bool) Convertion.Convert((item as SimpleValueItem).Value, typeof (bool))) {
							constReduced = true;
							constValue = true;
							break;
						}
						countFalse++;
					} else temp.Add(item);
				} else temp.Add(item);
			}
			// The group reduces to false only when every element is a false constant. An Or group
			// left with no elements after nulls are removed also gives false, because 0 == 0.
			if (countFalse == _elements.Count) {
				constReduced = true;
				constValue = false;
			}
			if (constReduced) return new SimpleValueItem(constValue);
		} else if (GroupType == QueryItemGroupType.And) {
			bool constReduced = false;
			bool constValue = false;
			int countTrue = 0;
			// Mirrors the Or case: one false constant makes the group false, and true constants
			// are dropped.
			foreach (IQueryElement item in _elements) {
				if (item as SimpleValueItem != null) {
					if (Convertion.CanConvert((item as SimpleValueItem).Value, typeof (bool))) {
						if (!(bool) Convertion.Convert((item as SimpleValueItem).Value, typeof (bool))) {
							constReduced = true;
							constValue = false;
							break;
						}
						countTrue++;
					} else temp.Add(item);
				} else temp.Add(item);
			}
			// An And group with no elements left gives true in the same way.
			if (countTrue == _elements.Count) {
				constReduced = true;
				constValue = true;
			}
			if (constReduced) return new SimpleValueItem(constValue);
		}
		// For example, And over [true, x] leaves temp = [x], so x itself is returned in place of
		// the group.
		if (temp.Count == 1) {
		    return temp[0];
		} else {
			_elements = temp;
			return this;
		}
	}
}
} // Alnotor.Warehouse
