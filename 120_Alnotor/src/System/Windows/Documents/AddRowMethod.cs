namespace System.Windows.Documents
{
    /// <summary>
    /// The Method strokes are added
    /// </summary>
    public enum AddRowMethod { Above, Below }
}
