/*
 * Layers a scope of temporary variables over a parent ILocalScope. Names held locally are read and
 * written here, and every other variable, property and function request is forwarded to the
 * parent. The local names are fixed at construction, either as copies of the parent's current
 * values for the listed names or from query parameters. SetTempVariableValue can add more later.
 */
using System;
using System.Collections.Generic;
using Alnotor.Parsing;
using MultiLang;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ActionSessionTemp : ActionSession
    {
        readonly ILocalScope _parent;
        public ILocalScope Parent
        {
            get { return this._parent; }
        }

        /// <summary>
        /// Local names shadow the parent's, matched ignoring case. The inherited indexer and its
        /// base-class table are a separate store that these overrides do not use.
        /// </summary>
        protected readonly Dictionary<string, object> _vars =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ActionSessionTemp(ILocalScope parent, params string[] tempVars) :
            base()
        {
            this._parent = parent;
            if (tempVars != null && tempVars.Length > 0)
            {
                foreach (string varName in tempVars)
                {
                    // Each listed name is captured from the parent at this moment. Add throws
                    // ArgumentException if a name repeats, even in different case.
                    this._vars.Add(varName, parent.GetVariableValue(varName));
                }
            }
        }

        public ActionSessionTemp(ILocalScope parent, IEnumerable<DocumentQueryInternalParameter> queryParams) :
            base()
        {
            this._parent = parent;
            foreach (DocumentQueryInternalParameter param in queryParams)
            {
                // The indexer is used here, so a repeated parameter name keeps the last value. A
                // null sequence throws.
                this._vars[param.Name] = param.Value;
            }
        }


        public override object GetVariableValue(string name)
        {
            if (this._vars.ContainsKey(name))
            {
                return this._vars[name];
            }

            return this._parent.GetVariableValue(name);
        }

        public override void SetVariableValue(string name, object value)
        {
            // Assigning to a name that is not local passes the write to the parent instead of
            // creating a local entry; SetTempVariableValue creates one.
            if (this._vars.ContainsKey(name))
            {
                this._vars[name] = value;
            }
            else
            {
                this._parent.SetVariableValue(name, value);
            }
        }

        public void SetTempVariableValue(string name, object value)
        {
            this._vars[name] = value;
        }

        public override object GetPropertyValue(object obj, string propertyName)
        {
            return this._parent.GetPropertyValue(obj, propertyName);
        }

        public override void SetPropertyValue(object obj, string propertyName, object value)
        {
            this._parent.SetPropertyValue(obj, propertyName, value);
        }

        public override object InvokeFunction(string name, object[] args)
        {
            return this._parent.InvokeFunction(name, args);
        }
    }
}
