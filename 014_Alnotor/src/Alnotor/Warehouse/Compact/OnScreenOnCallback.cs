/*
 * Notification handler with no parameters and no return value.
 */
namespace Alnotor.Warehouse.Compact
{
    delegate void OnScreenOnCallback();
}
