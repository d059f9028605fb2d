namespace Alnotor.Warehouse.SQLite.Queryable.Expressions
{
    /// <summary>
    ///     The node types of the SQL expressions; they start at 1000 so they never clash with
    ///     ExpressionType numbers
    /// </summary>
    enum SQLiteExpressionType
    {
        TableAccess = 1000
    }
}
