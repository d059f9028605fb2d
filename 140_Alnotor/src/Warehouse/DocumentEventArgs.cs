/*
 * Carries one Document with an event; it is set once in the constructor and read-only to handlers.
 */
namespace Alnotor.Warehouse
{
    using System;

    #region DocumentEventArgs

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(Document document)
            : base()
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    #endregion // DocumentEventArgs
}
