namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Типы полей для создания таблицы в БД
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SQLiteFieldType
    {
        /// <summary>Не определен</summary>
        UNKNOWN,
        /// <summary>varchar, 4000 символов</summary>
        TEXT, 
        /// <summary>целый тип, до 4-х байт</summary>
        INTEGER,
        /// <summary>4 байтовое действительное число</summary>
        REAL, 
        /// <summary>бинарный тип</summary>
        BLOB,
        /// <summary>Число с фиксированной точкой. 2 числа в скобках - [P,S] - общее количество цифр и после запятой</summary>
        DECIMAL
    }
}
