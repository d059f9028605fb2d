using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Строка значимой таблицы 1С
    /// </summary>
    [ComVisible(false)]
    public abstract class OneC_ValueTableRow : OneC_Base, IValueTableRow
    {
        /// <summary>
        /// Владелец.
        /// </summary>
        public abstract IValueTable Owner { get; }

        /// <summary>
        /// Получить значение
        /// </summary>
        /// <param name="nColumn">Номер колонки (начиная с нуля)</param>
        /// <returns>Значение</returns>
        public abstract object Get(int nColumn);

        /// <summary>
        /// Получить значение
        /// </summary>
        /// <param name="strName">Название колонки</param>
        /// <returns>Значение</returns>
        public abstract object Get(string colName);

        /// <summary>
        /// Установить значение
        /// </summary>
        /// <param name="nColumn">Номер колонки (начиная с нуля)</param>
        /// <param name="objValue">Значение</param>
        public abstract void Set(int nColumn, object objValue);

        /// <summary>
        /// Установить значение
        /// </summary>
        /// <param name="name">Имя колонки</param>
        /// <param name="objValue">Значение</param>
        public abstract void Set(string name, object objValue);

        /// <summary>
        /// Создает экземпляр класса в зависимости от версии 1С.
        /// </summary>
        /// <param name="objValueTable">Значимая таблица 1С</param>
        /// <returns>Созданный объект</returns>
        public static IValueTableRow Create(object objValueTable)
        {
            // Under 7.7 the argument is the table itself and the row is taken as its last row;
            // under 8 it is the row object. Any other version gives null.
            switch (OneC.Version)
            {
                case Alnotor.Connectivity.OneC.OneCVersion.v7:
                    return new OneC_ValueTableRow7(objValueTable);
                case Alnotor.Connectivity.OneC.OneCVersion.v8:
                    return new OneC_ValueTableRow8(objValueTable);
                default:
                    return null;
            }
        }
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="objValueTable">Значимая таблица 1С</param>
		protected OneC_ValueTableRow(object objRow) : base(objRow)
		{
            
		}
    }
}
