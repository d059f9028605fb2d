namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// A cell value read from or written to a worksheet by ExcelDataProvider, with the cell's address ("row-column").
    /// </summary>
    public class AddressValueItem
    {
        public AddressValueItem(string address, object value)
        {
            Address = address;
            Value = value;
        }

        public string Address { get; private set; }

        public object Value { get; private set; }
    }
}
