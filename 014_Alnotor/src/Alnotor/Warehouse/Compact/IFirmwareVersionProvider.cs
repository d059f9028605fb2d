/*
 * Firmware version text, offered as a blocking call and as a Task.
 */
namespace Alnotor.Warehouse.Compact
{
    public interface IFirmwareVersionProvider
    {
        string GetFirmware();

        System.Threading.Tasks.Task<string> GetFirmwareAsync();
    }
}
