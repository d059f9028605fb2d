namespace Alnotor.ZalvaVik
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    using Alnotor;
    using Newtonsoft.Json;

    using Newtonsoft.Json.Linq;


    /// <summary>
    /// File-based provider for 1C exchange
    /// </summary>
    public class FileBasedDataProviderBase : IDataProvider, IDisposable
    {
        /// <summary>
        /// Data provider id
        /// </summary>
        private string id;

        /// <summary>
        /// Flag, specified, that provider was properly inited
        /// </summary>
        private bool inited;

        /// <summary>
        /// Incoming exchange filename
        /// </summary>
        private string filename;

        /// <summary>
        /// Set only by InitExchange, and read back through Direction.
        /// </summary>
        private ExchangeDirection direction;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileBasedDataProviderBase"/> class. 
        /// Creates empty provider
        /// </summary>
        public FileBasedDataProviderBase()
        { }

        #region Properties

        /// <summary>
        /// Gets or sets exchange direction
        /// </summary>
        public ExchangeDirection Direction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.direction; }
            // Setters are protected, so outside code changes these fields only through
            // InitExchange, ResetExchange, CloseExchange or Dispose.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.direction = value; }
        }

        /// <summary>
        /// Gets or sets Id of this data provider
        /// </summary>
        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.id; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets flag, specified, that provider was successfully initialized
        /// </summary>
        public bool IsInited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.inited; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.inited = value; }
        }

        /// <summary>
        /// Gets or sets filename for incoming data 
        /// </summary>
        public string Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // gets name of the exchange file
                return this.filename;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                // sets name of the exchange file
                this.filename = value;
            }
        }

        /// <summary>
        /// Gets last data position in the stream
        /// </summary>
        public virtual int LastDataPosition
        {
            // The base class keeps no stream position and always reports -1. Derived providers
            // that track a position override this.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return -1; }
        }

        #endregion

        /// <summary>
        /// Initializes the exchange.
        /// </summary>
        /// <param name="initializationString">
        /// The initialization string.
        /// </param>
        /// <param name="direction">
        /// The direction.
        /// </param>
        /// <returns>
        /// The initialization flag
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool InitExchange(string initializationString, ExchangeDirection direction)
        {
            // The filename must be stored before Reset runs, because Reset reads it back after
            // closing.
            this.filename = initializationString;
            // Reset does not touch the direction, so it outlives later resets and closes.
            this.direction = direction;
            // Reset calls the virtual CloseExchange first, so a derived override also runs during
            // initialization.
            return this.Reset();
        }

        /// <summary>
        /// Resets the exchange.
        /// </summary>
        /// <param name="close">
        /// if set to <c>true</c> [close].
        /// </param>
        /// <returns>
        /// The exchange flag
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Reset(bool close = true)
        {
            // not inited yet
            this.inited = false;

            // keep the filename, closing clears it
            var fileName = this.filename;

            // close existing resources
            if (close)
                this.CloseExchange();

            // A null or empty name gives false. CloseExchange has already cleared the filename, so
            // it stays null.
            if (String.IsNullOrEmpty(fileName))
                return this.inited;

            // CloseExchange nulled the field. Restoring it is what lets ResetExchange reopen the
            // same file.
            this.filename = fileName;

            // inited
            this.inited = true;
            // True only means the name is non-empty. Nothing checks that the file exists.
            return this.inited;
        }

        /// <summary>
        /// Closes the exchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CloseExchange()
        {
            // Clearing the filename here means a later ResetExchange returns false. Only
            // InitExchange can start again.
            this.inited = false;
            this.filename = null;
        }

        /// <summary>
        /// Resets the exchange.
        /// </summary>
        /// <returns>
        /// The exchange flag
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ResetExchange()
        {
            // Closes, then re-initializes with the same filename. It fails if the exchange was
            // already closed.
            return this.Reset(true);
        }

        /// <summary>
        /// Retrieves the data.
        /// </summary>
        /// <param name='parameters'>
        /// Parameters.
        /// </param>
        /// <returns>
        /// Data.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object RetrieveData(params object[] parameters)
        {
            // The base provider holds no data. Derived providers override this.
            return null;
        }

        /// <summary>
        /// Sends the data.
        /// </summary>
        /// <param name='value'>
        /// Data.
        /// </param>
        /// <param name='parameters'>
        /// Parameters.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SendData(object value, params object[] parameters)
        {
            // The base provider sends nothing and reports failure.
            return false;
        }

        /**
         * Служебные функции
         **/

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name='path'>
        /// Путь.
        /// </param>
        /// <returns>
        /// Все файлы.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetFiles(string path)
        {
            // Any failure gives null, not an empty array, and callers must handle it. Failures
            // include a null or missing path, denied access, or a null Id.
            try
            {
                // collect for the available directories
                string[] files = Directory.GetFiles(path);
                // Holds matching file paths.
                List<string> dirs = new List<string>();
                
                // Only files directly inside path are listed, with no subfolders. The match is a
                // case-sensitive suffix test against Id. For example, with Id "orders.xml",
                // "C:\in\a_orders.xml" matches.
                for (int i = 0; i < files.Length; i++)
                    if (files[i].EndsWith(this.id))
                        dirs.Add(files[i]);

                return dirs.ToArray();
            }
            catch (Exception e)
            {
                Log.Write("Невозможно получить список файлов", e);
                return null;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Derived classes release their own resources by overriding Dispose(bool) and calling
            // this base version.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool isDisposing)
        {
            // The flag is ignored and the exchange is closed on both paths. Repeated calls only
            // reset the fields again.
            this.CloseExchange();
        }
    }
}
