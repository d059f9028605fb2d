using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Значимая таблица 1С
    /// </summary>
    [ComVisible(false)]
    public abstract class OneC_VT : OneC_Base, IValueTable
    {
        /// <summary>
        /// Кол-во колонок
        /// </summary>
        public abstract int ColumnsCount { get; }

        /// <summary>
        /// Кол-во строк
        /// </summary>
        public abstract int Count { get; }


        /// <summary>
        /// Добавить колонку
        /// </summary>
        /// <param name="strName">Название колонки</param>
        public abstract void AddColumn(string strName);

        /// <summary>
        /// Добавить колонку
        /// </summary>
        /// <param name="strName">Название колонки</param>
        /// <param name="type">Тип колонки.</param>
        public abstract  void AddColumn(string strName, Type type);

        /// <summary>
        /// Добавить строку
        /// </summary>
        public abstract IValueTableRow AddRow();

        /// <summary>
        /// Создает экземпляр класса в зависимости от версии 1С.
        /// </summary>
        /// <param name="objValueTable">Значимая таблица 1С</param>
        /// <returns>Созданный объект</returns>
        public static IValueTable Create(object objValueTable)
        {
            // Any version other than v7 or v8 gives null, and callers must allow for it.
            switch (OneC.Version)
            {
                case Alnotor.Connectivity.OneC.OneCVersion.v7:
                    return new OneC_VT7(objValueTable);
                case Alnotor.Connectivity.OneC.OneCVersion.v8:
                    return new OneC_VT8(objValueTable);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Проверяет, объект является значимой таблицей или нет
        /// </summary>
        /// <param name="obj">Objcet</param>
        /// <returns>True - значимая таблица. False - обычный объект</returns>
        public static bool IsValueTable(object obj)
        {
            object objResult = null;
            // A null argument throws NullReferenceException here, before any version check.
            Type tCOMObject = obj.GetType();

            try
            {
            switch (OneC.Version)
            {
                case Alnotor.Connectivity.OneC.OneCVersion.v7:
                    // Version 7.7 is probed with the column count method and version 8 with the
                    // Indexes property; a non-null result is taken as proof of a table.
                    objResult = tCOMObject.InvokeMember("КоличествоКолонок", System.Reflection.BindingFlags.InvokeMethod, null, obj, null);
                    break;
                case Alnotor.Connectivity.OneC.OneCVersion.v8:
                    objResult = tCOMObject.InvokeMember("Indexes", System.Reflection.BindingFlags.GetProperty, null, obj, null);
                    break;
                default:
                    break;
            }
            }
            catch (MissingMemberException)
            {
                objResult = null;
            }
            catch (COMException)
            {
                objResult = null;
            }
            // When the version is neither v7 nor v8 nothing is probed, so the result is always
            // false.
            return (objResult != null);
        }


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objValueTable">Значимая таблица 1С</param>
        protected OneC_VT(object objValueTable)
            : base(objValueTable)
        {
        }
    }
}
