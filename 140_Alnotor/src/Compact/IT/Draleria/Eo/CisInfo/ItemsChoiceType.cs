namespace Alnotor.Compact.IT.Draleria.Eo.CisInfo
{
    // Written from their callers (change_owner's and move_owner's order details): the element names of their choice.
    public enum ItemsChoiceType8 { sgtin, sscc }
    public enum ItemsChoiceType9 { sgtin, sscc }
}
