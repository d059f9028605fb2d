/*
 * QueryBuilder turns the parts of a select statement into a DocumentQuery and wraps it in a Query.
 * Query answers each selection by passing the caller's local scope to that DocumentQuery, which it
 * keeps for all later Select and SelectFirst calls.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Collections;
    using Alnotor.Parsing;

    /// <summary>
    /// Запрос к документу, выборки на основе локальных областей видимости
    /// </summary>
    public class Query : IQuery
    {
        private DocumentQuery _docQuery;

        public Query(DocumentQuery docQuery)
        {
            // Rejecting null here lets Select and SelectFirst use _docQuery without checking it.
            if (docQuery == null)
                throw new ArgumentNullException("docQuery");

            _docQuery = docQuery;
        }

        public System.Collections.ICollection Select(ILocalScope localScope)
        {
            // The collection from SelectLines is returned as is, while SelectFirst asks SelectLine
            // for a single line.
            ICollection lines = _docQuery.SelectLines(localScope);
            return lines;
        }

        public object SelectFirst(ILocalScope localScope)
        {
            object line = _docQuery.SelectLine(localScope);
            return line;
        }
    }

    /// <summary>
    /// Класс для создания запросов к документу
    /// </summary>
    public class QueryBuilder : IQueryBuilder
    {
        public QueryBuilder() { }

        public Alnotor.Parsing.IQuery CreateQuery(String[] fields, String[] aggregateFields, String from, 
            String tableAlias, String where, String[] groupBy, String[] sortBy)
        {
            DocumentQuery docQuery = new DocumentQuery();

            // With a null or empty alias, UseTableAliasForItem keeps the value DocumentQuery
            // starts with.
            if (!String.IsNullOrEmpty(tableAlias))
            {
                docQuery.TableAlias = tableAlias;
                docQuery.UseTableAliasForItem = true; 
            }

            if (fields != null)
            {
                docQuery.Fields.AddRange(fields);
            }

            if (aggregateFields != null)
            {
                docQuery.AggregateFields.AddRange(aggregateFields);
            }


            // From and WhereExpression are assigned even when null, unlike the arrays, which are
            // skipped when null.
            docQuery.From = from;
            docQuery.WhereExpression = where;

            if (groupBy != null)
            {
                docQuery.GroupBy.AddRange(groupBy);
            }

            if (sortBy != null)
            {
                docQuery.SortBy.AddRange(sortBy);
            }

            return new Alnotor.Warehouse.Compact.Query(docQuery);
        }
    }
}
