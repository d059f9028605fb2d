using System.Collections;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Variables are addressed by name, properties by target object plus property name.
    /// </summary>
    public interface ILocalScope
    {
        object GetVariableValue(string name);
        void SetVariableValue(string name, object value);

        object GetPropertyValue(object obj, string propertyName);
        void SetPropertyValue(object obj, string propertyName, object value);

        object InvokeFunction(string name, object[] args);

        /// <summary>
        /// Debugger told about each statement of CompiledCode; null when none.
        /// </summary>
        IDebuggerAssignAction DebuggerAssignAction { get; }

        /// <summary>
        /// When set, CompiledCode adds the errors of its statements here and goes on.
        /// </summary>
        ArrayList ErrorList { get; set; }
    }
}
