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
    }
}
