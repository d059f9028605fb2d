/*
 * Sets the shared pallets book name once per type, and releases per-instance resources by
 * disposing every table processor and dropping the storage provider reference.
 */
using System;
using Alnotor.Warehouse;
using DataCollection;

using Alnotor.Core;
using Communication.DB;
using Alnotor.DataCollection;

namespace Alnotor.ZalvaVik
{
    public abstract partial class ConverterBase : IDataConverter, IDisposable
    {
        static ConverterBase()
        {
            palletsBookName = Branding.LibKizPalletsBookName;
        }

        #region disposing

        private void Dispose(bool isDisposing)
        {
            storageAccessProvider = null;
            // Setting the map to null after disposing makes a repeated call skip this block.
            if (tableProcessors != null)
            {
                foreach (ITableProcessor processor in tableProcessors.Values)
                    processor.Dispose();
                tableProcessors = null;
            }
        }

        #endregion
    }
}
