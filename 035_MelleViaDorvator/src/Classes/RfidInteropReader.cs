/*
 * Drives an RFID reader over TCP through the UHFAPIInterop object, covering connection, power,
 * Gen2 settings, tag reads and writes, and continuous tag reading. Connect opens the link, stops
 * inventory, loads the reader's Gen2 parameters and leaves the reader in Standby. Continuous
 * reading needs PrepareRead first, because it creates the cancellation source. StartRead then runs
 * a background loop that polls received tags, caches them by EPC and raises OnTagRead. StopRead
 * cancels that loop, stops inventory and empties the cache, and _currentState is shared by all of
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelleVia;
using UHFAPP;

namespace MelleVia.Dorvator.Classes
{
    public class RfidInteropReader
    {
        /// <summary>
        /// StartRead sets this true and starts its timer, and the read loop refreshes it on every
        /// received tag.
        /// </summary>
        private readonly Destructable<bool> _tagScanned = new Destructable<bool>(false, false, 30000);
        /// <summary>
        /// Keyed by EPC. The read loop fills it and StopRead clears it, and both lock on the
        /// dictionary itself.
        /// </summary>
        public Dictionary<string, ScannedTag> ScannedTagCache = new Dictionary<string, ScannedTag>();

        /// <summary>
        /// Serializes StopRead, so two concurrent calls cannot both cancel _cts and then null it.
        /// </summary>
        private readonly object _stopReadLockObject = new object();

        public string Id { get; private set; }
        public string ReaderName => "Dorvator UR4";
        public bool Connected { get; private set; }
        public AntennaController Antenna { get; private set; }
        
        public event TagReadEvent OnTagRead;
        
        private CancellationTokenSource _cts;
        private ReaderState _currentState;

        private Gen2Params _gen2Params;
        
        /// <summary>
        /// Every interop call in this class goes through getInstance at the moment of use.
        /// </summary>
        private UHFAPIInterop _interop => UHFAPIInterop.getInstance();

        private const int MAX_ATTEMPTS_FOR_GET_GEN2_PARAMETERS = 3;
        
        public void Connect(RfidReader.ReaderUrl url)
        {
            var res = _interop.TcpConnect(url.EndPoint.Address.ToString(), (uint)url.EndPoint.Port);

            if (!res)
                throw new Exception("Connection failed");

            // Stopping, starting and stopping inventory leaves the reader with inventory stopped,
            // whatever state it was in before the connection.
            _interop.StopGet();
            _interop.Inventory();
            _interop.StopGet();

            Antenna = new AntennaController(_interop);

            Id = _interop.GetUHFGetDeviceID().ToString();
            Connected = true;

            // If this throws, Connected and Id are already set but _currentState is not moved to
            // Standby.
            InitGen2Params();

            _interop.SetEPCTIDMode((byte)1, (byte)1);

            _currentState = ReaderState.Standby;
        }

        /// <summary>
        /// Unlike Connect, this returns false instead of throwing and keeps Antenna, Id and the
        /// cached Gen2 parameters. It restarts inventory only if a read loop was running, since
        /// that loop keeps polling across the reconnect.
        /// </summary>
        public bool Reconnect(RfidReader.ReaderUrl url)
        {
            var res = _interop.TcpConnect(url.EndPoint.Address.ToString(), (uint)url.EndPoint.Port);
            if (!res)
                return false;

            _interop.StopGet();
            _interop.Inventory();
            _interop.StopGet();

            if (_currentState == ReaderState.Reading)
                _interop.Inventory();

            return true;
        }

        /// <summary>
        /// Does not cancel a running read loop or change _currentState.
        /// </summary>
        public void Disconnect()
        {
            _interop.TcpDisconnect();

            Id = "";
            Connected = false;

            Antenna = null;
        }

        /// <summary>
        /// Returns the percent converted back from the byte actually sent, which can differ from
        /// the requested percent.
        /// </summary>
        public decimal SetPower(int percent)
        {
            byte power = Power.PercentToPower(percent);

            _interop.SetPower(1, power);

            return Power.PowerToPercent(power);
        }

        public decimal GetPower()
        {
            // InteropAction throws if the reader reports failure, so no default byte is ever
            // converted.
            byte power = InteropAction<byte>(_interop.GetPower);

            return Power.PowerToPercent(power);
        }
        
        public Gen2Params Gen2Params
        {
            get
            {
                return _gen2Params;
            }
            set
            {
                // The field is assigned before SetGen2Params runs, so if that call throws, the
                // getter already returns the new value.
                if (_gen2Params == value)
                    return;

                _gen2Params = value;
                
                SetGen2Params(value);
            }
        }
        
        /// <summary>
        /// Sends the parameters, retries once on failure, then throws.
        /// </summary>
        private void SetGen2Params(Gen2Params @params)
        {
            bool res = _interop.SetGen2(@params.Target, @params.Action,
                @params.T, @params.Q, @params.StartQ, @params.MinQ, @params.MaxQ, @params.D, @params.Coding,
                @params.P, @params.Sel, @params.Session, @params.G, @params.Lf);

            if (!res)
                res = _interop.SetGen2(@params.Target, @params.Action,
                    @params.T, @params.Q, @params.StartQ, @params.MinQ, @params.MaxQ, @params.D, @params.Coding,
                    @params.P, @params.Sel, @params.Session, @params.G, @params.Lf);

            if (!res)
                throw new Exception("Unable to set gen2 parameters");
        }
        
        /// <summary>
        /// Tries GetGen2 up to MAX_ATTEMPTS_FOR_GET_GEN2_PARAMETERS times. Assigning through the
        /// property means the values read are also sent back with SetGen2 unless they equal the
        /// stored value under ==.
        /// </summary>
        private void InitGen2Params()
        {
            byte target = 0, action = 0, t = 0, q = 0, startQ = 0, minQ = 0, maxQ = 0, d = 0, coding = 0, p = 0, sel = 0, session = 0, g = 0, lf = 0;

            bool res = false;

            for (var i = 0; i < MAX_ATTEMPTS_FOR_GET_GEN2_PARAMETERS; i++)
            {
                res = _interop.GetGen2(ref target, ref action, ref t, ref q, ref startQ, ref minQ, ref maxQ, ref d, ref coding, ref p, ref sel, ref session, ref g, ref lf);
                if (res)
                {
                    break;
                }
            }

            if (!res)
                throw new Exception("Unable to get gen2 parameters");

            Gen2Params = new Gen2Params
            {
                Target = target,
                Action = action,
                T = t,
                Q = q,
                StartQ = startQ,
                MinQ = minQ,
                MaxQ = maxQ,
                D = d,
                Coding = coding,
                P = p,
                Sel = sel,
                Session = session,
                G = g,
                Lf = lf,
            };
        }

        /// <summary>
        /// Must precede StartRead; InvokeAction throws ArgumentException if _cts is null or
        /// cancelled.
        /// </summary>
        public void PrepareRead()
        {
            _cts = new CancellationTokenSource();
            _currentState = ReaderState.ReadReady;
        }

        public void StartRead()
        {
            _interop.Inventory();
            _tagScanned.Object = true;
            _tagScanned.StartTimer();
            InvokeAction(ct =>
            {
                // The state becomes Reading only once the task runs. A StopRead issued earlier
                // still works because ReadReady is accepted there too.
                _currentState = ReaderState.Reading;

                while (!ct.IsCancellationRequested)
                {
                    var epc = string.Empty;
                    var rssi = string.Empty;
                    var antennaId = string.Empty;
                    var pc = string.Empty;

                    // When nothing has been received, the loop polls again straight away without
                    // waiting.
                    if (!_interop.uhfGetReceived(ref epc, ref rssi, ref antennaId, ref pc))
                        continue;

                    ScannedTag tag;
                    lock (ScannedTagCache)
                    {
                    // Checked again inside the lock so that a tag arriving after StopRead has
                    // cleared the cache is not added back.
                    if (ct.IsCancellationRequested)
                        break;

                    if (!ScannedTagCache.ContainsKey(epc))
                    {
                        // The reported RSSI is negated, so "65" becomes -65. A non-numeric antenna
                        // or RSSI string makes int.Parse throw, which ends the background task.
                        var scannedTag = new ScannedTag
                        {
                            Antenna = int.Parse(antennaId),
                            Epc = epc,
                            Pc = pc,
                            Rssi = -(int.Parse(rssi)),
                            Data = { FirstSeen = DateTime.Now },
                        };

                        ScannedTagCache.Add(epc, scannedTag);
                        
                    }
                    _tagScanned.Refresh();
                    // Once the cache holds more than 100 entries, it drops entries not seen for
                    // over 120000 ms, for example one last seen three minutes ago. ToList copies
                    // the entries so removal during the loop is allowed, and the current EPC is
                    // exempt because its LastSeen is set only below.
                    if(ScannedTagCache.Count > COUNT_FOR_START_CLEAN_SCANNED_TAGS_CASH)
                        foreach (var kv in ScannedTagCache.ToList())
                        {
                            if (kv.Key != epc && (DateTime.Now - kv.Value.Data.LastSeen).TotalMilliseconds > TIMEOUT_FOR_CLEAN_SCANNED_TAGS_CASH)
                                ScannedTagCache.Remove(kv.Key);
                        }
                    
                    tag = ScannedTagCache[epc];
                    tag.Data.LastSeen = DateTime.Now;
                    tag.Data.SeenCount++;
                    }
                    
                    // Raised outside the lock on the background task's thread, so handlers may run
                    // concurrently with the caller's thread.
                    OnTagRead?.Invoke(this, new TagReadEventArgs(tag));
                }
            });
        }
        

        private const int TIMEOUT_FOR_CLEAN_SCANNED_TAGS_CASH = 120000;
        private const int COUNT_FOR_START_CLEAN_SCANNED_TAGS_CASH = 100;
        public void StopRead()
        {
            lock (_stopReadLockObject)
            {
                // Any state other than Reading or ReadReady makes repeated or early calls return
                // without action.
                if (_currentState != ReaderState.Reading && _currentState != ReaderState.ReadReady) return;

                _cts.Cancel();
                _cts = null;
                _interop.StopGet();
                
                _currentState = ReaderState.Standby;
                
                lock (ScannedTagCache)
                    ScannedTagCache.Clear();
            }
        }

        /// <summary>
        /// The filter length is in bits, four per hex character, so a 24-character EPC gives 96.
        /// Spaces are stripped from the returned hex.
        /// </summary>
        public string ReadTag(Bank tagBank, string epc, int accessPassword)
        {
            ReaderParams(tagBank, out int ptr, out int cnt);
            var res = _interop.ReadData(BitConverter.GetBytes(accessPassword), 1, 32, epc.Length * 4, HexString.GetBytes(epc), (byte)tagBank, ptr, cnt);
            return string.IsNullOrEmpty(res) ? string.Empty : res.Replace(" ", string.Empty);
        }

        public void WriteData(string target, Bank targetBank, string writeData, Bank writeBank, int accessPassword, bool @lock)
        {
            ReaderParams(writeBank, out int wPtr, out int wCnt);
            // 32 is the same EPC-bank starting bit that ReadTag passes for its filter.
            int tPtr = targetBank == Bank.Epc ? 32 : 0;
            
            var res = _interop.WriteData(BitConverter.GetBytes(accessPassword), (byte)targetBank,
                tPtr, target.Length * 4, HexString.GetBytes(target), (byte)writeBank, wPtr, (byte)wCnt, HexString.GetBytes(writeData));

            // Only a failed write throws; the @lock flag is not passed to the reader.
            if (!res)
                throw new Exception("Unable to write tag!");
        }
        
        private void InvokeAction(Action<CancellationToken> action, bool async = true)
        {
            if (_cts == null || _cts.IsCancellationRequested)
                throw new ArgumentException("CTS is in cancelled or null");

            if (async)
                Task.Factory.StartNew(() => action(_cts.Token));
            else
                action(_cts.Token);
        }

        /// <summary>
        /// Maps a bank to a start word and word count. Epc starts at word 2 with 6 words, which is
        /// 96 bits, while any unlisted bank gives 0 and 0.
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
        /// Turns the reader's bool-plus-out-value convention into an exception naming the failed
        /// method, so callers receive only successful values.
        /// </summary>
        private static T InteropAction<T>(InteropAction<T> func)
        {
            var res = default(T);

            if (!func(out res))
                throw new Exception("Failure while executing " + func.Method.Name);

            return res;
        }
    }
}
