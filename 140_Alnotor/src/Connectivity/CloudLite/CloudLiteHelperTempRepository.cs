/*
 * Serializes access to a temporary file folder under the database path so that copies, deletions
 * and clearing do not overlap. Each file operation takes the lock with WaitForAccess and gives it
 * back with ReleaseAccess in a finally block. The lock is reentrant per thread, so a thread that
 * already holds it can call another operation without blocking itself.
 */
using System;
using System.IO;
using System.Threading;

namespace Alnotor.Connectivity.CloudLite
{
    /// <summary>
    /// Support class for working with temporary file storage
    /// </summary>
    public static class CloudLiteHelperTempRepository
    {
        /// <summary>
        /// Path to the temporary file repository folder
        /// </summary>
        public static string TempRepositoryPath => Path.Combine(Alnotor.Warehouse.PathConfiguration.DatabasePath, "InternetExchangeThings");

        /// <summary>
        /// Single-slot semaphore, so at most one thread at a time is inside a guarded file
        /// operation.
        /// </summary>
        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Per-thread nesting depth. The semaphore is taken only at depth 0 and released only on
        /// the return to 0. Example: two nested WaitForAccess calls give depth 2, and the semaphore
        /// is released on the second ReleaseAccess.
        /// </summary>
        private static readonly ThreadLocal<int> ReentrancyCounter = new ThreadLocal<int>(() => 0);

        public static void WaitForAccess()
        {
            if (ReentrancyCounter.Value == 0)
                semaphore.Wait();
            ReentrancyCounter.Value++;
        }

        public static void ReleaseAccess()
        {
            // A release without a matching wait does nothing, so the counter never goes negative.
            if (ReentrancyCounter.Value == 0) return;
            ReentrancyCounter.Value--;
            if (ReentrancyCounter.Value == 0)
                semaphore.Release();
        }

        public static string CopyFromTempRepository(string fileName, string destinationPath)
        {
            var sourcePath = Path.Combine(TempRepositoryPath, fileName);
            // A missing source file fails here, before the lock is taken.
            if (!File.Exists(sourcePath))
                throw new FileNotFoundException("File in temporary storage not found.", sourcePath);
            WaitForAccess();
            try
            {
                var destinationFolderPath = Path.GetDirectoryName(destinationPath)
                                            ?? throw new InvalidOperationException("Incorrect destination path.");
                // Creates any missing folders on the destination path; the true flag on File.Copy
                // lets an existing destination file be overwritten.
                Directory.CreateDirectory(destinationFolderPath);

                File.Copy(sourcePath, destinationPath, true);
            }
            finally
            {
                ReleaseAccess();
            }

            return destinationPath;
        }

        public static void DeleteFromTempRepository(string fileName)
        {
            var path = Path.Combine(TempRepositoryPath, fileName);
            WaitForAccess();
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            finally
            {
                ReleaseAccess();
            }
        }

        public static void ClearTempRepository(bool preventIfNotEmpty = false)
        {
            WaitForAccess();
            try
            {
                if (!Directory.Exists(TempRepositoryPath)) return;
                var filesInTempRepository = Directory.GetFiles(TempRepositoryPath);
                // With preventIfNotEmpty set, any top-level file leaves the folder untouched; only
                // files are counted, not subfolders.
                if (preventIfNotEmpty && filesInTempRepository.Length > 0) return;
                foreach (var file in filesInTempRepository)
                {
                    File.Delete(file);
                }
                // The recursive delete also removes any subfolders left after the file loop.
                Directory.Delete(TempRepositoryPath, true);
            }
            finally
            {
                ReleaseAccess();
            }
        }
    }
}
