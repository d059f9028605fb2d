/*
 * Marker element with no members. At each one, MenuBuilder switches between the top and middle
 * groups.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class Separator : IMenuElement {
    }
}
