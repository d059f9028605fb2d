using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция колонок таблицы значений 1С
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OneC_ValueTableColumnCollection : OneC_Base
    {

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objColumns">Collection OneC объект</param>
        public OneC_ValueTableColumnCollection(object objColumns)
            : base(objColumns)
        {
            
        }
        
        /// <summary>
        /// Добавить колонку
        /// </summary>
        /// <param name="strName">Название колонки</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(string strName)
        {
            // The name is passed on as the single argument, and the result is discarded.
            Invoke(strName); 
        }

        /// <summary>
        /// Кол-во колонок
        /// </summary>
        /// <returns>Кол-во колонок</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Count()
        {
            // The automation result is unboxed straight to int, so any other boxed type throws
            // InvalidCastException.
            return (int)Invoke();
        }
    }
}
