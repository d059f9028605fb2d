using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Version 8 binding of a value table: row count and columns are read through the automation
    /// object on every access, so nothing is cached here.
    /// </summary>
    [ComVisible(false)]
    public class OneC_VT8 : OneC_VT
    {
        /// <summary>
        /// Коллекция колонок
        /// </summary>
        public OneC_ValueTableColumnCollection Columns
        {
            get
            {
                // Each read builds a new column collection wrapper, so callers get a fresh wrapper
                // every time.
                return new OneC_ValueTableColumnCollection(Invoke());
            }
        }

        /// <summary>
        /// Кол-во колонок
        /// </summary>
        public override int ColumnsCount
        {
            get
            {
                return Columns.Count();
            }
        }

        /// <summary>
        /// Кол-во строк
        /// </summary>
        public override int Count
        {
            get
            {
                // The automation result is unboxed to int, so a count returned as any other boxed
                // type throws InvalidCastException.
                return (int)Invoke();
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objValueTable">Значимая таблица 1С</param>
        public OneC_VT8(object objValueTable)
            : base(objValueTable)
        {
        }


        /// <summary>
        /// Добавить колонку
        /// </summary>
        /// <param name="strName">Название колонки</param>
        public override void AddColumn(string strName)
        {
            Columns.Add(strName);
        }


        /// <summary>
        /// Добавить колонку
        /// </summary>
        /// <param name="strName">Название колонки</param>
        /// <param name="type">Тип колонки.</param>
        public override void AddColumn(string strName, Type type)
        {
            // Only the name reaches the version 8 column collection; the type argument is not
            // passed on.
            Columns.Add(strName);
        }

        /// <summary>
        /// Добавить строку
        /// </summary>
        public IValueTableRow Add()
        {
            // The returned row is created through the version switch, so the row class matches the
            // currently selected version.
            return OneC_ValueTableRow.Create(Invoke());
        }


        /// <summary>
        /// Добавить строку
        /// </summary>
        public override IValueTableRow AddRow()
        {
            return Add();
        }
    }
}
