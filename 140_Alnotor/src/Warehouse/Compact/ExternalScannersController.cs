/*
 * Keeps at most one scanner receiver per receiver type, keyed by that type. Each receiver is
 * created by reflection with the shared context and callback. Register, unregister, pause and
 * resume calls are fanned out to every stored receiver.
 */
using System;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Android.Content;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Организует доступ и управление внешними сканерами от других приложений
    /// </summary>
    internal class ExternalScannersController : Dictionary<Type, ExternalScannerReceiver>
    {
        private readonly Context _context;
        private readonly Action<string, BarcodeType> _callback;

        public ExternalScannersController(Context context, Action<string, BarcodeType> callback)
        {
            _context = context;
            _callback = callback;
        }

        internal void Add(Type externalScannerReceiverType)
        {
            if (!this.ContainsKey(externalScannerReceiverType))
            {
                // The type must derive from ExternalScannerReceiver and have a (Context,
                // Action<string, BarcodeType>) constructor, otherwise creation or the cast throws.
                // A type already present is ignored.
                var category = (ExternalScannerReceiver)Activator.CreateInstance(externalScannerReceiverType, _context, _callback);
                this.Add(externalScannerReceiverType, category);
            }
        }


        internal void Remove(Type externalScannerReceiverType)
        {
            if (TryGetValue(externalScannerReceiverType, out var receiver))
            {
                // Disposing the receiver also unregisters it before it leaves the dictionary.
                receiver.Dispose();
                base.Remove(externalScannerReceiverType);
            }
        }

        internal void RegisterAll()
        {
            foreach (var ext in this.Values)
            {
                // Null entries are skipped. Registered ones are skipped here as well as inside
                // Register itself.
                if (ext != null && !ext.IsRegistered)
                {
                    ext.Register();
                }
            }
        }

        internal void UnregisterAll()
        {
            foreach (var ext in this.Values)
            {
                if (ext != null && ext.IsRegistered)
                {
                    ext.Unregister();
                }
            }
        }

        internal void PauseAll()
        {
            foreach (var ext in Values)
            {
                ext?.Pause();
            }
        }

        internal void ResumeAll()
        {
            foreach (var ext in Values)
            {
                ext?.Resume();
            }
        }
    }
}
