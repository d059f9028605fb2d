/*
 * Groups an application id, device details and data version markers into one settable object with
 * no behavior of its own.
 */
namespace Alnotor.Warehouse.Compact
{
    public class ExchangeInfo
    {
        public string AppId { get; set; }

        public DeviceInfo Device { get; set; }

        public InvokeArgs BooksVersion { get; set; }

        public InvokeArgs TablesVersion { get; set; }

        public string ProductsVersion { get; set; }
    }
}
