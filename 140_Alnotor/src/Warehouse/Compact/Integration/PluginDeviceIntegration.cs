/*
 * Integration variant built from PluginDeviceIntegration XML elements; it adds only the IntentName
 * string to the common matching fields.
 */
namespace Alnotor.Warehouse.Compact.Integration
{
    public class PluginDeviceIntegration : DeviceIntegration
    {
        public PluginDeviceIntegration()
        {
            
        }
        /// <summary>
        /// Тип намерения, при помощи которого взаимодействует внешнее приложение с Сканером
        /// </summary>
        public string IntentName { get; set; }
    }
}
