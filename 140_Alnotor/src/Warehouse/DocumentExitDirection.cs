namespace Alnotor.Warehouse
{
    /// <summary>
    ///     Direction which shows where to go after document finish
    /// </summary>
    public enum DocumentExitDirection
    {
        /// <summary>
        ///     Автоматическое определение (по умолчанию)
        /// </summary>
        Auto,

        /// <summary>
        ///     To document list
        /// </summary>
        DocumentSelection,

        /// <summary>
        ///     To document itself (only for the documents which have head form)
        /// </summary>
        MainForm
    }
}
