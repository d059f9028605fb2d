using System.Linq.Expressions;

namespace Alnotor.Warehouse.SQLite.Queryable.Expressions
{
    /// <summary>
    ///     An SQL expression that carries an alias (a table, a column)
    /// </summary>
    abstract class AliasedExpression : Expression
    {
        protected AliasedExpression(string alias)
        {
            this.Alias = alias;
        }

        /// <summary>
        ///     Gets the alias
        /// </summary>
        public string Alias { get; }
    }
}
