using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Представление класса ValueTableRow для 1С 7.7
	/// </summary>
	[ComVisible(false)]
	public class OneC_ValueTableRow7 : OneC_ValueTableRow
	{
		/// <summary>
		/// Номер строки
		/// </summary>
		int _nRow;
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="objValueTable">Значимая таблица 1С</param>
		public OneC_ValueTableRow7(object objValueTable) : base(objValueTable)
		{
			// A temporary table wrapper over the same object is used only to read the row count at
			// construction time.
			OneC_VT7 vt = new OneC_VT7(objValueTable);
			// The row binds to the last row that exists when it is created, so it should be built
			// right after a row is added; on an empty table this gives -1.
			_nRow = vt.Count-1 ;
		}

        /// <summary>
        /// Владелец.
        /// </summary>
        public override IValueTable Owner
        {
            get { return OneC_VT.Create(_obj); }
        }

        /// <summary>
        /// Получить значение
        /// </summary>
        /// <param name="nColumn">Номер колонки (начиная с нуля)</param>
        /// <returns>Значение</returns>
        public override object Get(int nColumn)
        {
            // The 7.7 methods use 1-based row and column numbers, so zero-based column 0 of row
            // index 2 becomes column 1 of row 3.
            return GetValue(_nRow + 1, nColumn + 1);
        }
		
		/// <summary>
		/// Установить значение
		/// </summary>
		/// <param name="nColumn">Номер колонки (начиная с нуля)</param>
		/// <param name="objValue">Значение</param>
        public override void Set(int nColumn, object objValue)
        {
            // Decimal values are passed on as double; other types, and null, are passed through
            // unchanged.
            if (objValue != null && objValue.GetType() == typeof(decimal))
            {
                objValue = System.Convert.ToDouble(objValue);
            }
            SetValue(_nRow + 1, nColumn + 1, objValue);
        }

        /// <summary>
        /// Установить значение
        /// </summary>
        /// <param name="name">Имя колонки</param>
        /// <param name="objValue">Значение</param>
        public override void Set(string name, object objValue)
        {
            if (objValue != null && objValue.GetType() == typeof(decimal))
            {
                objValue = System.Convert.ToDouble(objValue);
            }
            // Only the row number is shifted to 1-based; the column name is passed as given.
            SetValue(_nRow + 1, name, objValue);
        }
        
		/// <summary>
		/// Получить значение
		/// </summary>
		/// <param name="strName">Название колонки</param>
		/// <returns>Значение</returns>
        public override object Get(string colName)
        {
            return GetValue(_nRow + 1, colName);
        }
		
		/// <summary>
		/// Получить значение
		/// </summary>
		/// <param name="nRow">Номер строки начиная с нуля.</param>
		/// <param name="nColumn">Номер колонки начиная с нуля.</param>
		/// <returns></returns>
		public object GetValue(int nRow, int nColumn)
		{
			// The arguments reach the 7.7 method unchanged, so nRow and nColumn must already be
			// 1-based, as Get and Set supply them.
			return InvokeWithName("ПолучитьЗначение", nRow, nColumn);
		}

		/// <summary>
		/// Получить значение
		/// </summary>
		/// <param name="nRow">Номер строки начиная с нуля.</param>
		/// <param name="nColumn">Имя колонки.</param>
		/// <returns></returns>
		public object GetValue(int nRow, string nColumn)
		{
			return InvokeWithName("ПолучитьЗначение", nRow, nColumn);
		}

        public void SetValue(int nRow, int nColumn, object objValue)
        {
            InvokeWithName("УстановитьЗначение", nRow, nColumn, objValue);
        }

        public void SetValue(int nRow, string nColumn, object objValue)
        {
            InvokeWithName("УстановитьЗначение", nRow, nColumn, objValue);
        }
	}
}
