/*
 * Name/Value pair read from the menu XML. MenuBuilder uses the "Title" and "Subtitle" entries for
 * the drawer header.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class VariableMenuElement : IMenuElement {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
