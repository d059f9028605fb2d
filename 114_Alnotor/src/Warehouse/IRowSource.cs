namespace Alnotor.Warehouse
{
    /// <summary>
    /// Rows of product data by index, each with its own field names (written from its implementations
    /// ArrayProductSource and RowsProductSource and its caller ProductConvert).
    /// </summary>
    public interface IRowSource
    {
        int Count { get; }

        string[] GetFields(int rowIndex);

        object GetField(int rowIndex, string fieldName);
    }
}
