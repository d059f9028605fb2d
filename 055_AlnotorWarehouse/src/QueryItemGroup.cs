/*
 * Forms an And or Or node of a query tree and holds its child elements in a
 * QueryElementCollection. Reduce simplifies the node recursively. It drops null children and
 * returns a lone child directly. It flattens nested groups through their own Reduce and unwraps
 * SimpleValueItem wrappers whose Value is itself a query element. It then folds boolean constants
 * by And/Or logic, either returning a constant SimpleValueItem or keeping only the children that
 * still matter.
 */
using System;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	#region BookEntityType
	

	public class QueryItemGroup : IQueryElement
	{
		/// <summary>
		/// Возвращает true для QueryItemGroup
		/// </summary>
		public bool IsGroup
		{
			get { return true; }
		}
		
		/// <summary>
		/// Возвращает false для QueryItemGroup
		/// </summary>
		public bool IsValueItem
		{
			get { return false; }
		}

		/// <summary>
		/// Exposed read-only, but Reduce replaces this field with new collections. A caller holding
		/// the old Elements reference keeps the list as it was before reduction.
		/// </summary>
		private QueryElementCollection _elements = new QueryElementCollection();
		/// <summary>
		/// Значения для фильтра
		/// </summary>
		public QueryElementCollection Elements
		{
			get { return _elements; }
		}
		
		/// <summary>
		/// Группа
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public QueryItemGroupType GroupType { get; set; }
		
		/// <summary>
		/// Группа
		/// </summary>
		public string GroupTypeStr
		{
			get { return this.GroupType.ToString(); }
		}
		
		

		/// <summary>
		/// Упрощение на основе категорических силлогизмов
		/// </summary>
		/// <returns></returns>
		public IQueryElement Reduce()
		{
			if (_elements.Count == 0)
			{
				return this;
			}
			
			// убираем NULL
			for (int i = 0; i < _elements.Count; i++)
			{
				IQueryElement element = _elements[i];
				
				if (element == null)
				{
					_elements.RemoveAt(i);
					// Steps back one index after RemoveAt so the element that moved into slot i is
					// checked too.
					i--;
				}
			}
			
			if (_elements.Count == 1)
			{
				return _elements[0];
			}
			
			
			QueryElementCollection collection = new QueryElementCollection();
			
			// разукрупняем группы и SimpleValueItem, у которых Value является IQueryElement
			foreach (IQueryElement element in _elements)
			{
				if (element is QueryItemGroup)
				{
					// Reduces nested groups first, so the folding below sees their simplified
					// form, possibly a constant.
					collection.Add((element as QueryItemGroup).Reduce());
				}
				else if(element is SimpleValueItem)
				{
					SimpleValueItem item = element as SimpleValueItem;
					
					if (item.Value is IQueryElement)
					{
						collection.Add(item.Value as IQueryElement);
					}
					else
					{
						collection.Add(item);
					}
				}
				else
				{
					collection.Add(element);
				}
			}
			
			_elements = collection;
			collection = new QueryElementCollection();
			
			// схлопываем
			if (this.GroupType == QueryItemGroupType.Or)
			{
				bool apply = false;
					
				bool result = false;
						
				int falses = 0;
						
				foreach (IQueryElement element in _elements)
				{
					if (element is SimpleValueItem)
					{
						// In an Or, one child that converts to true makes the whole group true,
						// and children that convert to false are counted but dropped. Example:
						// Or(false, X) gives falses = 1 out of 2 and leaves only X, which is then
						// returned by itself.
						if (Convertion.CanConvert((element as SimpleValueItem).Value, typeof(bool)))
						{
							if ((bool)Convertion.Convert((element as SimpleValueItem).Value, typeof(bool)))
							{
								apply = true;
								result = true;
						
								break;
							}
							else
							{
								falses++;
							}
						}
						else
						{
							collection.Add(element);
						}
					}
					else
					{
						collection.Add(element);
					}
				}
		
				// Every child was a false constant, so the Or is false.
				if (falses == _elements.Count)
				{
					apply = true;
					result = false;
				}
						
				if (apply)
				{
					return new SimpleValueItem(result);
				}
			}
			// схлопываем
			else if (this.GroupType == QueryItemGroupType.And)
			{
				bool apply = false;
					
				bool result = false;
						
				int trues = 0;
						
				foreach (IQueryElement element in _elements)
				{
					if (element is SimpleValueItem)
					{
						// In an And, one false child makes the whole group false, and true
						// children are counted but dropped. Example: And(true, X) leaves only X;
						// And(true, true) becomes SimpleValueItem(true).
						if (Convertion.CanConvert((element as SimpleValueItem).Value, typeof(bool)))
						{
							if (!(bool)Convertion.Convert((element as SimpleValueItem).Value, typeof(bool)))
							{
								apply = true;
								result = false;
								break;
							}
							else
							{
								trues++;
							}
						}
						else
						{
							collection.Add(element);
						}
					}
					else
					{
						collection.Add(element);
					}
				}
						
				if (trues == _elements.Count)
				{
					apply = true;
					result = true;
				}
						
				if (apply)
				{
					return new SimpleValueItem(result);
				}
			}
			
			// After folding, a single remaining child replaces the group itself.
			if (collection.Count == 1)
			{
				return collection[0];
			}
			
			_elements = collection;
			
			return this;
		}
	}
	
	#endregion
}
