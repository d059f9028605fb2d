namespace System.Windows.Documents
{
    /// <summary>
    /// The Method column is added
    /// </summary>
    public enum AddColumnMethod { AtLeft, AtRight }
}
