namespace Alnotor.Warehouse.Com.Design
{
    /// <summary>
    /// Which input InputValueBox shows for the type of the value asked for.
    /// </summary>
    enum TypeInputBox
    {
        StringBox,
        IntBox,
        DecimalBox,
        DateTimeBox,
        BooleanBox
    }
}
