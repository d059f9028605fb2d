/*
 * Builds a select or delete query from parts given as strings; the query runs against a local
 * scope, returning a collection, a first value, or an int from Delete.
 */
using System.Collections;

namespace Alnotor.Parsing
{
    public enum QueryType { Unknown, Select, Delete }

    public interface IQueryBuilder
    {
        IQuery CreateQuery(QueryType qtype, string[] fields, string[] aggregateFields, string from, string tableAlias,
                           string where, string[] groupBy, string[] sortBy);
    }
    public interface IQuery
    {
        ICollection Select(ILocalScope localScope);
        object SelectFirst(ILocalScope localScope);

        int Delete(ILocalScope localScope);
    }
}
