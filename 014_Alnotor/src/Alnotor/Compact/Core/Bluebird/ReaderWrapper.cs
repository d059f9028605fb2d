/*
 * Wraps the sled reader from the Bluebird.Sled library in one lazily opened, shared instance and
 * turns its Android Handler messages into .NET events. The RfidReader getter opens the sled,
 * starts a wake-up, connects it if needed and sets its timeouts; the properties and scan methods
 * all go through that getter, so touching any of them may open the hardware. Messages reach the
 * nested handler, which holds the wrapper weakly and forwards them to HandleMessage, which
 * dispatches on What and Arg1 to raise trigger, RFID and barcode events and to signal the wake-up
 * event. Uninit closes the reader and disposes the handler, and is reached through Dispose, the
 * finalizer or DisposeSingleton.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Android.Widget;
using CO.KR.Bluebird.Sled;
using Android.OS;
using Android.Content;
using Alnotor.CompactForms;
using Alnotor.Compact.Core.Bluebird;


namespace Alnotor.Compact.Core.Bluebird
{
    class ReaderWrapper : IDisposable
    {
        /// <summary>
        /// Values compared against SDK return codes; DISABLED and DISCONNECTED share zero but are
        /// checked against different calls.
        /// </summary>
        const int ENABLED = 1;
        const int DISABLED = 0;
        const int DISCONNECTED = 0;

        /// <summary>
        /// Top-level message categories, read from Message.What; the groups below are subcodes read
        /// from Arg1.
        /// </summary>
        const int SD_MSG_RF_READ = 0;
        const int SD_MSG_SYSTEM_STATE_CHANGED = 1;
        const int SD_MSG_BARCODE_READ = 2;

        /// <summary>
        /// Arg1 subcodes of SD_MSG_SYSTEM_STATE_CHANGED; HOTSWAP_STATE and NORMAL_STATE are Arg2
        /// values of the hot-swap message.
        /// </summary>
        const int SD_MSG_TRIGGERKEY_PRESS = 41;
        const int SD_MSG_TRIGGERKEY_RELEASE = 42;
        const int SD_MSG_READY_TO_USE = 47;
        const int SD_MSG_HOTSWAP_STATE_CHANGED = 69;
        const int HOTSWAP_STATE = 0;
        const int NORMAL_STATE = 1;

        /// <summary>
        /// Arg1 subcodes of SD_MSG_RF_READ; both inventory codes raise the same event.
        /// </summary>
        const int SD_MSG_RF_TAG_INVENTORIED = 5;
        const int SD_MSG_RF_TAG_READ = 7;
        const int SD_MSG_RF_TAG_WRITE = 8;
        const int SD_MSG_RF_TAG_LOCK = 15;
        const int SD_MSG_RF_TAG_INVENTORIED_EPC = 18;

        const int SD_MSG_BARCODE_DECODE_DATA = 80;

        readonly Context context;
        /// <summary>
        /// Created by the first GetReader call and cleared by DisposeSingleton; while it exists,
        /// the Context passed to later GetReader calls is ignored.
        /// </summary>
        private static ReaderWrapper singleton = null;
        /// <summary>
        /// Stays null until RfidReader opens the sled successfully, and is set back to null by
        /// Uninit.
        /// </summary>
        Reader reader = null;

        RFR900Handler rfrHandler = null;

        /// <summary>
        /// Reset just before SD_Wakeup and set by HandleMessage when READY_TO_USE arrives, so a
        /// stale signal from an earlier wake-up cannot satisfy the wait.
        /// </summary>
        ManualResetEventSlim wakeUpEvent = new ManualResetEventSlim(false);

        public ReaderWrapper(Context context)
        {
            this.context = context;
            // The handler exists before any reader, because RfidReader hands it to
            // Reader.GetReader so that every sled message is routed back into this object.
            rfrHandler = new RFR900Handler(this);
        }

        /// <summary>
        /// Runs on the finalizer thread when Dispose was never called; the weak reference in
        /// RFR900Handler is what lets the wrapper become collectable.
        /// </summary>
        ~ReaderWrapper() 
        {
            this.Uninit();
        }
        //IDisposable
        public void Dispose()
        {
            // Suppressing finalization first keeps the finalizer from running Uninit a second
            // time.
            System.GC.SuppressFinalize(this);
            this.Uninit();
        }

        public static ReaderWrapper GetReader(Context context)
        {
            if (singleton == null) 
            {
                singleton = new ReaderWrapper(context);
            }
            return singleton;
        }

        public static void DisposeSingleton()
        {
            if (singleton != null) 
            {
                singleton.Dispose();
                singleton = null;
            }
        }

        public bool TriggerKeyEnabled
        {
            get
            {
                var reader = this.RfidReader;
                // Reading the property can open and connect the sled; it gives false when no
                // reader could be opened.
                return reader != null ? reader.SD_GetTriggerKeyEnableState() == ENABLED : false;
            }
            set
            {
                var reader = this.RfidReader;
                if (reader != null) 
                {
                    reader.SD_SetTriggerKeyEnable(value ? ENABLED : DISABLED);
                }
            }
        }

        public void SetTriggerMode(int value)
        {
            var reader = this.RfidReader;
            // The mode is written only when it differs from the current one, so repeated calls
            // with the same value make no SDK write.
            if (reader != null && reader.SD_GetTriggerMode() != value) {
                reader.SD_SetTriggerMode(value);
            }
        }

        public void SetModeKeyEnable(int value)
        {
            var reader = this.RfidReader;
            if (reader != null && reader.SD_GetModeKeyEnableState() != value)
            {
                reader.SD_SetModeKeyEnable(value);
            }
        }

        public void StartScan()
        {
            // The null-conditional makes this a no-op when the reader cannot be opened; the
            // argument true starts a scan and false stops it.
            RfidReader?.SB_StartScan(true);
        }

        public void StopScan()
        {
            RfidReader?.SB_StartScan(false);
        }

        /// <summary>
        /// Being async void, this returns to its caller at the first await, and the bool from
        /// WaitWakeUp is not used by anyone.
        /// </summary>
        public async void WakeUp(Reader reader)
        {
            if (reader != null)
            {
                wakeUpEvent.Reset();
                // The wait only starts when SD_Wakeup returns 0; any other result skips it.
                if (reader.SD_Wakeup() == 0)
                {
                    await WaitWakeUp();
                }
            }
        }

        /// <summary>
        /// Gives the result of SD_Close, or false when no reader is passed.
        /// </summary>
        public bool Disconnect(Reader reader)
        {
            bool ret = false;
            if (reader != null)
            {
                ret = reader.SD_Close();
            }
            return ret;
        }

        /// <summary>
        /// Because both fields are nulled after release, a second call (for example Dispose
        /// followed by the finalizer) finds nothing to do.
        /// </summary>
        public void Uninit()
        {
            if ( reader != null ) 
            {
                // attempt to close it's connection to the hardware. This will deactivate any Triggers it has 
                if ( this.Disconnect( reader ) )    // just in case any other code is listening to the SLED triggers
                {                                   // then perform a soft close on the reader
                    reader.SD_Close();
                }
                reader = null;
            }
            // get rid of extra handler
            if ( rfrHandler != null ) 
            {
                rfrHandler.Dispose( );
                rfrHandler = null;
            }
        }

        /// <summary>
        /// Blocks a thread-pool thread for up to 5000 ms; the result is true only when READY_TO_USE
        /// set the event within that time.
        /// </summary>
        private async Task<bool> WaitWakeUp()
        {
            bool ret = false;

            await Task.Run(() => 
            {
                if (wakeUpEvent.Wait(5000)) 
                {
                    ret = true;
                }
            }).ConfigureAwait(false);

            return ret;
        }

        public void SetToggle(int value)
        {
            var reader = RfidReader;
            if (reader != null)
            {
                // Like the other setters, it reads the current toggle first and writes only on a
                // change.
                if (reader.RF_GetToggle() != value)
                {
                    reader.RF_SetToggle(value);
                }
            }
        }

        public int RadioPower 
        {
            get 
            {
                var reader = RfidReader;
                // -1 stands for no reader available, since the sled could not be opened.
                return reader != null ? reader.RF_GetRadioPowerState() : -1;
            }
            set
            {
                var reader = RfidReader;
                if (reader != null && reader.RF_GetRadioPowerState() != value)
                {
                    // A nonzero result from the SDK is turned into an exception that carries the
                    // error code.
                    var err = reader.RF_SetRadioPowerState(value);
                    if (err!=0) 
                    {                        
                        throw new Exception(String.Format("Radio power set error code == '{0}'", err));
                    }
                }
            }
        }

        /// <summary>
        /// The first successful access opens, wakes, connects and configures the sled; every later
        /// access returns the cached reader unchanged.
        /// </summary>
        public Reader RfidReader
        {
            get
            {
                if (this.reader == null)
                {
                    var r = Reader.GetReader( context, rfrHandler );
                    // On a failed open, null is returned and the field stays null, so the next
                    // access tries again from the start.
                    if ( !r.SD_Open( ) ) 
                    {
                        return null;
                    }

                    reader = r;
                    // The wake-up is not awaited, so the connect-state check below runs at once
                    // rather than after READY_TO_USE.
                    WakeUp( reader );

                    if (reader.SD_GetConnectState() == DISCONNECTED)
                    {
                        // This local event lets the current thread wait for the SD_Connect call
                        // that is passed as a delegate to FormStack.InvokeIfNeeded.
                        ManualResetEventSlim ev = new ManualResetEventSlim(false);
                        ev.Reset();
                        FormStack.InvokeIfNeeded(() => 
                        {
                            reader.SD_Connect();
                            ev.Set();
                        }, false);

                        // Waits up to 2000 ms; on timeout it throws, but the reader is already
                        // cached, so a later access returns it without retrying the connect.
                        if (!ev.Wait(2000))
                        {
                            throw new Exception("Ошибка подключения к SLED");
                        }
                    }
                    // These settings are applied once, only on the access that first opens the
                    // reader.
                    reader.SD_SetAutoSleepTimeout(0);
                    reader.RF_SetAccessTimeout(3000);
                }
                return reader;
            }
        }

        // публично анонсируем событие trigger 
        // trigger has been pressed by user
        public event EventHandler TriggerPressed;
        // trigger has beed released by user
        public event EventHandler TriggerReleased;

        // получено новое значение scan
        public event EventHandler RfidRead;

        // получено новое значение scan from Inventory
        public event EventHandler RfidInvertoried;

        // tag was successfully written
        public event EventHandler RfidWrote;

        // tag was successfully locked
        public event EventHandler RfidLocked;

        // уведомление о сканировании баркода
        public event EventHandler BarcodeRead;

        // выполняется в потоке HandlerThread (который создал Reader.GetReader)
        private void HandleMessage(Message m)
        {
            // Dispatches on What, then on Arg1; codes with no matching case are ignored.
            int key = m.What;
            switch (key)
            {
                case SD_MSG_SYSTEM_STATE_CHANGED:
                    switch (m.Arg1) {
                        case SD_MSG_READY_TO_USE:
                            // Releases WaitWakeUp, which is waiting on the same event.
                            wakeUpEvent.Set();
                            break;
                        case SD_MSG_TRIGGERKEY_PRESS: {
                            // trigger нажат
                            var saved = this.TriggerPressed;
                            // The handler list is copied to a local before the null check so that
                            // a concurrent unsubscribe cannot leave a null between check and call;
                            // trigger events pass null as the sender.
                            if (saved != null) {
                                saved(null, EventArgs.Empty);
                            }
                            break;
                        }
                        case SD_MSG_TRIGGERKEY_RELEASE: {
                            // trigger отжат
                            var saved = this.TriggerReleased;
                            if (saved != null) {
                                saved(null, EventArgs.Empty);
                            }
                            break;
                        }
                        case SD_MSG_HOTSWAP_STATE_CHANGED:
                            if (m.Arg2 == HOTSWAP_STATE) {
                                Toast.MakeText (context, "HOTSWAP STATE CHANGED = HOTSWAP_STATE", ToastLength.Short).Show ();
                            } else if (m.Arg2 == NORMAL_STATE) {
                                Toast.MakeText (context, "HOTSWAP STATE CHANGED = NORMAL_STATE", ToastLength.Short).Show ();
                            }
                            break;
                    }
                    break;
                case SD_MSG_RF_READ:

                    switch (m.Arg1)
                    {
                        // tag was inventoried and added to list
                        case SD_MSG_RF_TAG_INVENTORIED:
                        case SD_MSG_RF_TAG_INVENTORIED_EPC:
                            if (m.Obj != null)
                            {
                                // Only Java.Lang.String payloads are converted; any other payload
                                // type is dropped without raising the event, and the tag string is
                                // passed as the sender.
                                string data = m.Obj is Java.Lang.String ? (string)m.Obj : null;
                                if (data != null)
                                {
                                    var saved = this.RfidInvertoried;
                                    if (saved != null)
                                    {
                                        saved(data, EventArgs.Empty);
                                    }
                                }
                            }
                            break;

                        // tag has been read
                        case SD_MSG_RF_TAG_READ:
                            if (m.Obj != null)
                            {
                                string data = m.Obj is Java.Lang.String ? (string)m.Obj : null;
                                if (data != null)
                                {
                                    var saved = this.RfidRead;
                                    if (saved != null)
                                    {
                                        saved(data, EventArgs.Empty);
                                    }
                                }
                            }
                            break;

                        // tag has been written
                        case SD_MSG_RF_TAG_WRITE:
                            {
                                var saved = this.RfidWrote;
                                if (saved != null)
                                {
                                    // Write and lock events carry no extracted payload: the raw
                                    // Message itself is passed as the sender.
                                    saved(m, EventArgs.Empty);
                                }
                            }
                            break;

                        // tag has been locked
                        case SD_MSG_RF_TAG_LOCK:
                            {
                                var saved = RfidLocked;
                                if (saved!=null)
                                {
                                    saved(m, EventArgs.Empty);
                                }
                            }
                            break;

                    }

                    break;
                case SD_MSG_BARCODE_READ:
                    switch (m.Arg1) {
                        // barcode has been read via barcode API
                        case SD_MSG_BARCODE_DECODE_DATA: {
                            // barcode data from API
                            if (m.Obj != null) {
                                // As with the RFID events, the barcode text arrives as the sender
                                // and non-string payloads are dropped.
                                string data = m.Obj is Java.Lang.String ? (string)m.Obj : null;
                                if (data!=null) {
                                    var saved = this.BarcodeRead;
                                    if ( saved != null )
                                    {
                                        saved( data, EventArgs.Empty );
                                    }
                                }
                            }
                            break;
                        }
                    }
                    break;
            }
        }

        // Handler wrapping handleMessage
        private class RFR900Handler : Handler
        {
            /// <summary>
            /// A weak reference, so the Android handler does not keep the wrapper alive and its
            /// finalizer can still run.
            /// </summary>
            System.WeakReference<ReaderWrapper> reader = null;

            public RFR900Handler(ReaderWrapper rfidReader)
            {
                this.reader = new System.WeakReference<ReaderWrapper>(rfidReader);
            }

            public override void HandleMessage(Message msg)
            {
                if (reader != null)
                {
                    ReaderWrapper r = null;
                    // After the wrapper has been collected, incoming messages are dropped.
                    if (reader.TryGetTarget(out r))
                    {
                        r.HandleMessage(msg);
                    }
                }
            }
        }
    }
}
