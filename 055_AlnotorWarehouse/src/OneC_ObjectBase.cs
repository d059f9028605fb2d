using System;
using System.Runtime.InteropServices;
using Alnotor.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Base of the wrappers of 1C 8 objects reached late-bound through IDispatch (value tables, their rows and columns,
    /// query results): the wrapped object, the 1C application object that converts references, and the names of the
    /// 1C members the wrappers call.
    /// </summary>
    [ComVisible(false)]
    public class OneC_ObjectBase
    {
        protected const string METHOD_COUNT = "Количество";
        protected const string METHOD_GET = "Получить";
        protected const string METHOD_ISEMPTY = "Пустой";
        protected const string METHOD_NEXT = "Следующий";
        protected const string METHOD_RESET = "Сбросить";
        protected const string METHOD_SELECT = "Выбрать";
        protected const string PROPERTY_COLUMNS = "Колонки";
        protected const string PROPERTY_INDEXES = "Индексы";
        protected const string PROPERTY_NAME = "Имя";
        protected const string PROPERTY_VALUETYPE = "ТипЗначения";
        protected const string PROPERTY_WIDTH = "Ширина";
        protected const string REF_NAME = "Ссылка";
        const string METHOD_XMLSTRING = "XMLString";
        const string METHOD_REF_ISEMPTY = "Пустая";

        /// <summary>The 1C application (or connection) object whose XMLString turns a reference into its id.</summary>
        protected object _objAppDispatch;

        public OneC_ObjectBase(object obj)
        {
            Object = obj;
        }

        /// <summary>The wrapped 1C object.</summary>
        public object Object { get; private set; }

        /// <summary>A reference (catalog, document, ...) answers its Пустая(); other values do not.</summary>
        protected static bool IsRef(object value)
        {
            try
            {
                DispatchHelper.DispatchMethod(value, METHOD_REF_ISEMPTY);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The reference's id as 1C writes it to XML (XMLString of the application); false where 1C gives none.</summary>
        protected static bool XMLString(object appDispatch, object value, out string xmlString)
        {
            xmlString = null;
            try
            {
                xmlString = DispatchHelper.DispatchMethod(appDispatch, METHOD_XMLSTRING, value) as string;
            }
            catch (Exception ex)
            {
                Log.Write("XMLString failed", ex);
            }
            return xmlString != null;
        }
    }
}
