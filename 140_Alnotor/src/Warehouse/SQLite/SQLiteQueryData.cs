using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
	/// <summary>
	/// Энакабсулирует выбранные результаты запроса
	/// </summary>
	[ComVisible(false)]
	public class SQLiteQueryData : IDisposable
	{
		/// <summary>
		/// Page size used when a constructor is given 0 rows per page; the overload without a page
		/// size passes 40 explicitly, so both routes load 40 rows per page.
		/// </summary>
		private const int DEFAULT_ROW_COUNT = 40;

		/// <summary>
		/// Инициализирует новый экземпляр класса SQLiteQueryData.
		/// </summary>
		/// <param name="tableFile">Файл таблицы базы</param>
		/// <param name="fields">Выбранные поля</param>
		/// <param name="fromStr">FROM выражение</param>
		/// <param name="sortByFields">Сортируемые поля</param>
		/// <param name="sortID">Имя ID поля для идентификации строки данных из выборки</param>
		/// <param name="sortSource">Источник для идентификации строки данных из выборки</param>
		/// <param name="sortDesc">Сортировать по убыванию</param>
		/// <param name="whereStr">WHERE выражение</param>
		/// <param name="groupByFields">Поля группировки</param>
		/// <param name="paramList">Список параметров</param>
		/// <param name="rowsPerPage">Количество строк страницы</param>
		/// <param name="rowsLimit">Лимит на общее количество строк после выполнения запроса /// </param>
		public SQLiteQueryData(SQLiteTableFile tableFile, List<SQLiteField> fields, string fromStr,
			List<string> sortByFields, string sortID, string sortSource, bool sortDesc, string whereStr, List<SQLiteField> groupByFields,
			List<DocumentQueryInternalParameter> paramList, int rowsPerPage, int rowsLimit)
		{
			_sortDesc = sortDesc;
			_sortId = sortID;
			_sortSource = sortSource;
			_fromStr = fromStr;
			_groupByFields = groupByFields;
			_sortByFields = sortByFields;
			_whereStr = whereStr;
			_paramList = paramList;

			// Only 0 means "use the default". Any other value, negative included, is taken as the
			// page size.
			if (rowsPerPage != 0)
				_rowsPerPage = rowsPerPage;

			// The retriever gets the same query parts as this object keeps. rowsLimit is
			// int.MaxValue unless the full constructor is used, so the row count is effectively
			// uncapped.
			var pageRetriever = SQLiteQueryDataPageRetriever.Create(tableFile, fields, fromStr, sortByFields, sortID, sortSource, sortDesc, whereStr, groupByFields, rowsLimit, paramList);

			// Must come after the page size is settled, because the cache takes its value at
			// construction; setting _rowsPerPage later would not change paging.
			_cache = new DataCache(pageRetriever, _rowsPerPage);
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса SQLiteQueryData.
		/// </summary>
		/// <param name="tableFile">Файл таблицы базы</param>
		/// <param name="fields">Выбранные поля</param>
		/// <param name="fromStr">FROM выражение</param>
		/// <param name="sortByFields">Сортируемые поля</param>
		/// <param name="sortID">Имя ID поля для идентификации строки данных из выборки</param>
		/// <param name="sortSource">Источник для идентификации строки данных из выборки</param>
		/// <param name="sortDesc">Сортировать по убыванию</param>
		/// <param name="whereStr">WHERE выражение</param>
		/// <param name="groupByFields">Поля группировки</param>
		/// <param name="paramList">Список параметров</param>
		public SQLiteQueryData(SQLiteTableFile tableFile, List<SQLiteField> fields, string fromStr, List<string> sortByFields,
			string sortID, string sortSource, bool sortDesc, string whereStr, List<SQLiteField> groupByFields,
			List<DocumentQueryInternalParameter> paramList)
			: this(tableFile, fields, fromStr, sortByFields, sortID, sortSource, sortDesc, whereStr, groupByFields,
				paramList, 40)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса SQLiteQueryData.
		/// </summary>
		/// <param name="tableFile">Файл таблицы базы</param>
		/// <param name="fields">Выбранные поля</param>
		/// <param name="fromStr">FROM выражение</param>
		/// <param name="sortByFields">Сортируемые поля</param>
		/// <param name="sortID">Имя ID поля для идентификации строки данных из выборки</param>
		/// <param name="sortSource">Источник для идентификации строки данных из выборки</param>
		/// <param name="sortDesc">Сортировать по убыванию</param>
		/// <param name="whereStr">WHERE выражение</param>
		/// <param name="groupByFields">Поля группировки</param>
		/// <param name="paramList">Список параметров</param>
		/// <param name="rowsPerPage">Количество строк страницы</param>
		public SQLiteQueryData(SQLiteTableFile tableFile, List<SQLiteField> fields, string fromStr, List<string> sortByFields,
			string sortID, string sortSource, bool sortDesc, string whereStr, List<SQLiteField> groupByFields,
			List<DocumentQueryInternalParameter> paramList, int rowsPerPage)
			: this(tableFile, fields, fromStr, sortByFields, sortID, sortSource, sortDesc, whereStr, groupByFields, paramList, rowsPerPage, int.MaxValue)
		{
		}

		/// <summary>
		/// Обновляет кэш
		/// </summary>
		public void ResetCache()
		{
			// The null check makes this a no-op after Dispose instead of throwing.
			if (_cache != null)
				_cache.ResetCache();
		}

		/// <summary>
		/// Возвращает выбранные поля
		/// </summary>
		public List<SQLiteField> SelectFields
		{
			// Read through the cache, so this throws once the object is disposed.
			get { return _cache.GetFields(); }
		}

		/// <summary>
		/// Возвращает количество строк
		/// </summary>
		public int RowCount
		{
			// Also goes through the cache, so it needs the object undisposed.
			get { return _cache.GetCount(); }
		}

		/// <summary>
		/// Возвращает поля группировки
		/// </summary>
		public List<SQLiteField> GroupByFields
		{
			get { return _groupByFields; }
		}

		/// <summary>
		/// Возвращает поля сортировки
		/// </summary>
		public List<string> SortByFields
		{
			get { return _sortByFields; }
		}

		/// <summary>
		/// Возвращает список параметров
		/// </summary>
		public List<DocumentQueryInternalParameter> ParamList
		{
			get { return _paramList; }
		}

		/// <summary>
		/// Возвращает WHERE выражение
		/// </summary>
		public string WhereExpression
		{
			get { return _whereStr; }
		}

		/// <summary>
		/// Ищет строку по значениям полей
		/// </summary>
		/// <param name="fieldName">Имя поля</param>
		/// <param name="fieldValue">Значение поля</param>
		/// <param name="rowIndex">Индекс строки</param>
		public List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex)
		{
			return _cache.FindRowByFieldValue(fieldName, fieldValue, ref rowIndex);
		}

		/// <summary>
		/// Возвращает строку по указанному индексу
		/// </summary>
		/// <param name="rowIndex">Индекс строки</param>
		/// <returns>Строка</returns>
		public List<SQLiteFieldValue> GetRow(int rowIndex)
		{
			// A result that is not a row list gives an empty list, so callers never receive null
			// from here.
			object element = _cache.RetrieveElement(rowIndex);

			if (element is List<SQLiteFieldValue>)
				return (List<SQLiteFieldValue>)element;

			return new List<SQLiteFieldValue>();
		}

		/// <summary>
		/// Возвращает информацию об объектах запроса
		/// </summary>
		public SQLiteQueryInfo GetInfo()
		{
			// Returns the same list instances this object holds, not copies, so changing them
			// changes this query too. Reading SelectFields makes this fail after Dispose.
			return new SQLiteQueryInfo
			{
				Fields = SelectFields,
				FromStr = _fromStr,
				GroupByFields = GroupByFields,
				ParamList = ParamList,
				SortByFields = SortByFields,
				SortDesc = _sortDesc,
				SortID = _sortId,
				SortSource = _sortSource,
				WhereExpression = WhereExpression
			};
		}

		/// <summary>
		/// Освобождает занятые ресурсы
		/// </summary>
		public void Dispose()
		{
			// Dispose may be called more than once; clearing _cache turns later calls into no-ops.
			if (_cache != null)
			{
				_cache.Dispose();
				_cache = null;
			}
		}

		/// <summary>
		/// Field initializers run before the constructor body, so the default is already set when
		/// rowsPerPage is 0.
		/// </summary>
		private int _rowsPerPage = DEFAULT_ROW_COUNT;
		private List<SQLiteField> _groupByFields;
		private List<string> _sortByFields;
		private List<DocumentQueryInternalParameter> _paramList;
		private string _whereStr;
		private string _fromStr;
		private string _sortId;
		private string _sortSource;
		private DataCache _cache;
		private bool _sortDesc;
	}
}
