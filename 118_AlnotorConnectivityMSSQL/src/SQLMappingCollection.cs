/*
 * Named list of TableMapping items that can also hold any of its subclasses.
 */
using System.Collections.Generic;

namespace Alnotor.Connectivity.MSSQL
{
    public class SQLMappingCollection : List<TableMapping>
    {
    }
}
