/*
 * Owns one Datalogic BarcodeManager for a scanning session. The constructor creates it and
 * registers the wrapper as read listener, OnRead forwards each decoded label's text and BarcodeID
 * to the supplied ScanProcessor, and Close stops decoding, unregisters and releases the manager.
 * Creation and closing are serialised on a static lock shared by every instance. Only the read
 * listener is registered; the timeout, start and stop callbacks are empty.
 */
using System;

using Android.Content;
using Alnotor;
using Com.Datalogic.Decode;

namespace ZalvaVik.Datalogic
{
    public delegate void ScanProcessor(String code, BarcodeID CodeType);

    public class scanWrapper : Java.Lang.Object, IReadListener, ITimeoutListener, IStartListener, IStopListener
    {
        private ScanProcessor externalProcessor;
        private BarcodeManager barcodeManager;

        /// <summary>
        /// If creation or registration throws, the error goes to logcat; when the manager could not
        /// be created it stays null, so Manager returns null and no reads are forwarded.
        /// </summary>
        public scanWrapper(ScanProcessor scanProcessor)
        {
            lock (syncRoot)
            {
                if (barcodeManager == null)
                {
                    try
                    {
                        Log.LogCat("manager null", DLLabel);
                        barcodeManager = new BarcodeManager();
                        Log.LogCat("manager created", DLLabel);

                        this.externalProcessor = scanProcessor;
                        barcodeManager.AddReadListener(this);
                        Log.LogCat("read listener ok", DLLabel);
                        
                    }
                    catch (Exception ex)
                    {
                        Log.LogCat(string.Format("Exception:  {0}:{1}",ex.GetType(), ex.Message), DLLabel);
                        Log.LogCat("Exception:  " + ex.StackTrace, DLLabel);
                    }
                }
            }
        }

        public void OnRead(IDecodeResult p0)
        {
            // Nothing happens when no processor was stored.
            if (externalProcessor != null)
                externalProcessor(p0.Text, p0.BarcodeID);
        }

        internal BarcodeManager Manager { get => barcodeManager; }

        public string DLLabel { get { return "DLSCAN-inner"; } }

        /// <summary>
        /// A Close after an earlier Close finds a null manager and does nothing, so disposing an
        /// already closed wrapper has no further effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Close();
        }

        /// <summary>
        /// Each SDK result code is only logged, not checked. The manager is set to null only if all
        /// three calls return without throwing, so a Close that failed can be run again.
        /// </summary>
        public void Close()
        {
            lock (syncRoot)
            {
                if (barcodeManager != null)
                {
                    try
                    {
                        int result = barcodeManager.StopDecode();
                        Log.LogCat(String.Format("Stop decode result: {0}", result), DLLabel);

                        result = barcodeManager.RemoveReadListener(this);
                        Log.LogCat(String.Format("Remove read lisener result: {0}", result), DLLabel);

                        result = barcodeManager.Release();
                        Log.LogCat(String.Format("Release result: {0}", result), DLLabel);

                        barcodeManager = null;
                        Log.LogCat("manager set null", DLLabel);
                    }
                    catch (Exception ex)
                    {
                        Log.LogCat(string.Format("Exception:  {0}:{1}", ex.GetType(), ex.Message), DLLabel);
                        Log.LogCat("Exception:  " + ex.StackTrace, DLLabel);
                    }
                }
            }
        }
        private static object syncRoot = new System.Object();

        public void OnScanStarted()
        {
        }

        public void OnScanStopped()
        {
        }

        public void OnScanTimeout()
        {
        }
    }
}
