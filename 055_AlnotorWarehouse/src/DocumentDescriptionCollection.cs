/*
 * DocumentDescriptionCollection is a thread-safe list of DocumentDescription objects that adds
 * lookup, filtering, sorting and query delegation. Custom serialization stores the items as an
 * array under "_items", and the private constructor restores them. Each FindBy method does a
 * linear scan for exact equality on one property and returns a new collection. Filter evaluates a
 * script expression for each item through ActionSession. Sort and CombSort both order items with
 * the _Sort comparison, which uses SortingExpression when it is set and priority and creation date
 * otherwise. The IQueryable members pass this collection to a DocumentQuery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.DataAnnotations;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Collections;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Collection)]
	public class DocumentDescriptionCollection : ThreadSafeCollection<DocumentDescription>, System.Runtime.Serialization.ISerializable, IQueryable
	{
		/// <summary>
		/// Инициализация класса DocumentDescriptionCollection
		/// </summary>
		public DocumentDescriptionCollection():base()
		{
		}

		/// <summary>
		/// Восстановление объекта из сериализованных данных
		/// </summary>
		/// <param name="info">Хранилище данных объекта</param>
		/// <param name="context">Контекст сериализации</param>
		private DocumentDescriptionCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The restored array is wrapped in a new ArrayList and assigned by reflection to the
			// non-public instance field "list" of CollectionBase. This depends on the base chain
			// having that field; if it is missing, GetField returns null and SetValue throws.
			Array list = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			var f = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			f.SetValue(this, new ArrayList(list));
		}

		/// <summary>
		/// Сериализация объекта
		/// </summary>
		/// <param name="info">Хранилище данных объекта</param>
		/// <param name="context">Контекст сериализации</param>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Writes a ToArray snapshot and the count under the names that the deserializing
			// constructor reads back.
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}

		/// <summary>
		/// String equality here is ordinal and case-sensitive, and a null id matches descriptions
		/// whose Id is null. The result is always a new collection, empty when nothing matches, and
		/// the same holds for every FindBy method below.
		/// </summary>
		public DocumentDescriptionCollection FindById(string id)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Id == id)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByName(string name)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Name == name)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByUserName(string userName)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.UserName == userName)
					c.Add(item);
			}
			return c;
		}

		/// <summary>
		/// DateTime equality compares ticks only, so two values with the same ticks but a different
		/// Kind still match, while a difference of one tick does not.
		/// </summary>
		public DocumentDescriptionCollection FindByCreateDate(DateTime createDate)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.CreateDate == createDate)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByDocumentTypeName(string documentTypeName)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.DocumentTypeName == documentTypeName)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByModified(bool modified)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Modified == modified)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByInProcess(bool inProcess)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.InProcess == inProcess)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByFinished(bool finished)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Finished == finished)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByWarehouseId(string warehouseId)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.WarehouseId == warehouseId)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByBarcode(string barcode)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Barcode == barcode)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByPriority(int priority)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Priority == priority)
					c.Add(item);
			}
			return c;
		}

		public DocumentDescriptionCollection FindByDescription(string description)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.Description == description)
					c.Add(item);
			}
			return c;
		}

		/// <summary>
		/// Passing true finds the descriptions whose AutoAppointed is false, because the two
		/// properties are inverses.
		/// </summary>
		public DocumentDescriptionCollection FindByDistributeByBarcode(bool distributeByBarcode)
		{
			if (Count == 0)
				return new DocumentDescriptionCollection();

			DocumentDescriptionCollection c = new DocumentDescriptionCollection();
			foreach (DocumentDescription item in this)
			{
				if (item.DistributeByBarcode == distributeByBarcode)
					c.Add(item);
			}
			return c;
		}


		/// <summary>
		/// Фильтрация документов по условию
		/// </summary>
		/// <param name="filter">Логическое выражение, описывающее условие. 
		/// Доступны переменные Item (описание документа) и DeviceInfo.</param>
		/// <param name="deviceInfo">Информация об устройстве</param>
		public DocumentDescriptionCollection Filter(string filter, DeviceInfo deviceInfo)
		{
			// An empty or null filter returns this same collection rather than a copy. One session
			// serves all items: DeviceInfo is set once and Item is rebound for each item. An item
			// is kept only when the result is the boolean true; a null result is logged and
			// dropped, other non-boolean results are dropped silently, and an item whose
			// evaluation throws is logged and skipped.
			if (!string.IsNullOrEmpty(filter))
			{
				var a = new ActionSession();
				a.SetVariableValue("DeviceInfo", deviceInfo);
				var f = new DocumentDescriptionCollection();
				foreach (DocumentDescription item in this)
				{
					try
					{
						a.SetVariableValue("Item", item);
						var r = a.EvaluateExpression(filter);
						if (r == null)
						{
							Alnotor.Log.Write(string.Format("Выражение {0} возвращает null. Ожидается true или false.", filter));
						}
						if ((r is bool) && ((bool)r))
						{
							f.Add(item);
						}
					}
					catch (Exception e)
					{
						Alnotor.Log.Write("Filter documents for view", e);
						continue;
					}
				}
				return f;
			}
			else
			{
				return this;
			}
		}

		/// <summary>
		/// The "new" modifier hides the base Sort, so a call through a base-typed reference does
		/// not reach this overload. This one passes _Sort as the comparison.
		/// </summary>
		public new void Sort()
		{
			this.Sort(_Sort);
 		}
		

		/// <summary>
		/// Shrinks the gap by a factor of about 1.247 in integer arithmetic with a floor of 1. For
		/// example, 10 becomes 10000/1247 = 8 and 2 becomes 1. The product s * 1000 stays within
		/// int only for s up to 2,147,483.
		/// </summary>
		private static int GetNextCombStep(int s)
		{
			s = (s * 1000) / 1247;
			if(s <= 1)
			return 1;
			return s;
		}

		/// <summary>
		/// An optimized comb sorting
		/// </summary>
		public void CombSort()
		{
			// The writer lock is held for the whole sort and released in finally, even when a
			// comparison throws.
			this.Locker.AcquireWriterLock(this.Timeout);
			try
			{
				// Gap passes run while the gap is above 1. For N = 10 the gaps are 9, 7, 5, 4, 3
				// and 2; the step after 2 yields 1 and ends the loop, leaving the adjacent pass to
				// the bubble phase below.
				int N = this.Count;
				// CombSort part
				for (int gap = N - 1; gap > 1; gap = GetNextCombStep(gap))
				{
					for (int i = 0; i + gap < N; i++)
					{
						var currItem = this[i];
						var nextItem = this[i+gap];
						if (_Sort(currItem, nextItem) > 0)
						{
							this[i] = nextItem;
							this[i+gap] = currItem;
						}
					}
				}
				// Bubble sort (finishing)
				for (int i = 1; i < N; i++)
				{
					// After pass i the last i items are in their final place, which is why the
					// inner loop stops at N - i. A pass with no swaps means the list is ordered
					// and ends the sort early.
					bool swaped = false;
					for (int j = 0; j < N - i; j++)
					{
						var currItem = this[j];
						var nextItem = this[j + 1];
						if (_Sort(currItem, nextItem) > 0)
						{
							this[j]=nextItem;
							this[j+1]=currItem;
							swaped = true;
						}
					}
					if (!swaped)
						break;
				}
			}
			finally
			{
				this.Locker.ReleaseWriterLock();
			}
		}
		
				
		/// <summary>
		/// When this is null or empty, _Sort orders by ascending Priority and then by newer
		/// CreateDate first.
		/// </summary>
		[XmlSerializable]
		public string SortingExpression { get; set; }

		/// <summary>
		/// Сортировка. Применяется выражение сортировки, заданное свойством SortingExpression
		/// </summary>
		/// <param name="dd1">Первое описание документа</param>
		/// <param name="dd2">Второе описание документа</param>
		/// <returns>Знак разности SortingExpression</returns>
		private int _Sort(DocumentDescription dd1, DocumentDescription dd2)
		{
			// Returns 0 when both arguments are the same reference, without evaluating anything.
			if (dd1 == dd2)
				return 0;

			if (!string.IsNullOrEmpty(SortingExpression))
			{
				try
				{
					// A new session is created for each comparison. The pair is bound both as
					// I1/I2 and as Document1/Document2, so the expression may use either naming.
					var s = new ActionSession();
					s.SetWithoutEvent("I1", dd1);
					s.SetWithoutEvent("I2", dd2);
					s.SetWithoutEvent("Document1", dd1);
					s.SetWithoutEvent("Document2", dd2);
					var r = s.FindTemplateValue(SortingExpression, true);
					if (r == null)
					{
						Alnotor.Log.Write(string.Format("Выражение {0} возвращает null. Ожидается true или false.", SortingExpression));
					}
					// An int result is returned as is. Any other result is converted to a boolean,
					// where true puts dd1 first (-1) and false puts dd2 first (1), so a boolean
					// expression never reports two distinct items as equal. If evaluation throws,
					// the error is logged and the method falls through to return 0.
					if (r is int)
						return (int)r;

					bool b = Convertion.ToBoolean(r);

					return b ? -1 : 1;

				}
				catch (System.Exception err)
				{
					Alnotor.Log.Write("Sorting document descriptions", err);
				}
			}
			else
			{
				// For example, priorities 1 and 3 give -1, so the lower value comes first. When
				// priorities are equal, the later CreateDate sorts first, and equal dates give 0.
				int c1 = dd1.Priority;
				int c2 = dd2.Priority;
				if (c1 < c2)
					return -1;
				if (c1 > c2)
					return 1;
				if (dd1.CreateDate < dd2.CreateDate)
					return 1;
				if (dd1.CreateDate > dd2.CreateDate)
					return -1;
			}
			return 0;
		}


		#region IQueryable Members

		/// <summary>
		/// Each IQueryable member passes this collection, the scope and false to the matching
		/// DocumentQuery method and returns its result unchanged.
		/// </summary>
		public System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
		{
			return dq.SelectLines(this, localScope, false);
		}

		public object SelectLine(ILocalScope localScope, DocumentQuery dq)
		{
			return dq.SelectLine(this, localScope, false);
		}

		public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
		{
			return dq.DeleteLines(this, localScope, false);
		}

		#endregion
	}

}
