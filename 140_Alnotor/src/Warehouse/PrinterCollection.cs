/*
 * A Printer record whose Id, ConnectionString and PrinterName setters call overridable hooks only
 * when the value actually changes. PrinterCollection is a typed list that accepts only non-null
 * Printer objects, including subclasses. It rejects an insert that is already present and forbids
 * replacing an element by index. Its lookups scan items in order: by Id it returns the first
 * match, and by connection string or name it returns a new collection of matches.
 */
using System;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Данные о принтере для печати
	/// </summary>
	public class Printer
	{
		string id;
		string connectionString;
		string printerName;

		public Printer()
		{

		}

		[LocalizedName("Id", "")]
		[Summary("Уникальный идентификатор принтера.", "")]
		[Primary]
		public string Id
		{
			get { return id; }
			set
			{
				// Assigning the current value again does not call OnIdChanged, so a hook runs only
				// on a real change. The two setters below follow the same rule.
				if (id != value)
				{
					id = value;
					OnIdChanged();
				}
			}
		}

		protected virtual void OnIdChanged() {	}

		[LocalizedName("ConnectionString", "")]
		[Summary("Адрес принтера.", "")]
		public string ConnectionString
		{
			get { return connectionString; }
			set
			{
				if (connectionString != value)
				{
					connectionString = value;
					OnConnectionStringChanged();
				}
			}
		}

		protected virtual void OnConnectionStringChanged() {	}

		[LocalizedName("PrinterName", "")]
		[Summary("Имя принтера.", "")]
		public string PrinterName
		{
			get { return printerName; }
			set
			{
				if (printerName != value)
				{
					printerName = value;
					OnPrinterNameChanged();
				}
			}
		}

		/// <summary>
		/// PrinterModel has no change hook, unlike the other three properties.
		/// </summary>
		public string PrinterModel { get; set; }

		protected virtual void OnPrinterNameChanged() { }
	}

	[EntityType(EntityTypeCode.Array)]
	public class PrinterCollection : CollectionBase
	{
		public PrinterCollection()
		{
		}
		public PrinterCollection(System.Collections.ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			// Items go straight into InnerList after the type check, so OnInsert's duplicate check
			// is not applied to this constructor's input.
			foreach (var item in collection)
			{
				OnValidate(item);
			}
			InnerList.AddRange(collection);
		}
		protected override void OnValidate(object element)
		{
			// IsAssignableFrom lets subclasses of Printer in, while null and any other type throw
			// ArgumentException.
			if (element == null || !(typeof(Printer).IsAssignableFrom(element.GetType())))
			{
				throw new ArgumentException(GetType().ToString() + " cannot contain '" + ((element == null) ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Printer).FullName + " type");
			}
			base.OnValidate(element);
		}
		protected override void OnInsert(int index, object value)
		{
			// Contains uses Equals, which for a plain Printer means the same instance. Two
			// distinct printers with equal Ids are both allowed.
			if (List.Contains(value))
				throw new ArgumentException(GetType().ToString() + " cannot contain dublicates.");
			base.OnInsert(index, value);
		}
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}
		public int Add(Printer printer)
		{
			return List.Add(printer);
		}
		public int IndexOf(Printer printer)
		{
			return List.IndexOf(printer);
		}
		public bool Contains(Printer printer)
		{
			return List.Contains(printer);
		}
		public void Remove(Printer printer)
		{
			List.Remove(printer);
		}
		public Printer this[int index]
		{
			// The as cast yields null only for a non-Printer element, which validation keeps out
			// of Add and Insert.
			get { return List[index] as Printer; }
		}

		public Printer FindById(string id)
		{
			if (Count == 0)
				return null;

			foreach (Printer item in this)
			{
				// Comparison uses string equality, so a null id matches a printer whose Id is
				// null.
				if (item.Id == id)
				{
					return item;
				}
			}
			return null;
		}
		/// <summary>
		/// The result is never null. It holds the same Printer objects, and each one passes the
		/// usual validation as it is added.
		/// </summary>
		public PrinterCollection FindByConnectionString(string connectionString)
		{
			if (Count == 0)
				return new PrinterCollection();
			var result = new PrinterCollection();

			foreach (Printer item in this)
			{
				if (item.ConnectionString == connectionString)
				{
					result.Add(item);
				}
			}
			return result;
		}

		public PrinterCollection FindByPrinterName(string printerName)
		{
			if (Count == 0)
				return new PrinterCollection();
			var result = new PrinterCollection();

			foreach (Printer item in this)
			{
				if (item.PrinterName == printerName)
				{
					result.Add(item);
				}
			}
			return result;
		}
	}
}
