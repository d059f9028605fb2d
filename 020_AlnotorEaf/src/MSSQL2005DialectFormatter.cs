/*
 * Turns table and column descriptions into SQL Server text: bracketed table and column names,
 * column type clauses with optional DEFAULT and NOT NULL, and numeric type codes and lengths for a
 * few types. Type strings are matched case-insensitively by prefix, by substring or by the four
 * static regexes, in a fixed order where the first match wins. Escaped table names are cached in a
 * static dictionary shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace Alnotor.Eaf
{
    using Alnotor.Data.SqlPersistence;

    internal class MSSQL2005DialectFormatter
    {
        /// <summary>
        /// Keyed by the name exactly as given, so the same name with different casing is escaped
        /// and cached separately.
        /// </summary>
        static Dictionary<string, string> escapedNamesLookup = new Dictionary<string, string>();

        public string FormatTableName(string tableName)
        {
            string escapedTableName;
            if (escapedNamesLookup.TryGetValue(tableName, out escapedTableName))
                return escapedTableName;

            // Each dot-separated part is bracketed: "dbo.Users" becomes "[dbo].[Users]".
            var parts = tableName.Split('.');

            for (int i = 0; i < parts.Length; i++)
                parts[i] = '[' + parts[i] + ']';

            escapedTableName = string.Join(".", parts);
            escapedNamesLookup.Add(tableName, escapedTableName);

            return escapedTableName;
        }

        public string GetRawTableName(string tableName)
        {
            // Removes only one leading prefix and is case-sensitive: "dbo.Users" gives "Users",
            // while "DBO.Users" is returned unchanged.
            if (tableName.StartsWith("dbo."))
                return tableName.Substring("dbo.".Length);
            else if (tableName.StartsWith("sys."))
                return tableName.Substring("sys.".Length);
            return tableName;
        }

        public string FormatColumnName(string columnName)
        {
            return '[' + columnName + ']';
        }

        public string FormatColumnType(string columnDbType)
        {
            return FormatColumnType(columnDbType, true);
        }

        public string FormatColumnType(string columnDbType, bool useDefault)
        {
            // A null type yields null instead of a clause.
            if (columnDbType == null)
                return null;

            var columnCmdText = string.Empty;

            // The checks run on lower-cased text and the first matching branch decides the clause;
            // anything unmatched throws NotSupportedException.
            if (columnDbType.ToLower().Contains("uniqueidentifier"))
                columnCmdText = "[uniqueidentifier]" + (useDefault ? " DEFAULT '" + Guid.Empty.ToString() + "'" : "");
            else if (columnDbType.ToLower().StartsWith("int"))
                columnCmdText = "[int]" + (useDefault ? "DEFAULT 0" : "");
            else if (columnDbType.ToLower().StartsWith("tinyint"))
                columnCmdText = "[tinyint]" + (useDefault ? " DEFAULT 0" : "");
            else if (columnDbType.ToLower().StartsWith("smallint"))
                columnCmdText = "[smallint]" + (useDefault ? " DEFAULT 0" : "");
            else if (columnDbType.ToLower().StartsWith("bit"))
                columnCmdText = "[bit]" + (useDefault ? " DEFAULT 0" : "");
            else if (columnDbType.ToLower().Contains("datetime"))
                columnCmdText = "[datetime]" + (useDefault ? " DEFAULT '01/01/2000'" : "");
            else if (decimalRegex.IsMatch(columnDbType))
            {
                // The regex allows no spaces inside the parentheses: "decimal(18,2)" gives
                // "[decimal] (18,2) DEFAULT 0", while "decimal(18, 2)" matches no branch and
                // throws.
                var m = decimalRegex.Match(columnDbType);
                var m_ = m.Groups["m"].ToString();
                var n_ = m.Groups["n"].ToString();
                columnCmdText = "[decimal] (" + m_ + "," + n_ + ")" + (useDefault ? " DEFAULT 0" : "");
            }
            else if (varcharRegex.IsMatch(columnDbType))
            {
                var m = varcharRegex.Match(columnDbType);
                var n_ = m.Groups["n"].ToString();
                columnCmdText = "[varchar] (" + n_ + ")" + (useDefault ? " DEFAULT ''" : "");
            }
            else if (nvarcharRegex.IsMatch(columnDbType))
            {
                var m = nvarcharRegex.Match(columnDbType);
                var n_ = m.Groups["n"].ToString();
                columnCmdText = "[nvarchar] (" + n_ + ")" + (useDefault ? " DEFAULT ''" : "");
            }
            else if (varbinaryRegex.IsMatch(columnDbType))
            {
                var m = varbinaryRegex.Match(columnDbType);
                var n_ = m.Groups["n"].ToString();
                columnCmdText = "[varbinary] (" + n_ + ")" + (useDefault ? " DEFAULT 0" : "");
            }
            else
                throw new NotSupportedException(string.Format("ColumnDbType {0} is not supported.", columnDbType));

            // NOT NULL is appended after any DEFAULT, so "int not null" with useDefault false
            // gives "[int] NOT NULL".
            if (columnDbType.ToLower().Contains("not null"))
                columnCmdText += " NOT NULL";

            return columnCmdText;
        }

        public bool SupportDbTypeUpgrade(string columnDbType)
        {
            // Only the varchar pattern reports true; null and every other type give false.
            if (columnDbType == null)
                return false;
            else if (varcharRegex.IsMatch(columnDbType))
                return true;

            return false;
        }

        public int GetXType(string columnDbType)
        {
            // Null and any type other than the varchar pattern, int or tinyint give 0.
            if (columnDbType == null)
                return 0;
            else if (varcharRegex.IsMatch(columnDbType)) // varchar (MAX) is not supported without (MAX) suffix! don't hack it!
                return 167;
            else if (columnDbType.ToLower().StartsWith("int"))
                return 56;
            else if (columnDbType.ToLower().StartsWith("tinyint"))
                return 48;

            return 0;
        }

        public int GetXLength(string columnDbType)
        {
            if (columnDbType == null)
                return 0;
            else if (varcharRegex.IsMatch(columnDbType))
            {
                var m = varcharRegex.Match(columnDbType);
                var n_ = m.Groups["n"].ToString();
                // "varchar(MAX)" gives -1 and "varchar(50)" gives 50; any other non-numeric size
                // makes int.Parse throw FormatException.
                if (n_.Equals("MAX", StringComparison.InvariantCultureIgnoreCase))
                    return -1;

                return int.Parse(n_);
            }
            else if (columnDbType.ToLower().StartsWith("int"))
                return 4;
            else if (columnDbType.ToLower().StartsWith("tinyint"))
                return 1;

            return 0;
        }

        /// <summary>
        /// \w+ captures letters, digits or underscores, so size words such as MAX also match.
        /// </summary>
        static Regex decimalRegex = new Regex(@"decimal\((?<m>\w+),(?<n>\w+)\)", RegexOptions.IgnoreCase);
        static Regex varcharRegex = new Regex(@"varchar\((?<n>\w+)\)", RegexOptions.IgnoreCase);
        static Regex nvarcharRegex = new Regex(@"nvarchar\((?<n>\w+)\)", RegexOptions.IgnoreCase);
        static Regex varbinaryRegex = new Regex(@"varbinary\((?<n>\w+)\)", RegexOptions.IgnoreCase);
    }
}
