using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Представление класса ValueTableRow для 1С 8
    /// </summary>
    [ComVisible(false)]
    public class OneC_ValueTableRow8 : OneC_ValueTableRow
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objRow">значимая строка.</param>
        public OneC_ValueTableRow8(object objRow) : base(objRow) 
        {
        }

        /// <summary>
        /// Владелец.
        /// </summary>
        public override IValueTable Owner
        {
            // The owner is read from the row object and wrapped through the version switch, giving
            // a new table wrapper on each read.
            get { return OneC_VT.Create(this.Invoke()); }
        }

        /// <summary>
        /// Получить значение
        /// </summary>
        /// <param name="nColumn">Номер колонки (начиная с нуля)</param>
        /// <returns>Значение</returns>
        public override object Get(int nColumn)
        {
            return Invoke(nColumn);
        }
		
		/// <summary>
		/// Установить значение
		/// </summary>
		/// <param name="nColumn">Номер колонки (начиная с нуля)</param>
		/// <param name="objValue">Значение</param>
        public override void Set(int nColumn, object objValue)
        {
            Invoke(nColumn, objValue);
        }

        /// <summary>
        /// Установить значение
        /// </summary>
        /// <param name="name">Имя колонки</param>
        /// <param name="objValue">Значение</param>
        public override void Set(string name, object objValue)
        {
            // The column name is turned into a property setter name, so "Qty" becomes "set_Qty"
            // and must match the column name exactly.
            InvokeWithName("set_" + name, objValue);
        }

        /// <summary>
        /// Получить значение
        /// </summary>
        /// <param name="strName">Название колонки</param>
        /// <returns>Значение</returns>
        public override object Get(string colName)
        {
            // The column name is turned into a property getter name, so "Qty" becomes "get_Qty".
            return InvokeWithName("get_" + colName);
        }
    }
}
