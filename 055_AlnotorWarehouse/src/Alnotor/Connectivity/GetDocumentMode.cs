namespace Alnotor.Connectivity
{
    /// <summary>
    /// How IServerEvents.InvokeGetDocument reads the identity it is given.
    /// </summary>
    public enum GetDocumentMode
    {
        /// <summary>
        /// By the document's own code.
        /// </summary>
        ByCode = 0,
        /// <summary>
        /// By a barcode printed on the document.
        /// </summary>
        ByBarcode = 1
    }
}
