namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Reader/Writer memory access lock object
    /// </summary>
    /// <remarks>
    /// You should call its methods from the try-finally blocks
    /// </remarks>
    public class ReaderWriterLock
    {
        // CF.NET doesn't have an identically named class, so we have to
        // implement a fake ReaderWriterLock for this platform

        /// <summary>
        /// Attain the reader lock on memory
        /// </summary>
        /// <param name="nTimeout">Timeout in milliseconds if the lock is not acquired</param>
        public void AcquireReaderLock(int nTimeout)
        {
        }

        /// <summary>
        /// Attain the writer lock on memory
        /// </summary>
        /// <param name="nTimeout">Timeout in milliseconds if the lock is not acquired</param>
        public void AcquireWriterLock(int nTimeout)
        {
        }

        /// <summary>
        /// Release the reader lock on memory
        /// </summary>
        public void ReleaseReaderLock()
        {
        }

        /// <summary>
        /// Release the writer lock on memory
        /// </summary>
        public void ReleaseWriterLock()
        {
        }
    }
}
