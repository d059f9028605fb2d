namespace Alnotor.Warehouse
{
    /// <summary> Тип бинарного кодирования </summary> 
    public enum BinaryEncodeType
    {
        /// <summary>
        /// Hex is 0 and so the default; inserting a member before ASCII changes its number.
        /// </summary>
        Hex,
        ASCII,
    }
}
