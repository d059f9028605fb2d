/*
 * Owns the process-wide Symbol Bluetooth stack object and exposes it statically to
 * SymbolBluetoothDevice, along with a flag that tells devices when discovery is running. Enabling
 * and disabling are handed to the UI thread. Discovery subscribes to the stack's refresh events
 * and polls until they end. GetDevice falls back to building a SymbolBluetoothDevice from the url.
 * Opened COM port streams are cached per port number under a lock shared with Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor;
using Alnotor.CompactForms;
using Symbol.WPAN.Bluetooth;
using System.IO;
using System.Windows.Forms;

using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{
    public class SymbolBluetoothInterface : BluetoothInterface
    {
        /// <summary>
        /// Static, so all instances share one stack object and each constructor run replaces it; it
        /// stays null when creating it throws.
        /// </summary>
        static Symbol.WPAN.Bluetooth.Bluetooth bluetooth;
        /// <summary>
        /// Cleared while DiscoverDevices runs and set again when it finishes;
        /// SymbolBluetoothDevice.ConnectInternal spins until it is true.
        /// </summary>
        public static bool fDiscoverDone = true;

        public SymbolBluetoothInterface()
        {
            try
            {
                bluetooth = new Symbol.WPAN.Bluetooth.Bluetooth();
                // MC2100 hack.
                if (SymbolMobileComputer.IsMC2100())
                    bluetooth.Enable();
            }
            catch (Exception ex)
            {
                // Exceptions whose message begins with SetRadioMode : are dropped silently. Any
                // other failure is logged, plays an error sound and shows a message box. If only
                // Enable threw, bluetooth is already assigned and stays so.
                if (ex.Message.StartsWith("SetRadioMode : "))
                    return;
                Log.Write("Alnotor.Compact.Core.Symbol.BluetoothInterface", ex);
                AudioPlayer.PlayError();
                MessageBox.Show(LR.Get("Couldn't initialize Bluetooth!"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        public static Symbol.WPAN.Bluetooth.Bluetooth Bluetooth
        {
            get { return bluetooth; }
        }

        /// <summary>
        /// One stream per port number, shared by all callers: asking again for the same port
        /// returns the cached instance instead of opening the port again.
        /// </summary>
        static Dictionary<int, Stream> comStreams = new Dictionary<int, Stream>();
        public static Stream GetComPortStream(int portNumber)
        {
            // Locks on the SymbolBluetoothDevice type object, the same lock Dispose takes, so
            // lookup and insertion cannot interleave with closing.
            lock (typeof(SymbolBluetoothDevice))
            {
                Stream fileStream;
                if (comStreams.TryGetValue(portNumber, out fileStream))
                    return fileStream;
                // Opens the port as a file named COM, the number and a colon (port 5 gives COM5:),
                // with read-write sharing.
                fileStream = new FileStream("COM" + portNumber + ":", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                comStreams[portNumber] = fileStream;
                return fileStream;
            }
        }

        public override bool Enabled
        {
            get
            {
                return (bluetooth != null) && bluetooth.IsEnabled;
            }
        }

        /// <summary>
        /// Returns false without doing anything when the stack is missing or no main form exists.
        /// </summary>
        public override bool Enable()
        {
            bool retValue = false;
            if (bluetooth != null)
            {
                if (MainApp.MainForm != null)
                {
                    // Enabling runs on the UI thread and is waited for, so the value returned here
                    // is the delegate's result.
                    CompactForms.FormStack.Invoke(new ThreadStart(delegate ()
                    {
                        try
                        {
                            bluetooth.Enable();
                            retValue = true;
                        }
                        catch (Exception ex)
                        {
                            Log.Write("bluetooth.Enable()", ex, Log.LogType.Error);
                            MessageBox.Show(LR.Get("Couldn't enable Bluetooth!"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            retValue = false;
                        }
                    }));
                }                
            }
            else
                retValue = false;
            return retValue;
        }
        /// <summary>
        /// Like Enable, does nothing and returns false when the stack or the main form is missing.
        /// </summary>
        public override bool Disable()
        {
            bool retValue = false;
            if (bluetooth != null)
            {
                if (MainApp.MainForm != null)
                {
                    // The result is taken before the queued disable has run. Nothing is queued
                    // when no main form exists.
                    CompactForms.FormStack.BeginInvoke(new ThreadStart(delegate ()
                    {
                        try
                        {
                            bluetooth.Disable();
                            retValue = true;
                        }
                        catch (Exception ex)
                        {
                            Log.Write("bluetooth.Enable()", ex, Log.LogType.Error);
                            MessageBox.Show(LR.Get("Couldn't enable Bluetooth!"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            retValue = false;
                        }
                    }), new object[] { });
                }
            }
            else
                retValue = false;
            return retValue;
        }

        /// <summary>
        /// A device that the base class returns for this url comes first. Otherwise a new
        /// SymbolBluetoothDevice is built, and its constructor throws when no local COM ports
        /// exist.
        /// </summary>
        public override BluetoothDevice GetDevice(string url)
        {
            if (bluetooth == null)
            {
                throw new InvalidOperationException("Bluetooth initialization error.  See error log.");
            }

            BluetoothDevice device = base.GetDevice(url);
            if (device != null)
                return device;
            return new SymbolBluetoothDevice(url);
        }

        protected override List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent)
        {
            if (bluetooth == null)
            {
                throw new InvalidOperationException("Bluetooth initialization error.  See error log.");
            }

            bool done = false;

            List<BluetoothDevice> result = new List<BluetoothDevice>();
            // Runs on each refresh event. The stop event is checked only here and without waiting,
            // so a stop request is seen when the next event arrives. Any status other than Started
            // or Discovering ends the wait. Each successful Discovering event adds a wrapped
            // device and reports it through onDeviceFound.
            RemoteDevices.RefreshNotifyEventHandler remoteDevices_RefreshNotify = delegate (object sender, RefreshNotifyEventArgs e)
            {
                if (stopEvent.WaitOne(0, false))
                {
                    done = true;
                    return;
                } // our job is done!

                if (e.Status != RefreshStatus.Started && e.Status != RefreshStatus.Discovering)
                {
                    done = true;
                }

                if (e.Status == RefreshStatus.Discovering && e.Result == Symbol.WPAN.Bluetooth.BluetoothResults.SUCCESS)
                {
                    RemoteDevice symbolDevice = e.RemoteDevice;
                    SymbolBluetoothDevice device = new SymbolBluetoothDevice(symbolDevice);
                    result.Add(device);

                    if (onDeviceFound != null)
                        onDeviceFound(device);
                }
            };

            bluetooth.RemoteDevices.RefreshNotify += remoteDevices_RefreshNotify;
            try
            {
                SymbolBluetoothInterface.fDiscoverDone = false;
                bluetooth.RemoteDevices.Refresh();
                DateTime firstTime = System.DateTime.Now;
                // Polls once a second for up to 30 seconds. The call returns at most about a
                // second after discovery ends, or with whatever was found when time runs out.
                while (!done && (System.DateTime.Now - firstTime).TotalSeconds < 30)
                {
                    System.Threading.Thread.Sleep(1000); // sleep until we get done
                }
                SymbolBluetoothInterface.fDiscoverDone = true;
            }
            finally
            {
                // Unsubscribing in finally keeps later refresh events from adding to result after
                // the method returns.
                bluetooth.RemoteDevices.RefreshNotify -= remoteDevices_RefreshNotify;
            }

            return result;
        }

        /// <summary>
        /// Closes every cached stream under the shared lock; the entries stay in the dictionary.
        /// </summary>
        public void Dispose()
        {
            lock (typeof(SymbolBluetoothDevice))
            {
                foreach (var fileStream in comStreams.Values)
                {
                    fileStream.Close();
                }
            }
        }
    }
}
