/*
 * A parser scope layer that binds one named variable, the table, and forwards everything else to a
 * parent scope. Variable reads and writes compare the name with the table name ignoring case.
 * Property access and function calls always go to the parent, and no debugger assign action is
 * offered.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class TableLocalScope : ILocalScope
    {
        /// <summary>
        /// Starts null; this class only stores and returns the list.
        /// </summary>
        public System.Collections.ArrayList ErrorList
        {
            get
            {
                return errorList;
            }
            set
            {
                errorList = value;
            }
        }

        IDebuggerAssignAction ILocalScope.DebuggerAssignAction
        {
            get
            {
                return null;
            }
        }

        System.Collections.ArrayList errorList = null;

        string tableName;
        object table;
        ILocalScope parentScope;

        /// <summary>
        /// Rejects a null or empty table name and a null parent, since every name that misses the
        /// table is delegated to the parent. The table value itself may be null.
        /// </summary>
        public TableLocalScope(string tableName, object table, ILocalScope parentScope)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }
            if (parentScope == null)
            {
                throw new ArgumentNullException("parentScope");
            }
            this.tableName = tableName;
            this.table = table;
            this.parentScope = parentScope;
        }

        /// <summary>
        /// Binds the name to a null value, which a later SetVariableValue on that name can replace.
        /// </summary>
        public TableLocalScope(string tableName, ILocalScope parentScope)
            : this(tableName, null, parentScope)
        {
        }

        #region ILocalScope Members

        /// <summary>
        /// For example, with tableName "Items", GetVariableValue("ITEMS") returns the table, while
        /// "Qty" is resolved by the parent.
        /// </summary>
        public object GetVariableValue(string name)
        {
            if (String.Equals(name, tableName, StringComparison.OrdinalIgnoreCase))
            {
                return table;
            }
            else
                return parentScope.GetVariableValue(name);
        }

        public void SetVariableValue(string name, object value)
        {
            // Assigning to the table name rebinds it in this scope only; a parent variable of the
            // same name is untouched.
            if (String.Equals(name, tableName, StringComparison.OrdinalIgnoreCase))
            {
                table = value;
                return;
            }
            // Names other than this table's are forwarded to the parent.
            parentScope.SetVariableValue(name, value);
        }

        public object GetPropertyValue(object obj, string propertyName)
        {
            return parentScope.GetPropertyValue(obj, propertyName);
        }

        public void SetPropertyValue(object obj, string propertyName, object value)
        {
            parentScope.SetPropertyValue(obj, propertyName, value);
        }

        public object InvokeFunction(string name, object[] args)
        {
            return parentScope.InvokeFunction(name, args);
        }

        #endregion
    }
}
