/*
 * Keeps one process-wide connection to an RFID reader through the NurApi library. The static
 * constructor creates the NurApi, its AccessoryExtension and a NordicApiListener whose connect and
 * disconnect callbacks move ScannerState to Connected or Disconnected. Connect and Disconnect
 * return at once and do their work on background tasks, creating or disposing the auto-connect
 * transport under a shared lock. WaitConnect runs caller code once the reader is connected,
 * optionally with a wait message and a watchdog task that warns after a timeout. All state is
 * static, so every caller shares the same reader and state.
 */
using System;

using Android.Content;

using Alnotor.Compact.Core.Collections;
using MelleVia;
using Alnotor.CompactForms;

using Com.Nordicid.Nurapi;
using Com.Nordicid.Tdsreader;

using System.Web;

using System.Threading.Tasks;
using System.Threading;

namespace Alnotor.Compact.Hardware.Nordic
{
    internal static class NordicApi
    {
        /// <summary>
        /// Poll interval and warning threshold in milliseconds, passed by WaitConnect to
        /// GetWaitConnectionTask.
        /// </summary>
        public const int CheckConnectionFrequency = 250;
        public const int ConnectionTimeout = 5000;

        public const int RoundsCheckWriting = 3;
        public const int MaxFoundTagsCheckWrite = 50;
        public const int DefSessionCheckWriting = 0;

        /// <summary>
        /// Goes Disconnected to Connecting in Connect and Connecting to Connected through the
        /// listener; Disconnect sets Disconnecting and the listener sets Disconnected. Failures set
        /// Disconnected or ConnectionError.
        /// </summary>
        public static RfidReaderState ScannerState { get; private set; } = RfidReaderState.Disconnected;

        public static NurApi NurScanner
        {
            get
            {
                return _nurScanner;
            }
        }

        public static AccessoryExtension NurAcces { get; private set; }

        /// <summary>
        /// Current auto-connect transport; Connect creates it and Disconnect disposes and clears
        /// it, both while holding _lockAutoConnectTransport.
        /// </summary>
        private static volatile INurApiAutoConnectTransport _nordicAutoConectTransport;
        private static object _lockAutoConnectTransport = new object();

        /// <summary>
        /// Cached device description, rebuilt only when the requested host differs from its
        /// address.
        /// </summary>
        private static NurDeviceSpec _deviceSpec;

        private static NurApi _nurScanner;

        private static NordicApiListener _nordicApiListener;
        public static NordicApiListener ApiListener
        {
            get
            {
                return _nordicApiListener;
            }
        }

        /// <summary>
        /// Write-only: each assignment wraps the delegate in a new ScanResultListener and registers
        /// it with NurAcces, and a null delegate is rejected by ScanResultListener.
        /// </summary>
        public static ScanResultListener.ScanResultEvent ScanResultEvent
        {
            set
            {
                NurAcces.RegisterBarcodeResultListener(new ScanResultListener(value));
            }
        }

        static NordicApi()
        {
            _nurScanner = new NurApi();
            NurAcces = new AccessoryExtension(NurScanner);
            _nordicApiListener = new NordicApiListener();

            _nordicApiListener.ConnectedCallBack += (() => {
                ScannerState = RfidReaderState.Connected;
            });
            _nordicApiListener.DisconnectedCallBack += (() => {
                ScannerState = RfidReaderState.Disconnected;
            });

            // Attached before any Connect call, so the callbacks that drive ScannerState are
            // already in place for the first connection.
            NurScanner.Listener = _nordicApiListener;
        }

        internal static bool Connect(Context context)
        {
            // Default target is the integrated reader; the overload below turns the scheme, host
            // and name query value into a device address.
            var uri = new Uri("int://integrated_reader/?name=Integrated reader");

            return Connect(context, uri);
        }

        internal static bool Connect(Context context, Uri uri)
        {
            // Returns true without starting a second attempt while one is running or already
            // succeeded. Callers learn the outcome through ScannerState or WaitConnect.
            if (ScannerState == RfidReaderState.Connecting || ScannerState == RfidReaderState.Connected)
            {
                return true;
            }

            ScannerState = RfidReaderState.Connecting;

            // If the library already reports a live connection, the state is set to Connected
            // without building a new transport.
            if (NurScanner.IsConnected)
            {
                ScannerState = RfidReaderState.Connected;
                return true;
            }

            // Builds "type=scheme;addr=host;name=value". For the default URI, type is int and name
            // is "Integrated reader", because ParseQueryString decodes the escaped space.
            var name = HttpUtility.ParseQueryString(uri.Query).Get("name");
            String address = String.Format("type={0};addr={1};name={2}", uri.Scheme, uri.Host, name);

            // A new spec is made only when the host changes, so a different name with the same
            // host keeps the previous spec.
            if (_deviceSpec?.Address != uri.Host)
            {
                _deviceSpec = new NurDeviceSpec(address);
            }

            // Fire-and-forget: the method returns true before the transport exists, and success is
            // signalled later by the listener's ConnectedEvent.
            new Task(() =>
            {
                try
                {
                    //other thread connected when scanner was unpaired
                    if(ScannerState == RfidReaderState.Connected)
                    {
                        return;
                    }

                    Log.LogCat("Nordic reader connection");

                    lock (_lockAutoConnectTransport)
                    {
                        // The lock keeps creation and assignment from overlapping the dispose in
                        // Disconnect.
                        _nordicAutoConectTransport = NurDeviceSpec.CreateAutoConnectTransport(context, NurScanner, _deviceSpec);
                        _nordicAutoConectTransport.Address = _deviceSpec.Address;
                    }
                }
                catch (Exception ex)
                {
                    Log.LogCat("Nordic reader connection failed", type: Log.LogType.Error);
                    Log.Write(LR.Get("Reader connection failed."), ex);

                    // Resetting to Disconnected lets a later Connect try again instead of
                    // returning early on Connecting.
                    ScannerState = RfidReaderState.Disconnected;
                }
            }).Start();

            return true;
        }

        /// <summary>
        /// Returns true at once; the state check, the dispose and any error handling all happen on
        /// the background task.
        /// </summary>
        internal static bool Disconnect()
        {
            new Task(() =>
            {
                try
                {
                    //other thread disconnected when scanner was unpaired
                    if(ScannerState == RfidReaderState.Disconnecting || ScannerState == RfidReaderState.Disconnected)
                    {
                        return;
                    }

                    // Set before disposing so that concurrent Disconnect tasks return early; the
                    // Disconnected state itself comes from the listener.
                    ScannerState = RfidReaderState.Disconnecting;

                    Log.LogCat("Nordic Reader disconnection");

                    lock (_lockAutoConnectTransport)
                    {
                        _nordicAutoConectTransport.Dispose();
                        //this object have to dispose, cause connection instance can't be reused after this action
                        _nordicAutoConectTransport = null;
                    }
                }
                catch (Exception ex)
                {
                    Log.LogCat("Nordic reader disconnection failed", type: Log.LogType.Error);
                    Log.Write("Couldn't free the reader for other applications", ex);

                    // ConnectionError is neither Disconnected nor Disconnecting, so a later
                    // Disconnect is not skipped, and Connect also proceeds from it.
                    ScannerState = RfidReaderState.ConnectionError;
                }
            }).Start();

            return true;
        }

        /// <summary>
        /// Runs eventHandler once the reader is connected. It runs at once when Connected, through
        /// the one-shot SingleConnectedCallBack when Connecting, and throws for any other state, so
        /// Connect must be called first.
        /// </summary>
        internal static void WaitConnect(NordicApiListener.ConnectedEventHandler eventHandler, bool showWaitMessage = true)
        {
            switch (ScannerState)
            {
                case RfidReaderState.Connecting:
                    {
                        if (showWaitMessage)
                        {
                            WaitMessage.Show(LR.Get("Connecting to the reader..."), eventHandler);
                            // The watchdog task is started only together with the wait message.
                            GetWaitConnectionTask(CheckConnectionFrequency, ConnectionTimeout).Start();
                        }

                        // Subscribed after the state check, so it fires on the next
                        // ConnectedEvent, and the listener clears it after one call.
                        ApiListener.SingleConnectedCallBack += new NordicApiListener.ConnectedEventHandler(() =>
                        {
                            eventHandler();

                            if (showWaitMessage)
                                HideWait(eventHandler);
                        });
                    }
                    break;
                case RfidReaderState.Connected:
                    {
                        eventHandler();
                    }
                    break;
                default:
                    {
                        throw new Exception("Nordic scanner not connected");
                    }
            }
        }

        /// <summary>
        /// Returns an unstarted task that polls ScannerState every checkInterval ms until Connected
        /// and never stops on its own. With 250 and 5000, the warning comes on the 21st poll, since
        /// 21 × 250 = 5250 &gt; 5000, after 20 delays of 250 ms.
        /// </summary>
        public static Task GetWaitConnectionTask(int checkInterval, int timeout)
        {
            return new Task(() =>
            {
                var times = 0;
                var shown = false;
                var cancelTokenSource = new CancellationTokenSource();
                while (ScannerState != RfidReaderState.Connected)
                {
                    times++;
                    // shown keeps the warning from repeating on every poll. Pressing OK resets
                    // both values, so another full timeout must pass before the warning reappears.
                    if (times * checkInterval > timeout && !shown)
                    {
                        shown = true;
                        MessageBox.Show(
                            Common.ActiveContext,
                            LR.Get("Make sure that other applications have released it."),
                            LR.Get("Failed to connect to the reader."),
                            MessageBoxButtons.OK,
                            new[] { "OK" },
                            buttonAction: dialogResult=>
                            {
                                times=0;
                                shown=false;
                            },
                            vibrate: true,
                            tokenCancelationKey: cancelTokenSource.Token
                        );

                        Log.Write(LR.Get("Failed to connect to the reader.") + " " + LR.Get("Make sure that other applications have released it."));
                    }

                    Task.Delay(checkInterval).Wait();
                }
                // The token given to the warning box is cancelled only after the loop sees
                // Connected.
                cancelTokenSource.Cancel();
            });
        }

        internal static void HideWait(NordicApiListener.ConnectedEventHandler eventHandler)
        {
            WaitMessage.Hide(eventHandler);
        }

        public enum KeysDirection
        {
            Released = 0,
            Pressed = 1
        }

        public enum SourceKeys
        {
            Scankey = 100,
            PowerButton = 101,
            UnpairButton = 102
        }
    }
}
