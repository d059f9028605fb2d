using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnotor.Infrastructure;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;
using System.Reflection;
using MultiLang;
using System.Web;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// КассаККМ.
  /// Класс-модель данных для предметной области.
  /// </summary>
  [ComVisible(true)]
  [ProgId("Alnotor.Warehouse.CashRegisterCollection")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [EntityType(EntityTypeCode.CollectionRoot)]
	public class CashRegisterCollection : BusinessObjectCollection
	{
		public CashRegisterCollection()
		{}

		/// <summary>
		/// Конструктор.
		/// </summary>		
    /// <param name="collection">Коллекция, содержащая <see cref="CashRegister"/>.</param>		
    public CashRegisterCollection(ICollection collection)
		{
			// A null collection is rejected up front; otherwise the foreach below would fail with
			// a less specific exception.
			if (collection == null)
        throw new ArgumentNullException("collection");
			// Every element is validated before any is added, so a single wrong-typed element
			// leaves the new collection empty rather than half-filled.
			foreach (object o in collection)
				OnValidate(o);

			// AddRange on InnerList bypasses OnInsert, so duplicate references and duplicate Ids
			// in the source are not rejected here.
			InnerList.AddRange(collection);
		}

    //Устраняет проблемы десериализации.

    private CashRegisterCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // Restores the item list from the serialized "_items" array and writes it straight into the
      // private "list" field of CollectionBase through reflection; only the first "_count" items
      // read below are kept.
      Array array = info.GetValue("_items", typeof(object)) as Array;
      int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
      FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
      ArrayList items = new ArrayList(array);
      if (items.Count > _count)
        items.RemoveRange(_count, items.Count - _count);
      fi.SetValue(this, items);
    }
    
    /// <summary>
    /// Осуществляет контроль добовляемого объекта.
    /// </summary>
    protected override void OnValidate(object element)
    {
      CheckCollectionItemType(element, typeof(CashRegister));

      base.OnValidate(element);
    }

    /// <summary>
    /// Вызывается перед добавлением объекта в коллекцию.
    /// </summary>
    /// <param name="index">Index</param>
    /// <param name="value">Содержимое <see cref="CashRegister"/>.</param>
    protected override void OnInsert(int index, object value)
    {
      // Rejects the same reference twice, then a different object with an Id already present; both
      // checks run before base.OnInsert, so a rejected item never enters the list.
      if (List.Contains(value))
        throw new ArgumentException(GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));


      // The as-cast relies on OnValidate having already run for this item; if value is not a
      // CashRegister, cashRegister is null and reading Id throws.
      CashRegister cashRegister = value as CashRegister;

      if (FindById(cashRegister.Id) != null)
        throw new ArgumentException("CashRegisterCollection already contains element with Id = " + cashRegister.Id + ".");

      base.OnInsert(index, value);
    }

		/// <summary>
		/// Replacing an element through the list indexer always throws, so the Id uniqueness checks
		/// in OnInsert cannot be bypassed by assignment.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Добавляет <see cref="CashRegister"/> в коллекцию.
		/// </summary>
		/// <param name="cashRegister">Содержимое <see cref="CashRegister"/>.</param>
		public int Add(CashRegister cashRegister)
		{
			return List.Add(cashRegister);
		}

		public int IndexOf(CashRegister cashRegister)
		{
			return List.IndexOf(cashRegister);
		}

		/// <summary>
		/// Проверяет, содержит ли коллекция объект определённого типа.
		/// </summary>
		/// <param name="cashRegister"></param>
		/// <returns>
		/// <b>True</b>, если содержит. В противном случае <b>false</b>.
		/// </returns>
		public bool Contains(CashRegister cashRegister)
		{
			return List.Contains(cashRegister);
		}

		/// <summary>
		/// Delete item from collection.
		/// </summary>
		/// <param name="cashRegister"></param>
		public void Remove(CashRegister cashRegister)
		{
			List.Remove(cashRegister);
		}

		/// <summary>
		/// Индексатор для доступа к отдельному <see cref="CashRegister"/>.
		/// </summary>
		public CashRegister this[int index]
		{
			get
			{
				// Returns null rather than throwing when the slot holds something other than a
				// CashRegister.
				return List[index] as CashRegister;
			}			
		}

		/// <summary>
		/// Осуществляет поиск <see cref="CashRegister"/>
		/// с заданным идентификатором.
		/// </summary>
		/// <param name="id">
		/// Идентификатор, с которым происходит сравнение.
		/// </param>
		/// <returns>
		/// В случае варнхождения возвращает объект <see cref="CashRegister"/>.
		/// В противном случае <b>null</b>.
		/// </returns>
		public CashRegister FindById(string id)
		{
			// Plain linear scan with ordinal string equality on Id; null Id matches an element
			// whose Id is null.
			if (Count == 0)
				return null;

			foreach (CashRegister cashRegister in this)
				if (cashRegister.Id == id)
					return cashRegister;
			return null;
		}

    /// <summary>
	  /// Осуществляет поиск <see cref="CashRegister"/> с заданным названием.
		/// </summary>
		/// <returns>
		/// Коллекция, содержащая найденые элементы.
		/// </returns>
    public CashRegisterCollection FindByCashRegisterName(string cashRegisterName)
		{
			// Always returns a new collection, empty when nothing matches; it holds the same
			// CashRegister references, not copies. Adding goes through OnInsert, so the source
			// elements must have distinct Ids.
			CashRegisterCollection result = new CashRegisterCollection();

      if (Count == 0)
        return result;

      foreach (CashRegister cashRegister in this)
        if (cashRegister.CashRegisterName == cashRegisterName)
          result.Add(cashRegister);
       return result;
    }
  }
}
