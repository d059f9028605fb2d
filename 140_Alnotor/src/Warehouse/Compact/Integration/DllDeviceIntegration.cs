/*
 * Integration variant built from DllDeviceIntegration XML elements; it adds only the ClassName
 * string to the common matching fields.
 */
namespace Alnotor.Warehouse.Compact.Integration
{
    public class DllDeviceIntegration : DeviceIntegration
    {
        public DllDeviceIntegration()
        {
            
        }
        /// <summary>
        /// Полное имя класса, который имеет особенности для работы со сканером этой модели
        /// </summary>
        public string ClassName { get; set; }
    }
}
