using System.Collections.Generic;

namespace Alnotor.Excel
{
    /// <summary>
    /// Набор значений для записи в заполненные ячейки подряд по строкам
    /// </summary>
    public class ChangeCellSet
    {
        /// <summary>
        /// Both value lists start empty, never null, so callers can add rows at once; each list
        /// element is one row, counted from StartRowIdx.
        /// </summary>
        public ChangeCellSet()
        {
            // Dictionary keys are column indexes, so a row may skip columns.
            ValuesDouble = new List<Dictionary<int, double>>();
            ValuesString = new List<Dictionary<int, string>>();
        }

        /// <summary>
        /// Строка выделения ячеек
        /// </summary>
        public int StartRowIdx { get; set; }

        /// <summary>
        /// Список значений для записи в заполненные ячейки с указанным их индексом
        /// </summary>
        public List<Dictionary<int, double>> ValuesDouble { get; private set; }
 
        /// <summary>
        /// Список значений для записи в заполненные ячейки с указанным их индексом
        /// </summary>
        public List<Dictionary<int, string>> ValuesString { get; private set; }
    }
}
