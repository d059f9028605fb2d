/*
 * Builds document queries from plain parts and wraps them for callers. CreateQuery copies fields,
 * aggregate fields, source, filter, grouping and sorting into a new DocumentQuery and returns it
 * inside a Query. That Query's Delete, Select and SelectFirst each pass a local scope straight to
 * the wrapped DocumentQuery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Диалект запросов
	/// </summary>
	public class Query : IQuery
	{
		private DocumentQuery _docQuery;
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public Query(DocumentQuery docQuery)
		{
			// A Query always wraps a DocumentQuery, so a null argument is refused here rather than
			// failing on first use.
			if (docQuery == null)
			{
				throw new ArgumentNullException("docQuery");
			}
			_docQuery = docQuery;
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Удалить строки документа
		/// </summary>
		public int Delete(ILocalScope localScope)
		{
			return _docQuery.Delete(localScope);
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Получить строки документа
		/// </summary>
		public ICollection Select(ILocalScope localScope)
		{
			return _docQuery.SelectLines(localScope);
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Получить первую строку документа
		/// </summary>
		public object SelectFirst(ILocalScope localScope)
		{
			return _docQuery.SelectLine(localScope);
		}
	}

	//----------------------------------------------------------------------
	/// <summary>
	/// Класс для работы с запросами
	/// </summary>
	public class QueryBuilder : IQueryBuilder
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public QueryBuilder()
		{
		}

		/// <summary>
		/// Создать запрос
		/// </summary>
		public IQuery CreateQuery(QueryType type, string[] fields, string[] aggregateFields, string from, string tableAlias, string where, string[] groupBy, string[] sortBy)
		{
			DocumentQuery docQuery = new DocumentQuery();
			// An alias is applied only when one is given, and it then also switches the query to
			// use the alias for items.
			if (!string.IsNullOrEmpty(tableAlias))
			{
				docQuery.TableAlias = tableAlias;
				docQuery.UseTableAliasForItem = true;
			}
			// Null arrays are skipped, leaving the matching list as the new DocumentQuery holds
			// it.
			if (fields != null)
			{
				docQuery.Fields.AddRange(fields);
			}
			if (aggregateFields != null)
			{
				docQuery.AggregateFields.AddRange(aggregateFields);
			}
			docQuery.From = from;
			// The filter text is stored both as the source expression and as the working
			// expression.
			docQuery.SourceWhereExpression = where;
			docQuery.WhereExpression = where;
			if (groupBy != null)
			{
				docQuery.GroupBy.AddRange(groupBy);
			}
			if (sortBy != null)
			{
				docQuery.SortBy.AddRange(sortBy);
			}
			return new Query(docQuery);
		}
	}
}
