/*
 * Drives a handheld's integrated RFID reader through NurApi. It turns a trigger key into
 * inventory-stream reading or single-tag writing and reports results through the RfidReader base
 * class events. ReadTags or WriteTagsInt first stores the command and picks the mode, and TurnOn
 * then lets the global key handlers act. Key down and key up go through ProcessStartStopByTrigger
 * to StartReading/StopReading or StartWriting/StopWriting. Reading runs as a NurApi inventory
 * stream whose events are filtered against per-run and banned lists before OnSuccessfulRead, while
 * writing runs on a background thread that retries WriteSingulatedTag; _state is shared by the key
 * handlers, the stream handler and that thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using Alnotor.Warehouse.Compact;
using MelleVia;
using MelleVia.LLRP;
using NurApiDotNet;

namespace MelleVia
{
    public class NordicIDRfidReader : RfidReader
    {
        /// <summary>
        /// Scale between the percent TxPower exposed to callers (0-100) and NurApi's TxLevel
        /// (0-19), where TxLevel 0 means 100 percent and 19 means 0; the value is about 5.263.
        /// </summary>
        const double _dblPowerCoeff = (double)100 / 19;

        private EventWaitHandle _eventStopReading = new AutoResetEvent(false);

        /// <summary>
        /// Set by TurnOn and cleared by TurnOff; while false the trigger key handlers ignore the
        /// key and leave it unhandled.
        /// </summary>
        bool _fTurnedOn = false;
        /// <summary>
        /// Tags already reported during the current reading run, used to suppress repeats when
        /// AllowRepeating is false; cleared only when StopReading ends a Running state.
        /// </summary>
        private List<RfidTag> _listSessionTags = new List<RfidTag>();
        /// <summary>
        /// Cached TxPower percent; -1 means not yet known, so the getter queries TxLevel once and
        /// later reads return the cached value.
        /// </summary>
        private int _nTxPower = -1;
        /// <summary>
        /// Changed through SetState, except on the writing thread, which assigns it directly and
        /// raises OnStateChanged itself.
        /// </summary>
        private RfidReaderState _state;

        NurApiDotNet.NurApi _nurApi;
        private System.Threading.Timer _timerRead;
        /// <summary>
        /// Stored by ReadTags; StartReading does nothing while it is null, and its Session is
        /// passed to the inventory stream, also when the stream is restarted.
        /// </summary>
        RfidReadCommand _cmdRead;
        RfidWriteCommand _cmdWrite;

        /// <summary>
        /// True after WriteTagsInt and false after ReadTags; decides whether the trigger writes or
        /// reads.
        /// </summary>
        bool _fWriting = false;
        /// <summary>
        /// Set by StartReading so that, in OneClick mode, the key release of the same press that
        /// started reading is swallowed instead of stopping it.
        /// </summary>
        bool _fStarting = false; 
        /// <summary>
        /// Previous writing thread; StartWriting waits up to ten seconds for it before starting
        /// another.
        /// </summary>
        Thread _writingThread = null;
        /// <summary>
        /// Guards the check-and-change of the Writing state between StopWriting and the writing
        /// thread's success path.
        /// </summary>
        readonly object _lockWrittingState = new object();

        /// <summary>
        /// The single non-EPC field requested by the read command, or null; its bank decides TID
        /// banning and how returned tag data is decoded.
        /// </summary>
        RfidField _readField;

        public NordicIDRfidReader()
        {
            // Key hooks are attached before NurApi is created, so trigger handling is registered
            // even if the reader connection below fails.
            Alnotor.CompactForms.FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
            Alnotor.CompactForms.FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);

            try
            {
                // If creating or connecting NurApi throws, the catch only logs, so the state stays
                // Disabled; Off is set only after the connect call returns.
                SetState(RfidReaderState.Disabled);

                _nurApi = new NurApiDotNet.NurApi();
                _nurApi.ConnectedEvent += new EventHandler<NurApi.NurEventArgs>(api_ConnectedEvent);
                _nurApi.DisconnectedEvent += new EventHandler<NurApi.NurEventArgs>(api_DisconnectedEvent);

                _nurApi.InventoryStreamEvent += new EventHandler<NurApi.InventoryStreamEventArgs>(_nurApi_InventoryStreamEvent);
                _nurApi.LogEvent += new EventHandler<NurApi.LogEventArgs>(_nurApi_LogEvent);
                _nurApi.PrgEvent += new EventHandler<NurApi.PrgEventArgs>(_nurApi_PrgEvent);

                _nurApi.ConnectIntegratedReader();

                SetState(RfidReaderState.Off);
            }
            catch (Exception ex)
            {
                Log.Write("NurApi failed", ex);
            }
            // Configures the device keyboard driver so the scan key produces F12, which
            // IsTriggerKeyCode accepts, then reloads the keyboard to apply it; each failure is
            // only logged.
            NordicId.MHLDriver keyboard = new NordicId.MHLDriver("Keyboard");

            if (keyboard.IsOpen())
            {
                if (!keyboard.SetDword("SpecialKey.Scan.All.VK", (int)Keys.F12))
                {
                    Log.Write("Keyboard.SetDword(SpecialKey.Scan.All.VK) failed");
                }
                if (!keyboard.SetDword("Keyboard.Reload", 1))
                {
                    Log.Write("Keyboard.SetDword(Keyboard.Reload) failed");
                }
                if (!keyboard.Close())
                {
                    Log.Write("Keyboard.Close failed");
                }
            }
            else
            {
                Log.Write("Error while open Keyboard driver");
            }
        }

        public override void Dispose()
        {
            _nurApi.Disconnect();

            base.Dispose();
        }

        #region NurAPI events

        /// <summary>
        /// Handles every inventory stream notification: restarts a stopped stream while still
        /// Running, then turns newly stored tags into RfidTag objects and reports them as one
        /// batch.
        /// </summary>
        void _nurApi_InventoryStreamEvent(object sender, NurApi.InventoryStreamEventArgs e)
        {
            if (e.data.stopped)
            {
                // The stream can stop by itself; while the state is still Running (StopReading not
                // yet called) it is restarted with the read command's session so reading
                // continues.
                if (_state == RfidReaderState.Running)
                    _nurApi.StartInventoryStream(0, 0, (int)_cmdRead.Session);
            }

            // An event with no added tags reports nothing and leaves the tag storage as it is.
            if (e.data.tagsAdded == 0)
                return;

            var liTags = new List<RfidTag>();


            NurApi.TagStorage storage = _nurApi.GetTagStorage();
            foreach (var tag in storage)
            {
                try
                {
                    var tagId = tag.GetEpcString();
                    // Unless repeats are allowed, a tag already seen this run or present in
                    // TagsForFilter is not reported again; only its last-seen time, RSSI and
                    // SeenCount are updated, so an EPC seen in three events is reported once and
                    // counted up twice afterwards.
                    if (!AllowRepeating)
                    {
                        var oldTag = FindInList(tagId, _listSessionTags);
                        if (oldTag == null && TagsForFilter != null)
                            oldTag = FindInList(tagId, TagsForFilter);

                        if (oldTag != null)
                        {
                            oldTag.LastTimeSeen = DateTime.Now;
                            oldTag.PeakRSSI = tag.rssi;
                            oldTag.SeenCount++;
                            continue;
                        }
                    }
                    // Banned EPCs are skipped before any tag object is created.
                    if (BannedEpcs.Contains(tagId))
                        continue;

                    var tagData = tag.GetDataString();
                    // TIDs are checked against BannedTids only when the inventory-read field is in
                    // the TID bank and data came back with the tag.
                    if (_readField != null && !String.IsNullOrEmpty(tagData) && _readField.BankId == RfidBankId.TID)
                    {
                        if (BannedTids.Contains(tagData))
                            continue;
                    }
                    RfidTagExpandable newTag = new RfidTagExpandable(this, (int)tag.antennaId, (int)tag.rssi, tagId, tag.pc);
                    if (!string.IsNullOrEmpty(tagData))
                    {
                        // Data returned by inventory-read is decoded into the tag using the bank
                        // of the requested field.
                        newTag.Decode(new RfidBankData(_readField.BankId, tagData));
                    }
                    // Added to the session list at once so later events in the same run treat this
                    // EPC as already seen.
                    _listSessionTags.Add(newTag);
                    liTags.Add(newTag);
                }
                catch
                {
                    throw;
                }
            }

            // Raised for every event with added tags, even when all of them were repeats or banned
            // and the array is empty.
            OnSuccessfulRead(_cmdRead, liTags.ToArray());
            // Clearing the storage after each event means the next event enumerates only tags read
            // since this one.
            _nurApi.ClearTags();
        }

        void _nurApi_LogEvent(object sender, NurApi.LogEventArgs e)
        {
            Log.Write("NurAPI: " + e.message);
        }

        void api_DisconnectedEvent(object sender, NurApi.NurEventArgs e)
        {
            SetState(RfidReaderState.Disconnected);
        }

        void api_ConnectedEvent(object sender, NurApi.NurEventArgs e)
        {
            SetState(RfidReaderState.Off);
        }

        #endregion

        bool IsTriggerKeyCode(Keys key)
        {
            // The F12 set up by the constructor's keyboard configuration, or raw key code 233,
            // counts as the trigger.
            return key == Keys.F12 || (int)key == 233;
        }

        void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (IsTriggerKeyCode(e.KeyCode))
            {
                if (!_fTurnedOn)
                {
                    return;
                }
                ProcessStartStopByTrigger(false);

                // The key is marked handled only while the reader is turned on, so other controls
                // still receive it otherwise.
                e.Handled = true;
            }
        }

        void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            if (IsTriggerKeyCode(e.KeyCode))
            {
                if (!_fTurnedOn)
                {
                    return;
                }
                ProcessStartStopByTrigger(true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps trigger press (start true) and release (false) to an action. In write mode press
        /// starts and release stops writing; in Pressing mode reading lasts while the key is held.
        /// In OneClick mode the first press starts reading and its release only clears _fStarting;
        /// the second press finds the state Running and does nothing, and its release calls
        /// StopReading.
        /// </summary>
        void ProcessStartStopByTrigger(bool start)
        {
            if (!_fTurnedOn)
            {
                return;
            }
            if (_fWriting)
            {
                if (start)
                {
                    StartWriting();
                }
                else
                {
                    StopWriting();
                }
            }
            else
            {
                switch (TriggerMode)
                {
                    case RfidTriggerMode.Pressing:

                        if (start)
                            StartReading();
                        else
                            StopReading();

                        break;

                    case RfidTriggerMode.OneClick:

                        if (start)
                        {
                            if (_state == RfidReaderState.Off)
                            {
                                StartReading();
                            }
                        }
                        else
                        {
                            if (_fStarting)
                            {
                                _fStarting = false;
                            }
                            else
                            {
                                StopReading();
                            }
                        }

                        break;
                }
            }
       }

        void _nurApi_PrgEvent(object sender, NurApi.PrgEventArgs e)
        {
        }

        /// <summary>
        /// Returns the only write in the command that carries data; writes with null or empty data
        /// are ignored, a second write with data throws, and none with data gives null.
        /// </summary>
        AccessWrite GetWriteLLRP(MelleVia.LLRP.Command llrp)
        {
            AccessWrite re = null;
            foreach(AccessWrite write in llrp.Writes)
            {
                if(write.Data!=null && write.Data.Length>0)
                {
                    if(re!=null)
                    {
                        throw new Exception(LR.Get("The reader supports only one write command per batch."));
                    }
                    else
                    {
                        re = write;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// Returns the command's single prefilter, null when there is none, and throws when there
        /// are several.
        /// </summary>
        PreFilter GetPrefilterLLRP(MelleVia.LLRP.Command llrp)
        {
            if (llrp.Prefilters.Count == 0)
            {
                return null;
            }
            else
            if (llrp.Prefilters.Count > 1)
            {
                throw new Exception(LR.Get("The write command supports only one filtering unit."));
            }
            return llrp.Prefilters[0];
        }

        /// <summary>
        /// Converts a prefilter into NurApi's singulation mask; for a null filter the ref values
        /// keep the caller's zero and null, so StartWriting then refuses the command.
        /// </summary>
        void GetFilterParameters(PreFilter pf, ref byte[] data, ref int bitOffset, ref int bitLength)
        {
            if (pf == null)
            {
                return;
            }
            bitOffset = pf.OffsetInBits;
            bitLength = pf.LengthInBits;
            // For the EPC bank the data goes through BitStream.RotateBytes, and a mask starting
            // before bit 16 is moved to bit 16: offset 0 and length 128 become offset 16 and
            // length 112, with the rotated data cut by BitStream.ToBytesArray from bit 16.
            if (pf.BankId == RfidBankId.EPC)
            {
                byte[] data1 = BitStream.RotateBytes(pf.Data);
                if (bitOffset < 16)
                {
                    int sub = 16 - bitOffset;
                    bitOffset = 16;
                    bitLength -= sub;
                    BitStream bt = new BitStream(data1);
                    data1 = bt.ToBytesArray(sub, bt.Length - sub);
                }
                data = new byte[data1.Length];
                Array.Copy(data1, data, data.Length);
            }
            else
            {
                data = new byte[pf.Data.Length];
                Array.Copy(pf.Data, data, data.Length);
            }
        }
        /// <summary>
        /// Converts the access write into word offset, word count and bytes; the count is the byte
        /// length halved, so an odd trailing byte is not written.
        /// </summary>
        void GetWrittingParameters(AccessWrite aw, ref byte[] data, ref int wordOffset, ref int wordLength)
        {
            wordOffset = aw.OffsetInWords;
            wordLength = aw.Data.Length / 2;
            if (aw.BankId == RfidBankId.EPC)
            {
                byte[] data1 = BitStream.RotateBytes(aw.Data);
                // An EPC-bank write starting at word 0 is moved to word 1 and its first word
                // dropped: offset 0 with 8 bytes (4 words) becomes offset 1 with 3 words, copying
                // bytes 2 to 7 of the rotated data.
                if (wordOffset < 1)
                {
                    wordOffset = 1;
                    wordLength --;

                    byte[] data2 = new byte[wordLength*2];
                    Array.Copy(data1, 2, data2, 0, data2.Length);
                    data1 = data2;
                }
                data = new byte[wordLength * 2];
                Array.Copy(data1, data, data.Length);
            }
            else
            {
                data = new byte[wordLength * 2];
                Array.Copy(aw.Data, data, data.Length);
            }
            
        }


        /// <summary>
        /// Validates the write command on the calling thread, then performs the write on a
        /// background thread; validation errors are logged and reported through OnFailedWrite with
        /// the state set back to Off.
        /// </summary>
        private void StartWriting()
        {
            if (_state != RfidReaderState.Off || _state == RfidReaderState.Writing || !Enabled)
            {
                return;
            }
            try
            {
                SetState(RfidReaderState.Writing);
                _cmdWrite.DataBind();
                MelleVia.LLRP.Command llrp = new MelleVia.LLRP.Command(_cmdWrite);

                InventorySession inSession = InventorySession.S0;
                // Writing uses inventory session S0 whatever session the read command asked for.
                _nurApi.InventorySession = (int)inSession;

                int filterBitLength = 0;
                int filterBitOffset = 0;
                byte[] filterData = null;
                PreFilter pf = GetPrefilterLLRP(llrp);
                GetFilterParameters(pf, ref filterData, ref filterBitOffset, ref filterBitLength);
                // A write without a singulation mask is refused, so only a tag matching the
                // prefilter can be written.
                if (filterBitLength <= 0)
                {
                    throw new Exception(LR.Get("The tag entry command does not specify a filter."));
                }

                int writtingWordOffset = 0;
                int writtingWordLength = 0;
                byte[] writtingData = null;
                AccessWrite aw = GetWriteLLRP(llrp);
                // Only writes that leave the tag writeable are accepted; lock requests throw.
                if (aw.Lock != LockPayload.Writeable)
                {
                    throw new Exception(LR.Get("Tag blocking is not supported."));
                }
                GetWrittingParameters(aw, ref writtingData, ref writtingWordOffset, ref writtingWordLength);
                if (writtingData == null || writtingData.Length <= 0 || writtingWordLength <= 0)
                {
                    throw new Exception(LR.Get("There is no data to record."));
                }
                // So, start writting in separated thread
                if (_writingThread != null)
                {
                    // Waits up to ten seconds for the previous write thread; if it is still
                    // running then, the new thread starts anyway.
                    _writingThread.Join(10000);
                }
                _writingThread = new Thread(delegate()
                {
                    bool fWriten = false;
                    // Up to ten attempts: NurApi error 34 retries, any other error or exception
                    // ends at once with OnFailedWrite carrying it, and ten error-34 failures end
                    // with OnFailedWrite and a null exception.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            _nurApi.WriteSingulatedTag(llrp.AccessPassword, false,
                                          (byte)pf.BankId, (uint)filterBitOffset, filterBitLength, filterData,
                                          (byte)aw.BankId, (uint)writtingWordOffset, writtingData,
                                          0, writtingWordLength * 2);
                            // Success is reported only if the state is still Writing under the
                            // lock; if the trigger was released first, StopWriting already set Off
                            // and no success event is raised even though the tag was written.
                            lock (_lockWrittingState)
                            {
                                if (_state == RfidReaderState.Writing)
                                {
                                    _state = RfidReaderState.Off;
                                    OnSuccessfulWrite(_cmdWrite, null);
                                    OnStateChanged();
                                }
                            }
                            fWriten = true;

                            break;
                        }
                        catch (NurApiException ex)
                        {
                            if (ex.error != 34)
                            {
                                // Error writing the tag
                                Log.Write("_nurApi.WriteSingulatedTag error", ex);
                                _state = RfidReaderState.Off;
                                OnFailedWrite(_cmdWrite, ex, null);
                                OnStateChanged();
                                return;
                            }
                            continue;
                        }
                        catch (Exception ex)
                        {
                            Log.Write("_nurApi.WriteSingulatedTag error", ex);
                            _state = RfidReaderState.Off;
                            OnFailedWrite(_cmdWrite, ex, null);
                            OnStateChanged();
                            return;
                        }
                    }
                    if (!fWriten)
                    {
                        _state = RfidReaderState.Off;
                        OnFailedWrite(_cmdWrite, null, null);
                        OnStateChanged();
                    }
                });
                _writingThread.IsBackground = true;
                _writingThread.Start();
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("The placemark entry failed."), ex);
                _state = RfidReaderState.Off;
                OnFailedWrite(_cmdWrite, ex, null);
                OnStateChanged();
                return;
            }
        }

        /// <summary>
        /// Ends the Writing state under the shared lock; a WriteSingulatedTag call already in
        /// progress keeps running.
        /// </summary>
        private void StopWriting()
        {
            lock (_lockWrittingState)
            {
                if (_state == RfidReaderState.Writing)
                {
                    SetState(RfidReaderState.Off);
                }
            }
        }

        /// <summary>
        /// Configures and starts a continuous inventory stream for the stored read command; any
        /// error is logged and the state stays Off.
        /// </summary>
        public override void StartReading()
        {
            if (_state != RfidReaderState.Off)
            {
                return;
            }
            try
            {
                // Set before the command check, so in OneClick mode the release of this press is
                // swallowed even when no command is stored.
                _fStarting = true;
                if (_cmdRead == null)
                {
                    return;
                }
                _cmdRead.DataBind();

                short nSubCommands = 0;
                _readField = null;
                // Counts read params outside the EPC bank; _readField ends up holding the last one
                // found.
                foreach (RfidCommandReadParam par in _cmdRead.ReadParams)
                {
                    if (par.Field.BankId != RfidBankId.EPC)
                    {
                        _readField = par.Field;
                        nSubCommands++;
                    }
                }
                // Exactly one extra field turns on inventory-read so each tag returns that field's
                // data with its EPC; zero or several fields fall back to a plain EPC inventory.
                switch (nSubCommands)
                {
                    case 1:
                        uint offset = 0;
                        if (_readField.OffsetInBits > 0)
                        {
                            // Bits become 16-bit words by integer division: offset 32 bits gives
                            // word 2, length 96 bits gives 6 words, 40 bits gives 2; a zero length
                            // keeps the default of 6 words.
                            offset = (uint)_readField.OffsetInBits / 8 / 2;
                        }
                        uint len = 6;
                        if(_readField.LengthInBits > 0)
                        {
                            len = (uint)_readField.LengthInBits / 8 / 2;
                        }

                        _nurApi.InventoryRead(true, 0, (uint)(byte)_readField.BankId, offset, len);

                        _nurApi.InventoryReadCtl = true;

                        break;
                    default:
                        _nurApi.InventoryReadCtl = false;
                        break;
                }
                // Clears leftovers so the first stream event holds only tags from this run.
                _nurApi.ClearTags();
                _nurApi.StartInventoryStream(0, 0, (int)_cmdRead.Session);

                SetState(RfidReaderState.Running);
            }
            catch (Exception ex) 
            {
                Log.Write(LR.Get("Couldn't enable the RFID reader to read"), ex);
            }
        }

        /// <summary>
        /// Can be called in any state: it always signals the stop event, disposes the timer and
        /// clears _fStarting, but stops the stream, clears the session tags and sets Off only when
        /// Running.
        /// </summary>
        public override void StopReading()
        {
            base.StopReading();
            _eventStopReading.Set();
            if (_timerRead != null)
            {
                _timerRead.Change(-1, -1);
                _timerRead.Dispose();
                _timerRead = null;
            }
            _fStarting = false;
            if (_state != RfidReaderState.Running)
                return;
            try
            {
                _nurApi.StopInventoryStream();
            }
            catch(Exception ex)
            {
                // A failure to stop the stream is logged and the state still becomes Off.
                Log.Write(LR.Get("Couldn't turn off the RFID reader after reading"), ex);
            }
            _listSessionTags.Clear();
            SetState(RfidReaderState.Off);
        }

        /// <summary>
        /// Linear search by exact TagId; any exception while enumerating is swallowed and treated
        /// as not found.
        /// </summary>
        RfidTag FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                foreach (var tag in tags)
                {
                    if (tag.TagId == tagid)
                        return tag;
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Switches to read mode without starting; reading begins with the trigger or a
        /// StartReading call.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            _cmdRead = command;
            _fWriting = false;
            LoadBannedTags();
        }

        /// <summary>
        /// Switches to write mode; with immediately true the write starts now, otherwise on the
        /// next trigger press.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            _cmdWrite = command;
            _fWriting = true;
            LoadBannedTags();
            if (immediately)
            {
                StartWriting();
            }
        }

        public override uint TxPower
        {
            get
            {
                if(_nTxPower>=0)
                {
                    return (uint)_nTxPower;
                }
                if(_nurApi==null)
                {
                    return 0;
                }
                int nPower = _nurApi.TxLevel;
                // TxLevel 0 gives 100, level 5 gives 100 - 26.3 = 73.7, truncated to 73, and level
                // 19 gives 0.
                double dblPower = 100 - nPower * _dblPowerCoeff;
                _nTxPower = (int)dblPower;
                return (uint)_nTxPower;
            }
            set
            {
                if (_nurApi == null)
                {
                    return;
                }
                if(value>100)
                {
                    value = 100;
                }
                // 50 percent gives 19 - 9.5 = 9.5, which Math.Round rounds to the even 10; 100
                // gives level 0 and 0 gives 19.
                double dblPower = 19 - value / _dblPowerCoeff;
                int nPower = (int)Math.Round(dblPower);
                _nurApi.TxLevel = nPower;
                // The cache keeps the requested percent, so after setting 50 the getter returns
                // 50, not the 47 that level 10 would convert back to.
                _nTxPower = (int)value;

                OnTxPowerChanged();
            }
        }

        /// <summary>
        /// Only enables the trigger key handlers; the reader connection and state are left as they
        /// are.
        /// </summary>
        public override void TurnOn(Control control)
        {
            if(_fTurnedOn)
            {
                return;
            }
            _fTurnedOn = true;
        }

        /// <summary>
        /// Only disables the trigger key handlers; reading or writing already in progress is not
        /// stopped here.
        /// </summary>
        public override void TurnOff()
        {
            if(!_fTurnedOn)
            {
                return;
            }
            _fTurnedOn = false;
        }


        public override bool AllowTagReading
        {
            get { return true; }
        }

        public override bool AllowTagWriting
        {
            get { return true; }
        }

        public override RfidReaderState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Raises OnStateChanged only on a real change, so repeated calls with the same state are
        /// silent.
        /// </summary>
        private void SetState(RfidReaderState state)
        {
            if (_state == state)
                return;

            _state = state;
            OnStateChanged();
        }
    }
}
