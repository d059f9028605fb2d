/*
 * Layers temporary variables over a parent scope, each first filled with the parent's value for
 * that name. Names match without regard to case. Reads and writes of names outside the layer,
 * property access, function calls and the error list all go to the parent. The two session methods
 * copy the layer's names between a given scope and the layer.
 */
using System.Collections;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Alnotor.Parsing
{
    public class LocalScopeTemp : ILocalScope
    {
        private readonly ILocalScope _parent;

        public ILocalScope Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// This class adds names only in the constructor, so later sets of other names reach the
        /// parent instead of growing the layer.
        /// </summary>
        protected readonly Dictionary<string, object> _vars = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);


        public LocalScopeTemp(ILocalScope parent, params string[] tempVars)
        {
            _parent = parent;
            if (tempVars != null && tempVars.Length > 0)
            {
                foreach( var tempVar in tempVars)
                {
                    // Add throws on a repeated name, including one differing only in case, such as
                    // "x" and "X".
                    _vars.Add(tempVar, parent.GetVariableValue(tempVar));
                }
            }

        }

        IDebuggerAssignAction ILocalScope.DebuggerAssignAction
        {
            get { return null; }
        }

        public ArrayList ErrorList 
        { 
            get { return _parent.ErrorList; } 
            // Assignments are ignored, so the error list is always the parent's.
            set {}
        }

        /// <summary>
        /// The scope is built first so each name exists in the layer; the set then stays local.
        /// Passing ("i", 5) gives the layer i = 5 while the parent's i keeps its old value.
        /// </summary>
        public static ILocalScope CreateTempLocalScope(ILocalScope parent, params KeyValuePair<string, object>[] tempVars)
        {
            var vars = new string[tempVars.Length];
            for (int i = 0; i < tempVars.Length; i++)
            {
                vars[i] = tempVars[i].Key;
            }
            var scope = new LocalScopeTemp(parent, vars);
            for (int i = 0; i < tempVars.Length; i++)
            {
                scope.SetVariableValue(tempVars[i].Key, tempVars[i].Value);
            }
            return scope;
        }

        public virtual object GetVariableValue(string name)
        {
            if(_vars.ContainsKey(name))
                return _vars[name];

            return _parent.GetVariableValue(name);
        }

        public void SetVariableValue(string name, object value)
        {
            if (_vars.ContainsKey(name))
                _vars[name] = value;
            else
                _parent.SetVariableValue(name, value);
        }

        public object GetPropertyValue(object obj, string propertyName)
        {
            return _parent.GetPropertyValue(obj, propertyName);
        }

        public void SetPropertyValue(object obj, string propertyName, object value)
        {
            _parent.SetPropertyValue(obj, propertyName, value);
        }

        public object InvokeFunction(string name, object[] args)
        {
            return _parent.InvokeFunction(name, args);
        }

        /// <summary>
        /// Values come from the given scope, not from the layer.
        /// </summary>
        public List<KeyValuePair<string, object>> GetTempValuesFromSession(ILocalScope localScope)
        {
            var result = new List<KeyValuePair<string, object>>();
            foreach (var pair in _vars)
                result.Add(new KeyValuePair<string, object>(pair.Key, localScope.GetVariableValue(pair.Key)));
            return result;
        }

        /// <summary>
        /// Writes the layer's own values into the given scope under the same names.
        /// </summary>
        public void SetTempVarsToSession(ILocalScope localScope)
        {
            foreach (var pair in _vars)
            {
                localScope.SetVariableValue(pair.Key, pair.Value);
            }
        }
    }
}
