using System;
using System.Linq.Expressions;

namespace Alnotor.Warehouse.SQLite.Queryable.Expressions
{
    /// <summary>
    ///     Represents a table expression
    /// </summary>
    class TableExpression : AliasedExpression
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TableExpression"/> class
        /// </summary>
        /// <param name="alias">The table alias</param>
        /// <param name="name">The table name</param>
        public TableExpression(string alias, string name)
            : base(alias)
        {
            // The name is stored as given, with no null or empty check, so any validation or
            // quoting must happen where the table name is written into SQL.
            this.Name = name;
        }

        /// <summary>
        ///     Gets the <see cref="ExpressionType"/> that represents this expression
        /// </summary>
        public override ExpressionType NodeType => (ExpressionType)SQLiteExpressionType.TableAccess;

        /// <summary>
        ///     Gets the static type of the expression that this <see cref="Expression"/> represents
        /// </summary>
        public override Type Type => typeof(void);

        /// <summary>
        ///     Gets the name of the table
        /// </summary>
        public string Name { get; }
    }
}
