using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// One row of the tax rate table: name, rate and tag.
	/// </summary>
	public class CRTaxRateRow
	{
		private string _name;
		private double _taxRate;
		private int _tag;

        /// <summary>
        /// Имя
        /// </summary>
        public string Name
		{
			get { return _name; }
			set { _name = value; }
		} 
		/// <summary>
		/// Ставка
		/// </summary>
		public double TaxRate
		{
			get { return _taxRate; }
			set { _taxRate = value; }
		}
		/// <summary>
		/// Тэг
		/// </summary>
		public int Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
	}

	/// <summary>
	/// Subclasses map a tax rate to the number the print function expects. Rows are kept in the
	/// order they were added.
	/// </summary>
	public abstract class CRTaxTable
	{
		/// <summary>
		/// Добавляет строку в таблицу налоговых ставок
		/// </summary>
		/// <param name="row">Строка таблицы</param>
		public void AddRow(CRTaxRateRow row)
		{
			// The row is added as given, with no check for null or duplicates.
			_rows.Add(row);
		}

		/// <summary>
		/// Возвращает идентификатор ставки, который можно передать,
		/// в функцию печати документа
		/// </summary>
		public abstract int GetTaxNumber(CRTaxRate taxRate);

		/// <summary>
		/// Возвращает количество строк в таблице
		/// </summary>
		public int RowCount
		{
			get { return _rows.Count; }
		}
		protected List<CRTaxRateRow> _rows = new List<CRTaxRateRow>();
	}
}
