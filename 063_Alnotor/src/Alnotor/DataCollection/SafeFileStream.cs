/*
 * A FileStream whose Write retries a failed write from the same position. The first failure waits
 * one second and retries; each later consecutive failure asks the static WriteError handlers
 * whether to retry or rethrow. FileErrorEventArgs carries the failure details to those handlers
 * and brings their decision back through Try. Because WriteError is static, every handler hears
 * about failures on every SafeFileStream instance.
 */
using System;
using System.IO;
using System.Threading;

namespace Alnotor.DataCollection
{
    public class SafeFileStream : FileStream
    {
        string path = "";
        /// <summary>
        /// Counts consecutive failed writes on this instance. A successful write resets it to zero,
        /// so the one-second grace retry is granted again after each success.
        /// </summary>
        int errorCount = 0;

        public SafeFileStream(string path, FileMode mode)
            : base(path, mode)
        {
            this.path = path;
        }

        private static event FileErrorHandler writeError;


        /// <summary>
        /// The event is static, so one subscription covers all instances. Both accessors are
        /// synchronized, so subscribing and unsubscribing from several threads do not interleave.
        /// </summary>
        public static event FileErrorHandler WriteError
		  {
			  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			  add
			  {
				  writeError += value;
			  }

			  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			  remove
			  {
				  writeError -= value;
			  }
		  }

        public override void Write(byte[] array, int offset, int count)
        {
            long position = 0;
            
            try
            {
                // Captured before writing so a retry can rewind to where this write began and
                // rewrite the whole block, instead of continuing after a partial write.
                position = Position;
                base.Write(array, offset, count);
                errorCount = 0;
            }
            catch (Exception ex)
            {
                errorCount++;
                if (errorCount > 1)
                {
                    if (writeError != null)
                    {
                        // Example: the second failure in a row arrives here with errorCount 2. If
                        // a handler leaves Try at its default of true, the write is rewound and
                        // attempted again, and a further failure arrives with errorCount 3.
                        FileErrorEventArgs e = new FileErrorEventArgs(path, errorCount, position, ex);
                        writeError(this, e);
                        if (e.Try)
                        {
                            this.Position = position;
                            Write(array, offset, count);
                        }
                        else
                            throw;
                    }
                    else
                        throw;
                }
                else
                {
                    // Waiting a second
                    Thread.Sleep(1000);
                    this.Position = position;
                    Write(array, offset, count);
                }
            }            
        }

    }

    public class FileErrorEventArgs
    {
        public FileErrorEventArgs(string path, int currentTries, long position, Exception ex)
        {
            // Defaults to true, so a handler that ignores Try causes another attempt.
            Try = true;
            CurrentNumberOfTries = currentTries;
            Ex = ex;
            Position = position;
            Path = path;
        }

        private bool mfTry;

        /// <summary>
        /// Whether the write should be tried again.
        /// </summary>
        public bool Try
        {
            get { return mfTry; }
            set { mfTry = value; }
        }

        private int miCurrentNumberOfTries;

        public int CurrentNumberOfTries
        {
            get { return miCurrentNumberOfTries; }
            set { miCurrentNumberOfTries = value; }
        }

        private long mlPosition;

        public long Position
        {
            get { return mlPosition; }
            set { mlPosition = value; }
        }

        private Exception mExc;

        public Exception Ex
        {
            get { return mExc; }
            set { mExc = value; }
        }

        private string msPath;

        public string Path
        {
            get { return msPath; }
            set { msPath = value; }
        }


    }

    public delegate void FileErrorHandler(Object sender, FileErrorEventArgs e);


}
