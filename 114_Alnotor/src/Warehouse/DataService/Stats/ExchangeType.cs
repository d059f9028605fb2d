/*
 * Kinds of data exchange, each with a fixed integer value.
 */
namespace Alnotor.Warehouse.DataService.Stats
{
    public enum ExchangeType
    {
        Enviroment = 0,
        Products = 1,
        Cells = 2,
        Pallets = 3,
        Auth = 4,
        Tables = 5,
    }
}
