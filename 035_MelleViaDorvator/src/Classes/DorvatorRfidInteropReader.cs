/*
 * Drives one RFID reader through an IDorvatorApi. The connect methods open a USB, COM or TCP link
 * when the API implements that interface. They then stop any inventory, read the device ID and
 * Gen2 parameters, and call SetEPCTIDMode. Reading starts with PrepareRead, which creates the
 * cancellation source. StartRead then starts inventory, subscribes HandleTagScanned to TagScanned
 * and polls GetReceived on a task until StopRead cancels it. Each reported tag is merged into a
 * cache keyed by EPC and TID and re-raised through OnTagRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alnotor;
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Interfaces;

namespace MelleVia.Dorvator.Classes
{
	/// <summary>
	/// Wraps an IDorvatorApi and tracks connection, reading state and a cache of seen tags; the
	/// optional USB, COM and TCP interfaces on the API decide which connect methods work.
	/// </summary>
	internal class DorvatorRfidInteropReader
	{        
        /// <summary>
        /// Set from the device ID as text on connect and reset to an empty string by the disconnect
        /// methods.
        /// </summary>
        public string Id { get; private set; }
        public bool Connected { get; private set; }
        /// <summary>
        /// HandleTagScanned also sets the state to Reading on every tag, so StartRead is not the
        /// only thing that moves it.
        /// </summary>
        internal ReaderState ReaderState => _currentState;
        public AntennaController Antenna { get; private set; }

        public GpioController GpioController { get; private set; }

        /// <summary>
        /// A different value is written to the device at once through SetGen2Params, which throws
        /// if both tries fail. An equal value returns without storing or sending anything.
        /// </summary>
        public Gen2Params Gen2Params
        {
            get => _gen2Params;
            set
            {
                if (_gen2Params == value) return;

                _gen2Params = value;
                SetGen2Params(value);
            }
        }

        /// <summary>
        /// Each entry holds the first ScannedTag instance seen for an EPC/TID pair.
        /// HandleTagScanned adds and prunes entries under _tagCacheLockObject, and StopRead clears
        /// the cache.
        /// </summary>
        public Dictionary<CompositeKey<string, string>, ScannedTag> ScannedTagCache { get; } 
            = new Dictionary<CompositeKey<string, string>, ScannedTag>();
        public event TagReadEvent OnTagRead;
        
        /// <summary>
        /// StartRead sets this to true and starts it, and HandleTagScanned refreshes it on every
        /// tag.
        /// </summary>
        protected readonly Destructable<bool> _tagScanned = new Destructable<bool>(false, false, 30000);

        private const int MAX_ATTEMPTS_FOR_GET_GEN2_PARAMETERS = 3;
        /// <summary>
        /// An entry becomes eligible for pruning once this many milliseconds (two minutes) have
        /// passed since its LastSeen.
        /// </summary>
        private const int TIMEOUT_FOR_CLEAN_SCANNED_TAGS_CASH = 120000;
        /// <summary>
        /// Pruning runs only once the cache holds more than this many entries.
        /// </summary>
        private const int COUNT_FOR_START_CLEAN_SCANNED_TAGS_CASH = 100;
        /// <summary>
        /// PrepareRead creates this and StopRead cancels it. InvokeAction refuses to run without a
        /// live one.
        /// </summary>
        private CancellationTokenSource _cts;
        private ReaderState _currentState;
        private Gen2Params _gen2Params;

        private readonly IDorvatorApi _interop;
        /// <summary>
        /// Serialises StopRead calls: a second concurrent call finds Standby and returns.
        /// </summary>
        private readonly object _stopReadLockObject = new object();
        private readonly object _tagCacheLockObject = new object();
        public DorvatorRfidInteropReader(IDorvatorApi api) 
        { 
            _interop = api;
        }

        private void SetConnectionSettings(bool needChangeState = true) 
        {
            Antenna = new AntennaController(_interop);
            Id = _interop.GetUHFGetDeviceID().ToString();
            // Connected must be true before InitGen2Params, because the Gen2Params assignment
            // there goes through SetGen2Params, which skips the write while disconnected.
            Connected = true;
            // Replaces Gen2Params with the device's values, and throws if three reads fail.
            InitGen2Params();
            _interop.SetEPCTIDMode(1, 1);
            // Reconnects pass false so that a Reading state survives and inventory can be
            // restarted.
            if(needChangeState)
                _currentState = ReaderState.Standby;
        }

        /// <summary>
        /// The sequence ends with StopGet, so the last command the device gets before settings
        /// change is a stop. Return values are ignored.
        /// </summary>
        private void PrepareToStopScanLabels()
        {
            _interop.StopGet();
            _interop.Inventory();
            _interop.StopGet();
        }

        /// <summary>
        /// Gen2Params, the reader state and the tag cache are left as they were.
        /// </summary>
        private void ResetField() 
        {
            Id = "";
            Connected = false;
            Antenna = null;
        }

        /// <summary>
        /// Any exception from the GpioController constructor is replaced by a generic one. SetGPO
        /// needs this method to have run first.
        /// </summary>
        public void SetGPIOAvailable() 
        {
            try
            {
                this.GpioController = new GpioController();
            }
            catch { throw new Exception("GPIO not support on this device"); }
        }
        
        /// <summary>
        /// When the API lacks IUsbConnectable, no link is opened, but the stop sequence and
        /// settings still run. The method returns true or throws.
        /// </summary>
        public bool UsbConnect()
        {
            if (_interop is IUsbConnectable api)
                if (!api.UsbConnect()) 
                    throw new Exception("Connection failed");

            PrepareToStopScanLabels();
            SetConnectionSettings();

            return true;
        }

        /// <summary>
        /// The link is closed and reopened before settings are reapplied, so
        /// SetConnectionSettings talks to the open device.
        /// </summary>
        public bool UsbReconnect()
        {
            // The stop commands go out before the interface check, so they are sent even when the
            // method then returns false.
            PrepareToStopScanLabels();

            if (!(_interop is IUsbConnectable api)) return false;
            
            api.UsbDisconnect();

            if (!api.UsbConnect())
                throw new Exception("Connection failed");

            // This keeps _currentState, so a reader that was Reading has inventory restarted
            // below. The polling task and the event subscription are left as they are.
            SetConnectionSettings(false);

            if (_currentState == ReaderState.Reading)
                _interop.Inventory();
            
            return true;
        }

        public bool UsbDisconnect()
        {
            // A non-USB API returns false here before any command is sent.
            if (!(_interop is IUsbConnectable api)) return false;

            PrepareToStopScanLabels();

            api.UsbDisconnect();

            ResetField();
            
            return true;
        }

        /// <summary>
        /// Follows the same flow as UsbConnect, but for a serial port number. Without
        /// IComConnectable the port is not opened.
        /// </summary>
        public bool ComConnect(int comPort) 
        {
            if (_interop is IComConnectable api)
                if (!api.ComConnect(comPort)) 
                    throw new Exception("Connection failed");

            PrepareToStopScanLabels();
            SetConnectionSettings();

            return true;
        }

        /// <summary>
        /// Returns false if ComConnect fails instead of throwing; settings and inventory are sent
        /// after the port is reopened.
        /// </summary>
        public bool ComReconnect(int comPort)
        {
            if (!(_interop is IComConnectable api)) return false;

            PrepareToStopScanLabels();

            api.ComDisconnect();

            // If the reopen fails, ResetField is not called, so Connected and Id keep their old
            // values.
            if (!api.ComConnect(comPort)) return false;

            SetConnectionSettings(false);

            if (_currentState == ReaderState.Reading)
                _interop.Inventory();

            return true;
        }

        public bool ComDisconnect()
        {
            if (!(_interop is IComConnectable api)) return false;

            PrepareToStopScanLabels();

            api.ComDisconnect();

            ResetField();

            return true;
        }

        /// <summary>
        /// Throws on a missing url, endpoint or address before any command is sent. The endpoint
        /// port is cast to uint for the API.
        /// </summary>
        public void TcpConnect(RfidReader.ReaderUrl url)
        {
            if (url == null || url.EndPoint == null || url.EndPoint.Address == null)
                throw new Exception("Url endpont address is null");

            if (_interop is ITcpConnectable api)
                if (!api.TcpConnect(url.EndPoint.Address.ToString(), (uint)url.EndPoint.Port)) 
                    throw new Exception("Connection failed");

            PrepareToStopScanLabels();
            SetConnectionSettings();
        }

        public bool TcpReconnect(RfidReader.ReaderUrl url)
        {
            // An invalid url or a non-TCP API returns false before any command is sent.
            if (url == null || url.EndPoint == null || url.EndPoint.Address == null) return false;

            if (!(_interop is ITcpConnectable api)) return false;

            PrepareToStopScanLabels();

            api.TcpDisconnect();
            if (!api.TcpConnect(url.EndPoint.Address.ToString(), (uint)url.EndPoint.Port)) return false;

            SetConnectionSettings(false);

            if (_currentState == ReaderState.Reading)
                _interop.Inventory();

            return true;
        }

        public void TcpDisconnect()
        {
            if (!(_interop is ITcpConnectable api)) return;

            PrepareToStopScanLabels();

            api.TcpDisconnect();
            ResetField();
        }

        /// <summary>
        /// Converts the percentage with Power.PercentToPower and sends it for the given antenna.
        /// The API's success flag is ignored.
        /// </summary>
        public decimal SetPower(int antennaId, int percent)
        {
            var power = Power.PercentToPower(percent);
            _interop.SetPower(antennaId, power);
            
            // return the actual value
            return Power.PowerToPercent(power);
        }

        /// <summary>
        /// InteropAction turns a false return from GetPower into an exception.
        /// </summary>
        public decimal GetPower()
        {
            var power = InteropAction<byte>(_interop.GetPower);
            
            return Power.PowerToPercent(power);
        }

        /// <summary>
        /// The write is skipped while Connected is false, and it is tried at most twice. An
        /// exception from the API counts as a failed try.
        /// </summary>
        private void SetGen2Params(Gen2Params @params)
        {
            // The setter has already stored the value, so while disconnected it is kept but not
            // sent. On connect, InitGen2Params replaces it with the device's values.
            if (!Connected)
                return;

            bool TrySetGen2Parameters()
            {
                try 
                { 
                    return _interop.SetGen2(@params.Target, 
                                            @params.Action, 
                                            @params.T, 
                                            @params.Q, 
                                            @params.StartQ, 
                                            @params.MinQ, 
                                            @params.MaxQ, 
                                            @params.D, 
                                            @params.Coding, 
                                            @params.P, 
                                            @params.Sel, 
                                            @params.Session, 
                                            @params.G, 
                                            @params.Lf
                                            ); 
                } 
                catch 
                { 
                    return false;
                }
            }

            var ok = TrySetGen2Parameters();
            if (!ok)
                ok = TrySetGen2Parameters();

            if (!ok)
                throw new Exception("Unable to set gen2 parameters");
        }

        private void InitGen2Params()
        {
            byte target  = 0;
            byte action  = 0;
            byte t       = 0;
            byte q       = 0;
            byte startQ  = 0;
            byte minQ    = 0;
            byte maxQ    = 0;
            byte d       = 0;
            byte coding  = 0;
            byte p       = 0;
            byte sel     = 0;
            byte session = 0;
            byte g       = 0;
            byte lf      = 0;

            var result = false;

            // too much possible reason of fail the GetGen2 method, do 3 attempts
            for (int i = 0; i < MAX_ATTEMPTS_FOR_GET_GEN2_PARAMETERS; i++)
            {
                result = _interop.GetGen2(ref target, 
                                          ref action, 
                                          ref t, 
                                          ref q, 
                                          ref startQ, 
                                          ref minQ, 
                                          ref maxQ, 
                                          ref d, 
                                          ref coding, 
                                          ref p, 
                                          ref sel, 
                                          ref session, 
                                          ref g, 
                                          ref lf
                                        );
                if (result)
                {
                    break;
                }
            }

            if (!result)
                throw new Exception("Unable to get gen2 parameters");

            // This goes through the Gen2Params setter, so the values just read are sent back with
            // SetGen2 unless the setter finds them equal.
            Gen2Params = new Gen2Params
            {
                Target  = target,
                Action  = action,
                T       = t,
                Q       = q,
                StartQ  = startQ,
                MinQ    = minQ,
                MaxQ    = maxQ,
                D       = d,
                Coding  = coding,
                P       = p,
                Sel     = sel,
                Session = session,
                G       = g,
                Lf      = lf
            };
        }

        public bool SetBuzzer(byte mode)
        {
            if (_interop.SetBuzzer(mode))
                return true;
            return false;
        }

        /// <summary>
        /// Must be called before each StartRead, because StopRead cancels the source and
        /// InvokeAction throws on a cancelled or null one.
        /// </summary>
        public void PrepareRead() 
        {
            _cts = new CancellationTokenSource();
            _currentState = ReaderState.ReadReady;
        }

        private void HandleTagScanned(ScannedTag info)
        {
            // Any reported tag marks the reader as Reading, whatever state it was in.
            _currentState = ReaderState.Reading;
            var key = new CompositeKey<string, string>(info.Epc, info.Tid);
            ScannedTag info1;
            lock (_tagCacheLockObject)
            {
                // For a duplicate EPC/TID pair the new instance is dropped and only the cached one
                // is updated.
                if (!ScannedTagCache.ContainsKey(key))
                {
                    info.Data.FirstSeen = DateTime.Now;
                    ScannedTagCache.Add(key, info);
                }

                _tagScanned.Refresh();

            
                // Example: with 101 entries, any other entry last seen 120000 ms or more ago is
                // removed, while one seen 60 s ago stays. Iterating a list copy lets entries be
                // removed during the loop.
                if (ScannedTagCache.Count > COUNT_FOR_START_CLEAN_SCANNED_TAGS_CASH)
                {
                    foreach (var t in ScannedTagCache.ToList())
                    {
                        if (!t.Key.Equals(key) && (DateTime.Now - t.Value.Data.LastSeen).TotalMilliseconds >= TIMEOUT_FOR_CLEAN_SCANNED_TAGS_CASH)
                            ScannedTagCache.Remove(t.Key);
                    }
                }

                // The entry is fetched again because the cached instance, not the new info, carries
                // the counts. Pruning skips the current key, so it is still present.
                info1 = ScannedTagCache[key];
                info1.Data.LastSeen = DateTime.Now;
                info1.Data.SeenCount++;
            }
            // The event is raised outside the lock with the cached instance, so handlers see the
            // accumulated counts.
            OnTagRead?.Invoke(this, new TagReadEventArgs(info1));
        }

        public void StartRead() 
        {
            // Inventory's result is not checked; the state becomes Reading regardless.
            _interop.Inventory();

            // Set the initial state of the tag watchdog to "tag scanned".
            _tagScanned.Object = true;
            _tagScanned.StartTimer();

            _interop.TagScanned += HandleTagScanned;

            _currentState = ReaderState.Reading;
            // Polls GetReceived in a loop with no delay until StopRead cancels the token. Throws
            // ArgumentException if PrepareRead was not called since the last stop.
            InvokeAction( ct => 
            { 
                while (!ct.IsCancellationRequested)
                {
                    _interop.GetReceived();
                }
            });
        }

        /// <summary>
        /// Stop the reading
        /// </summary>
        public void StopRead() 
        {
            lock (_stopReadLockObject)
            {
                // If reader is not in reading mode, return silently
                var state = _currentState;
                // Any other state returns without touching the device, so a repeated StopRead does
                // nothing.
                if (!(state == ReaderState.Reading ||
                      state == ReaderState.ReadReady ||
                      state == ReaderState.Writing))
                    return;

                // Stop reading thread
                if (_cts != null)
                    _cts.Cancel();

                _interop.StopGet();
                _currentState = ReaderState.Standby;

                lock (_tagCacheLockObject)
                    ScannedTagCache.Clear();
                _interop.TagScanned -= HandleTagScanned;
            }
        }

        /// <summary>
        /// Goes through the DorvatorReaderAPIWrapper singleton rather than the wrapped API. Numbers
        /// 1 to 4 switch Output1 to Output4, and 5 and 6 switch WgData0 and WgData1. Any other
        /// number sends nothing but still reaches GpioController, which stays null until
        /// SetGPIOAvailable runs.
        /// </summary>
        public void SetGPO(int gpoNumber, bool state)
        {
            switch (gpoNumber)
            {
                case 1: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.Output1OnAndOff(state); break;
                case 2: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.Output2OnAndOff(state); break;
                case 3: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.Output3OnAndOff(state); break;
                case 4: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.Output4OnAndOff(state); break;
                case 5: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.OutputWgData0OnAndOff(state); break;
                case 6: API.DorvatorReaderAPIWrapper.Instance.UHFAPI.OutputWgData1OnAndOff(state); break;
            }
            this.GpioController.UpdateGpioControl(gpoNumber, state);
        }

        public string ReadTag(Bank tagBank, string epc, int accessPassword)
        {
            ReaderParams(tagBank, out int ptr, out int cnt);

            // Filters on bank 1 from bit 32, with a length of four bits per hex character: a
            // 24-character EPC gives a 96-bit filter.
            var result = _interop.ReadData(BitConverter.GetBytes(accessPassword),
                                           1, 
                                           32, 
                                           epc.Length * 4, 
                                           HexString.GetBytes(epc), 
                                           (byte)tagBank, 
                                           ptr, 
                                           cnt);

            if (string.IsNullOrEmpty(result))
                return string.Empty;

            // Spaces are removed from the API's text, and a null or empty reply becomes an empty
            // string.
            return result.Replace(" ", "");
        }

        public void WriteData(string target, Bank targetBank, string writeData, Bank writeBank, int accessPassword, bool @lock)
        {
            ReaderParams(writeBank, out int ptr, out int cnt);

            // An EPC target is matched from offset 32 and other banks from 0. ptr and cnt describe
            // the area written in writeBank.
            int targetPointer = targetBank == Bank.Epc ? 32 : 0;

            bool result = _interop.WriteData(BitConverter.GetBytes(accessPassword), 
                                             (byte)targetBank, 
                                             targetPointer, 
                                             target.Length * 4, 
                                             HexString.GetBytes(target), 
                                             (byte)writeBank, 
                                             ptr, 
                                             (byte)cnt, 
                                             HexString.GetBytes(writeData));
            if (!result)
                throw new Exception("Unable to write tag!");
        }
        /// <summary>
        /// With async, the task is not kept, so the caller neither waits for it nor sees its
        /// exceptions.
        /// </summary>
        private void InvokeAction(Action<CancellationToken> action, bool async = true)
        {
            if (_cts == null || _cts.IsCancellationRequested)
                throw new ArgumentException("CTS is in cancelled or null");

            if(async)
                Task.Factory.StartNew(() => action(_cts.Token));
            else
                action(_cts.Token);
        }

        /// <summary>
        /// Any bank outside the four cases gives a pointer and count of 0.
        /// </summary>
        private void ReaderParams(Bank bank, out int ptr, out int cnt)
        {
            ptr = cnt = 0;
            switch (bank)
            {
                case Bank.Epc:
                    ptr = 2;
                    cnt = 6;
                    break;
                case Bank.Tid:
                    ptr = 0;
                    cnt = 6;
                    break;
                case Bank.User:
                    ptr = 0;
                    cnt = 2;
                    break;
                case Bank.Reserved:
                    ptr = 0;
                    cnt = 4;
                    break;
            }
        }

        /// <summary>
        /// Starts from default(T) and throws with the delegate's method name on a false return, for
        /// example "Failure while executing GetPower".
        /// </summary>
        private static T InteropAction<T>(InteropAction<T> func)
        {
            var parameter = default(T);
            if (!func(ref parameter))
                throw new Exception("Failure while executing " + func.Method.Name);

            return parameter;
        }
    }
}
