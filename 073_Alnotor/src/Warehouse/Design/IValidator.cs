namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Checks one part of the configuration and lists what is wrong with it.
    /// </summary>
    interface IValidator
    {
        ConfigErrorCollection GetErrors();
    }
}
