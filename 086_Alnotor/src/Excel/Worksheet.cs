using System;
using System.Collections.Generic;
using System.Linq;

using NativeExcel;

namespace Alnotor.Excel
{
    /// <summary>
    /// Класс-обертка над NativeExcel.IWorksheet c добавлением информации дополнительной о колонках
    /// </summary>
    public class Worksheet
    {
        /// <summary>
        /// Holds at most one entry per index when entries are added through GetProperties(int).
        /// Lookups scan the whole list.
        /// </summary>
        private List<ColumnProperties> columnProperties = new List<ColumnProperties>();
        private IWorksheet wsheet = null;
        private IRange range = null;
        
        public Worksheet(IWorksheet ws)
        {
            this.wsheet = ws;
            // The used range is read only once, here. Range, GetRow, GetCell and GetColumn(string)
            // keep using this snapshot even if the sheet grows later.
            range = wsheet.UsedRange;
        }

        /// <summary>
        /// Индексированная коллекция свойств колонок листа
        /// </summary>
        public IEnumerable<ColumnProperties> ColumnProperties
        {
            get
            {
                return columnProperties;
            }
        }

        /// <summary>
        /// Лист Excel
        /// </summary>
        public IWorksheet Sheet
        {
            get
            {
                return wsheet;
            }
        }

        public IRange Range
        {
            get
            {
                return range;
            }
        }

        public string Name
        {
            get
            {
                if (wsheet != null)
                    return wsheet.Name;
                else
                    return "";
            }
        }

        /// <summary>
        /// Unlike the other accessors, this reads UsedRange again on every call instead of using
        /// the snapshot taken in the constructor.
        /// </summary>
        public IRangeColumn GetColumn(int index)
        {
            return wsheet.UsedRange.Columns[index];
        }

        /// <summary>
        /// Получает колонку по имени (если имя определено в свойствах)
        /// </summary>
        /// <param name="name">идентификатор колонки</param>
        public IRangeColumn GetColumn(string name)
        {
            // With duplicate names the first entry added wins. An unknown name gives null rather
            // than an exception.
            ColumnProperties p = (from x in this.columnProperties where x.Name == name select x).FirstOrDefault();
            if (p == null)
                return null;
            else
                return this.range.Columns[p.Index];
        }

        public IRangeRow GetRow(int index)
        {
            return range.Rows[index];
        }

        public IRange GetCell(int row, int column)
        {
            return range.Rows[row][column];
        }

        /// <summary>
        /// Получить свойства ячейки по имени
        /// </summary>
        /// <param name="name">идентификатор свойства</param>
        /// <returns>Если свойство не определено, то null</returns>
        public ColumnProperties GetProperties(string name)
        {
            return (from x in this.columnProperties where x.Name == name select x).FirstOrDefault();
        }

        /// <summary>
        /// Получить свойства ячейки по номеру колонки
        /// </summary>
        /// <param name="index">номер колонки</param>
        /// <returns>Создает, если не определено</returns>
        public ColumnProperties GetProperties(int index)
        {
            // A missing entry is created and stored, so this overload never returns null. Each
            // call with a new index adds one entry to the list.
            ColumnProperties p = (from x in this.columnProperties where x.Index == index select x).FirstOrDefault();
            if (p != null)
                return p;

            p = new ColumnProperties(index);
            columnProperties.Add(p);
            return p;
        }
    }

}
