using System;
using System.Collections;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Временный контекст для вычисления значения выражений.
    /// </summary>
    public class LocalScope : Hashtable, ILocalScope
    {
        /// <summary>
        /// Get variable value.
        /// </summary>
        /// <param name="name">название переменной</param>
        /// <returns>значение</returns>
        public object GetVariableValue(string name)
        {
            // The Hashtable indexer returns null for a missing key, so an unset variable and one
            // set to null read the same. Keys are compared with default string equality, which is
            // case-sensitive.
            return this[name];
        }

        /// <summary>
        /// Set variable
        /// </summary>
        /// <param name="name">variable name</param>
        /// <param name="value">variable value</param>
        public void SetVariableValue(string name, object value)
        {
            // This adds the variable or overwrites an existing value.
            this[name] = value;
        }

        /// <summary>
        /// Get property value.
        /// </summary>
        /// <param name="obj">known object</param>
        /// <param name="propertyName">property name</param>
        /// <returns>teh value</returns>
        public object GetPropertyValue(object obj, string propertyName)
        {
            return Reflection.GetPropertyValue(obj, propertyName);
        }

        /// <summary>
        /// Set property value.
        /// </summary>
        /// <param name="obj">object</param>
        /// <param name="propertyName">property name</param>
        /// <param name="value">new value</param>
        public void SetPropertyValue(object obj, string propertyName, object value)
        {
            Reflection.SetPropertyValue(obj, propertyName, value);
        }

        IDebuggerAssignAction ILocalScope.DebuggerAssignAction
        {
            get { return null; }
        }

        private ArrayList errorList;

        /// <summary>
        /// Errors of code statements, when set.
        /// </summary>
        public ArrayList ErrorList
        {
            get { return this.errorList; }
            set { this.errorList = value; }
        }

        /// <summary>
        /// Вызвать неизвестную функцию
        /// </summary>
        /// <param name="name">имя функции (только само имя без путей и args)</param>
        /// <param name="args">параметры</param>
        /// <returns>результат функции</returns>
        public object InvokeFunction(string name, object[] args)
        {
            // Every call throws. Unlike GlobalScope, the message carries no global:: prefix.
            throw new MissingMethodException("unknown function '" + name + "'");
        }
    }
}
