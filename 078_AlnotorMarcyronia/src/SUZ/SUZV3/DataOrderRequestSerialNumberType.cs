/*
 * Lists the two serial number sources for a data order. ON_SERVER is zero and the default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum DataOrderRequestSerialNumberType
    {
        ON_SERVER,
        BY_CUSTOMER,
    }
}
