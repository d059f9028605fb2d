/*
 * Drives a handheld RFID reader through an RfidHelper wrapper and plugs it into the
 * ServiceRfidReader base for power, trigger keys, inventory streaming, single-tag reads and tag
 * writes. Reader events arrive through the nested CallbackListener. Outside a write, it merges tag
 * data into a locked queue and signals _readEvent. During a write, it records the access outcome
 * in the _write* fields and signals _writeEvent. Write either runs a retried write phase with an
 * optional lock phase and verify read, or, for a whole-EPC write filtered by one TID, a full write
 * followed by word-by-word repair. Read, stop and turn-off requests that arrive during a write
 * session are held in flags and replayed by StopWriting or OnSuccessfulWrite.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.OS;
using Android.Views;
using Alnotor.CompactForms;
using Alnotor.PluginInterop.Rfid;
using MelleVia;
using Com.Clev.Zebralib;

namespace Alnotor.Compact.Hardware.EmdkX.EM45
{
    /// <summary>
    /// The listener writes the same fields that Write and the read methods inspect after waiting on
    /// _readEvent or _writeEvent, so those two events are the hand-off point between the callback
    /// side and the waiting side.
    /// </summary>
    internal class EM45RfidReader : RFIDTools.ServiceRfidReader
    {
        /// <summary>
        /// Holds its owner so callbacks can reach the owner's helper and private state directly.
        /// </summary>
        private class CallbackListener : Java.Lang.Object, ICallbackListener
        {
            private readonly EM45RfidReader _owner;

            public CallbackListener(EM45RfidReader owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Reader appearance and disappearance are not tracked here; connection is checked on
            /// demand by EnsureReaderConnected.
            /// </summary>
            public void OnReaderAppeared(string name, string address)
            {
            }

            public void OnReaderDisappeared(string name, string address)
            {
            }

            /// <summary>
            /// Handles buffer-full and access-stop notifications. Neither one decides a write
            /// outcome.
            /// </summary>
            public void OnStatusEvent(string statusEventType, bool isBufferFullEvent, bool isAccessStopEvent)
            {
                // A full tag buffer is purged so reading can go on; a purge failure is logged and
                // not rethrown into the callback.
                if (isBufferFullEvent)
                {
                    _owner.LogDiag("Callback OnStatusEvent buffer full. statusEventType=" + (statusEventType ?? "null"));
                    try
                    {
                        _owner._helper.PurgeTags();
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                    }
                }

                // An access stop during a write is only logged, because the outcome is decided by
                // the tag read event that carries the access result.
                if (isAccessStopEvent && _owner._isWriteProcess)
                {
                    _owner.LogDiag("Callback OnStatusEvent observed access stop during write; waiting for tag access result. " + _owner.GetDiagState());
                }
            }

            /// <summary>
            /// Routes each event one of two ways. While a write runs and no verify read is in
            /// progress, any write flag or result text makes it a write outcome. Otherwise it is
            /// read data for UpdateReadTag. Verify reads set _isWriteVerifyProcess so their EPC
            /// reads take the read path even though _isWriteProcess is still set.
            /// </summary>
            public void OnTagReadEvent(
                bool isCodeWriteOrLock,
                bool isWriteAccessDone,
                bool isTagLockedError,
                string writeAccessOperationResult,
                string tagId,
                int PeakRSSI,
                bool successRead,
                int memoryBankId,
                string memoryBankData,
                int antennaId,
                int pc,
                int seenCount)
            {
                // An empty or null result string counts as no result at all.
                bool hasWriteResult = !string.IsNullOrEmpty(writeAccessOperationResult);

                if (_owner._isWriteProcess && !_owner._isWriteVerifyProcess && (isCodeWriteOrLock || isWriteAccessDone || isTagLockedError || hasWriteResult))
                {
                    _owner.LogDiag($"Callback OnTagReadEvent write result. isCodeWriteOrLock={isCodeWriteOrLock}, isWriteAccessDone={isWriteAccessDone}, isTagLockedError={isTagLockedError}, tagId={tagId ?? "null"}, writeResult={writeAccessOperationResult ?? "null"}");

                    bool isSuccessWriteResult = IsSuccessfulWriteResult(writeAccessOperationResult);

                    // A reported success whose tag id differs from the expected EPC is downgraded
                    // to the internal retryable result SuccessEpcMismatch, so the phase tries
                    // again instead of finishing. Example: expected segment AAAA1111 and tag id
                    // BBBB2222 give writeDone false and a signaled event. The check only runs when
                    // both ids are present.
                    if (isSuccessWriteResult
                        && !string.IsNullOrEmpty(tagId)
                        && !string.IsNullOrEmpty(_owner._expectedWriteTagIdSegment)
                        && !DoesTagMatchWrittenEpc(tagId, _owner._expectedWriteTagIdSegment))
                    {
                        _owner._writeDone = false;
                        _owner._writeLockedError = false;
                        _owner._writeTerminalFailure = false;
                        _owner._sawRetryableWriteFailure = true;
                        _owner._writeAccessResult = "SuccessEpcMismatch";
                        _owner._writeEvent?.Set();
                        _owner.LogDiag($"Callback OnTagReadEvent rejected success because EPC mismatched. tagId={tagId}, expectedTagIdSegment={_owner._expectedWriteTagIdSegment}, {_owner.GetDiagState()}");
                        return;
                    }

                    // A retryable result sets the flag that later allows
                    // GetPostWriteVerifySkipReason to run a verify read.
                    bool isRetryableWriteResult = IsRetryableWriteResult(writeAccessOperationResult);

                    if (isRetryableWriteResult)
                        _owner._sawRetryableWriteFailure = true;

                    // For a whole-EPC write filtered by one TID, a retryable error whose tag id
                    // already equals the expected EPC counts as success, since the tag already
                    // holds the target data. Example: AccessNoResponseFromTag with a tag id equal
                    // to the expected segment ends the wait with writeDone true.
                    if (isRetryableWriteResult
                        && _owner._completeWriteOnExpectedEpcCallback
                        && DoesTagMatchWrittenEpc(tagId, _owner._expectedWriteTagIdSegment))
                    {
                        _owner._writeDone = true;
                        _owner._writeLockedError = false;
                        _owner._writeTerminalFailure = false;
                        _owner._writeAccessResult = "Success";
                        _owner._writeEvent?.Set();
                        _owner.LogDiag($"Callback OnTagReadEvent accepted retryable result because EPC already matches expected. tagId={tagId}, expectedTagIdSegment={_owner._expectedWriteTagIdSegment}, retryableResult={writeAccessOperationResult}, {_owner.GetDiagState()}");
                        return;
                    }

                    // Outcome for the other write events. The write is done on the done flag or a
                    // Success string. It is terminal on a locked tag or on any non-empty result
                    // that is neither success nor retryable. The stored result is cleared when the
                    // event sent none.
                    _owner._writeDone = isWriteAccessDone || isSuccessWriteResult;
                    _owner._writeLockedError = isTagLockedError;
                    _owner._writeTerminalFailure = isTagLockedError || (hasWriteResult && !isSuccessWriteResult && !isRetryableWriteResult);
                    _owner._writeAccessResult = hasWriteResult ? writeAccessOperationResult : null;

                    // The fields above are written before Set, so the waiter in
                    // WaitForWriteAccessResult reads the finished outcome when it wakes.
                    if (isCodeWriteOrLock || isWriteAccessDone || isTagLockedError || isSuccessWriteResult || isRetryableWriteResult || _owner._writeTerminalFailure)
                    {
                        _owner._writeEvent?.Set();
                        _owner.LogDiag($"Callback OnTagReadEvent handled as write callback. writeDone={_owner._writeDone}, writeLockedError={_owner._writeLockedError}, writeTerminalFailure={_owner._writeTerminalFailure}, retryable={isRetryableWriteResult}, writeAccessResult={_owner._writeAccessResult ?? "null"}, hasWriteResult={hasWriteResult}");
                    }
                    else
                    {
                        _owner.LogDiag($"Callback OnTagReadEvent observed non-terminal write result. writeAccessResult={_owner._writeAccessResult ?? "null"}, hasWriteResult={hasWriteResult}");
                    }

                    return;
                }

                // An event with no successful read and no tag id carries nothing to merge and is
                // dropped. An event with a tag id still reaches UpdateReadTag even if successRead
                // is false.
                if (!successRead && string.IsNullOrEmpty(tagId))
                {
                    return;
                }

                _owner.UpdateReadTag(tagId, PeakRSSI, memoryBankId, memoryBankData, antennaId, pc);
            }
        }

        /// <summary>
        /// Prefix on every LogDiag trace line, so diagnostic entries can be picked out of the
        /// shared log.
        /// </summary>
        private const string DiagPrefix = "RFIDDIAG: EM45RfidReader";
        /// <summary>
        /// Privilege codes passed to FillLockAccessParams by ToZebraLockPrivilege: Permalock maps
        /// to 2, every other lock type to 1.
        /// </summary>
        private const int ZebraLockPrivilegeReadWrite = 1;
        private const int ZebraLockPrivilegePermaLock = 2;
        /// <summary>
        /// Masks values in diagnostic text. For each listed field name followed by '=' and four or
        /// more hex digits or '?' characters, the value becomes &lt;redacted&gt; and the name is
        /// kept. Example: "tagId=ABCD1234," becomes "tagId=&lt;redacted&gt;,". Shorter values, such
        /// as "null", are left as they are. Names match without case.
        /// </summary>
        private static readonly Regex SensitiveDiagValueRegex = new Regex(
            "(?<name>(?:tagId|actualEpc|expected(?:Write)?TagIdSegment|currentEpc|fullWriteEpc|verifiedEpc|recoveredEpc|stableMismatchTagId|lastTagId|payloadHex|targetWord)=)(?<value>[0-9A-Fa-f?]{4,})",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// EnsureReaderConnected makes up to 10 connection attempts with 100 ms pauses.
        /// StartInventoryImpl makes at most two attempts, the second only after a recovered
        /// reader-state exception.
        /// </summary>
        private const int ReaderConnectionRetryCount = 10;
        private const int ReaderConnectionRetryDelayMs = 100;
        private const int ReaderStartupAttemptCount = 2;
        /// <summary>
        /// Write phase budget: at most 5 attempts within 15 s, each waiting up to 1.5 s for a
        /// result (500 ms for a single repair word). A 500 ms grace wait is added when a
        /// non-terminal result has arrived, and each StopAccessAndDelay call pauses 100 ms.
        /// </summary>
        private const int WriteAccessTotalWaitMs = 15000;
        private const int WriteAccessMaxAttemptCount = 5;
        private const int WriteAccessWaitMs = 1500;
        private const int WriteSingleWordAccessWaitMs = 500;
        private const int WriteAccessNonTerminalGraceMs = 500;
        private const int WriteAccessStopDelayMs = 100;
        private const int AccessStopRetryCount = 3;
        private const int AccessStopRetryDelayMs = 50;
        /// <summary>
        /// Verify reads poll for up to 2.5 s in 500 ms slices. The final verify may be retried
        /// twice after 250 ms pauses. A full write is judged failed early once the same wrong EPC
        /// is seen three reads in a row.
        /// </summary>
        private const int WriteVerifyTotalWaitMs = 2500;
        private const int WriteVerifyReadWaitMs = 500;
        private const int WriteFinalVerifyRecoveryAttemptCount = 2;
        private const int WriteFinalVerifyRecoveryDelayMs = 250;
        private const int FullWriteStableMismatchReadCount = 3;
        /// <summary>
        /// Four hex characters make one 16-bit memory word; EPC, CRC and PC words have separate
        /// names but the same value.
        /// </summary>
        private const int HexCharsPerEpcWord = 4;
        private const int HexCharsPerEpcCrcWord = 4;
        private const int HexCharsPerEpcPcWord = 4;
        /// <summary>
        /// Extra trigger key returned by GetTriggerKeys for every model, alongside ButtonL2.
        /// </summary>
        private const Keycode Em45SideTriggerKey = (Keycode)10036;

        /// <summary>
        /// Wrapper around the reader library; the reader calls in this class go through it.
        /// </summary>
        private readonly RfidHelper _helper;
        private readonly CallbackListener _callback;
        /// <summary>
        /// Guards _readTagsBuffer, _lastReadTag and the replacement of _readEvent. Listener
        /// callbacks and the waiting read methods both touch these.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Snapshots of merged tag data. UpdateReadTag appends them and ReadTagFromBuffer takes
        /// them one at a time in arrival order.
        /// </summary>
        private readonly Queue<RfidServiceTag> _readTagsBuffer = new Queue<RfidServiceTag>();

        /// <summary>
        /// Signaled when new read data is queued or reading is stopped; recreated for each single
        /// read and each verify read.
        /// </summary>
        private ManualResetEvent _readEvent;
        /// <summary>
        /// Signaled by the write callback once an outcome is known, and by StopWritingImpl to
        /// release a waiting write. It is recreated at the start of each Write path and reset
        /// before every attempt.
        /// </summary>
        private ManualResetEvent _writeEvent;
        private RfidServiceReadCommand _activeReadCommand;
        private RfidServiceWriteCommand _activeWriteCommand;
        /// <summary>
        /// Accumulates tag data across events, since bank data for one tag may arrive in separate
        /// callbacks. ReadTagImpl falls back to it when the queue is empty.
        /// </summary>
        private RfidServiceTag _lastReadTag;

        /// <summary>
        /// True while the trigger is in RFID mode. It stops TurnOnImpl and TurnOffImpl from
        /// switching modes twice and tells RecoverReaderConnection to restore RFID mode.
        /// </summary>
        private bool _rfidPoweredOn;
        private bool _readingTID;
        private bool _readingUser;
        /// <summary>
        /// Outcome of the current write attempt, written by OnTagReadEvent and cleared by
        /// ResetCurrentWriteAttempt. A locked error or terminal failure stops retrying, and
        /// _writeAccessResult keeps the last result text for GetWriteFailureMessage.
        /// </summary>
        private bool _writeDone;
        private bool _writeLockedError;
        private bool _writeTerminalFailure;
        /// <summary>
        /// Set when any attempt in this Write got a retryable result; a post-write verify read is
        /// only tried after such a failure.
        /// </summary>
        private bool _sawRetryableWriteFailure;
        private string _writeAccessResult;
        /// <summary>
        /// Expected EPC hex for a whole-EPC write, or null; compared without case against callback
        /// and verify tag ids.
        /// </summary>
        private string _expectedWriteTagIdSegment;
        /// <summary>
        /// When true, a retryable callback whose tag id already equals the expected EPC completes
        /// the write.
        /// </summary>
        private bool _completeWriteOnExpectedEpcCallback;
        /// <summary>
        /// Set after Write succeeds and cleared in OnSuccessfulWrite. Until then the session counts
        /// as active, so reads, stops and turn-off stay held.
        /// </summary>
        private bool _writeSuccessNotificationPending;
        /// <summary>
        /// Set when a successful write phase left access running;
        /// StopSuccessfulWriteAccessIfPending stops it from OnSuccessfulWrite.
        /// </summary>
        private bool _writeAccessStopPendingAfterSuccess;
        /// <summary>
        /// A TurnOff held during a write. StopWriting or OnSuccessfulWrite carries it out, and
        /// TurnOn cancels it.
        /// </summary>
        private bool _turnOffRequestedDuringWrite;
        /// <summary>
        /// Read command, initialization request and start request received during a write. They are
        /// replayed afterwards by RestoreSuppressedReadingInitialization and the resume paths.
        /// </summary>
        private RfidServiceReadCommand _readCommandSuppressedDuringWrite;
        private bool _readInitializationSuppressedDuringWrite;
        private bool _startReadingSuppressedDuringWrite;
        /// <summary>
        /// _isWriteProcess spans the body of Write. _isWriteVerifyProcess spans a verify read and
        /// makes the listener treat events as read data.
        /// </summary>
        private bool _isWriteProcess;
        private bool _isWriteVerifyProcess;

        /// <summary>
        /// The listener is built first because the helper receives it at construction, together
        /// with the application context from FormStack.
        /// </summary>
        public EM45RfidReader()
        {
            _callback = new CallbackListener(this);
            _helper = new RfidHelper(FormStack.ApplicationContext, _callback);
        }

        /// <summary>
        /// Returns the object from Create when it yields one, otherwise constructs a new reader. A
        /// construction exception is logged and gives null, so callers must check for null.
        /// </summary>
        public static EM45RfidReader GetReaderObject()
        {
            var existing = Create<EM45RfidReader>();
            if (existing != null)
                return existing;

            try
            {
                return new EM45RfidReader();
            }
            catch (Exception e)
            {
                Log.Write(e);
                return null;
            }
        }

        /// <summary>
        /// True only when a reader object exists and IsRfidAvailable succeeds; a null object gives
        /// false through the null-conditional comparison.
        /// </summary>
        public static bool IsReaderAvailable()
        {
            return GetReaderObject()?.IsRfidAvailable() == true;
        }

        /// <summary>
        /// Every diagnostic line is redacted before writing and logged at trace level.
        /// </summary>
        private void LogDiag(string message)
        {
            Log.Write(DiagPrefix + " " + RedactDiagMessage(message), Log.LogType.Trace);
        }

        /// <summary>
        /// Null or empty messages are returned unchanged without running the regex.
        /// </summary>
        private static string RedactDiagMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
                return message;

            return SensitiveDiagValueRegex.Replace(message, "${name}<redacted>");
        }

        /// <summary>
        /// Builds a one-line snapshot of read and write state for diagnostics. The expected EPC in
        /// it is masked when LogDiag writes the text.
        /// </summary>
        private string GetDiagState()
        {
            return $"activeReadCommandId={_activeReadCommand?.Id ?? "null"}, hasReadEvent={_readEvent != null}, hasWriteEvent={_writeEvent != null}, writeDone={_writeDone}, writeLockedError={_writeLockedError}, writeTerminalFailure={_writeTerminalFailure}, writeAccessResult={_writeAccessResult ?? "null"}, expectedWriteTagIdSegment={_expectedWriteTagIdSegment ?? "null"}, sawRetryableWriteFailure={_sawRetryableWriteFailure}, completeWriteOnExpectedEpcCallback={_completeWriteOnExpectedEpcCallback}, writeSuccessNotificationPending={_writeSuccessNotificationPending}, writeAccessStopPendingAfterSuccess={_writeAccessStopPendingAfterSuccess}, turnOffRequestedDuringWrite={_turnOffRequestedDuringWrite}, readInitializationSuppressedDuringWrite={_readInitializationSuppressedDuringWrite}, startReadingSuppressedDuringWrite={_startReadingSuppressedDuringWrite}, isWriteProcess={_isWriteProcess}, isWriteVerifyProcess={_isWriteVerifyProcess}";
        }

        /// <summary>
        /// Transports probed in order by CheckReaderImpl. The default yields one entry covering all
        /// transports, and a subclass can override it to narrow the search.
        /// </summary>
        protected virtual IEnumerable<TransportLibEnum> GetReaderTransports()
        {
            yield return TransportLibEnum.All;
        }

        /// <summary>
        /// True as soon as any transport reports readers; an exception from the helper counts as no
        /// reader.
        /// </summary>
        protected override bool CheckReaderImpl()
        {
            try
            {
                foreach (var transport in GetReaderTransports())
                {
                    if (_helper.HasReaders(transport))
                        return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// True when the helper holds a reader object; a failing check reports false instead of
        /// throwing.
        /// </summary>
        protected override bool HasInstance
        {
            get
            {
                try
                {
                    return !_helper.RfidReaderIsNull();
                }
                catch (Exception e)
                {
                    Log.Write(e);
                    return false;
                }
            }
        }

        protected override bool CanInventory => true;

        /// <summary>
        /// Attaches the listener and initializes the reader only when the helper reports them
        /// missing, so repeated calls do not re-initialize. It then connects with retries. The
        /// connection result is returned, and exceptions give false.
        /// </summary>
        protected override bool InitializeImpl()
        {
            try
            {
                LogDiag($"InitializeImpl enter. listenerAttached={_helper.IsListenerAttached}, readersInitialized={_helper.IsReadersInitialized}, rfidInitialized={_helper.IsRfidReaderInitialized}, {GetDiagState()}");

                if (!_helper.IsListenerAttached)
                    _helper.SetCallbackListener();

                if (!_helper.IsReadersInitialized || !_helper.IsRfidReaderInitialized)
                    _helper.InitReader();

                var connected = EnsureReaderConnected();
                LogDiag($"InitializeImpl exit. connected={connected}, {GetDiagState()}");
                return connected;
            }
            catch (Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// During a write the call is dropped and any held TurnOff is cancelled, so the reader
        /// stays on when the write ends. Otherwise a reader not yet powered on must connect first;
        /// if it cannot, base.TurnOn is not reached.
        /// </summary>
        public override void TurnOn()
        {
            if (IsWriteSessionActive())
            {
                if (_turnOffRequestedDuringWrite)
                    LogDiag("TurnOn canceled TurnOff postponed during write. " + GetDiagState());

                _turnOffRequestedDuringWrite = false;
                LogDiag("TurnOn ignored during active write. " + GetDiagState());
                return;
            }

            if (!_rfidPoweredOn && !EnsureReaderConnected())
            {
                LogDiag("TurnOn aborted: reader not connected.");
                return;
            }

            base.TurnOn();
        }

        /// <summary>
        /// Repeats the write-session check so this override keeps the rule on its own. The switch
        /// to RFID trigger mode happens once; _rfidPoweredOn makes later calls no-ops until
        /// TurnOffImpl clears it.
        /// </summary>
        protected override void TurnOnImpl()
        {
            LogDiag("TurnOnImpl enter. " + GetDiagState());

            if (IsWriteSessionActive())
            {
                LogDiag("TurnOnImpl ignored during active write. " + GetDiagState());
                return;
            }

            if (_rfidPoweredOn)
                return;

            _helper.ReaderConfigSetTriggerMode(TriggerModeLibEnum.RfidMode, false);
            _rfidPoweredOn = true;
            LogDiag("TurnOnImpl set trigger mode to RFID.");
        }

        /// <summary>
        /// During a write the request is only recorded; StopWriting or OnSuccessfulWrite calls
        /// base.TurnOff after cleanup.
        /// </summary>
        public override void TurnOff()
        {
            if (IsWriteSessionActive())
            {
                _turnOffRequestedDuringWrite = true;
                LogDiag("TurnOff postponed until write cleanup. " + GetDiagState());
                return;
            }

            base.TurnOff();
        }

        /// <summary>
        /// Stops writing and reading before switching the trigger back to barcode mode.
        /// _rfidPoweredOn is cleared only after the reader connects and the mode call returns, so a
        /// failed switch leaves the reader marked on and a later call tries again.
        /// </summary>
        protected override void TurnOffImpl()
        {
            LogDiag("TurnOffImpl enter. " + GetDiagState());

            if (IsWriteSessionActive())
            {
                LogDiag("TurnOffImpl ignored during active write. " + GetDiagState());
                return;
            }

            if (!_rfidPoweredOn)
                return;

            try
            {
                StopWriting();
                StopReading();

                if (EnsureReaderConnected())
                {
                    _helper.ReaderConfigSetTriggerMode(TriggerModeLibEnum.BarcodeMode, false);
                    _rfidPoweredOn = false;
                    LogDiag("TurnOffImpl set trigger mode to Barcode.");
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// ButtonL2 and the side key serve every model. Build.Model adds ButtonL1 on TC22 and
        /// ButtonR1 on TC53 or TC53E, compared without case. A null model is treated as empty and
        /// adds nothing.
        /// </summary>
        protected override List<Keycode> GetTriggerKeys()
        {
            var triggers = new List<Keycode>
            {
                Keycode.ButtonL2,
                Em45SideTriggerKey
            };

            var model = Build.Model ?? string.Empty;
            if (string.Equals(model, "TC22", StringComparison.OrdinalIgnoreCase))
                triggers.Add(Keycode.ButtonL1);
            else if (string.Equals(model, "TC53", StringComparison.OrdinalIgnoreCase)
                     || string.Equals(model, "TC53E", StringComparison.OrdinalIgnoreCase))
                triggers.Add(Keycode.ButtonR1);

            return triggers;
        }

        /// <summary>
        /// Each cleanup step has its own try block, so a failure in one does not skip the rest. The
        /// steps are: stop tag access, uninitialize a connected reader, then dispose readers and
        /// listeners and clear the power and bank flags.
        /// </summary>
        protected override void DeinitializeImpl()
        {
            try
            {
                _helper.ActionsTagAccessStopAccess();
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            try
            {
                if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                    _helper.UnInitReader();
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            try
            {
                _helper.DisposeReadersAndListeners();
                _rfidPoweredOn = false;
                _readingTID = false;
                _readingUser = false;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        protected override int MinPower => 0;

        /// <summary>
        /// The helper reports the number of power levels, and the top index is one less. Example:
        /// 31 levels give MaxPower 30, while zero, one or two levels give 1. On an exception the
        /// fallback MinPower + 1 is also 1.
        /// </summary>
        protected override int MaxPower
        {
            get
            {
                try
                {
                    var values = _helper.ReaderTransmitPowerLevelValuesLength;
                    return Math.Max(1, values - 1);
                }
                catch (Exception e)
                {
                    Log.Write(e);
                    return Math.Max(1, MinPower + 1);
                }
            }
        }

        /// <summary>
        /// Reads the power index from the first antenna only, since SetPowerImpl writes the same
        /// value to all of them. No antennas or an exception give MinPower.
        /// </summary>
        protected override int GetPowerImpl()
        {
            try
            {
                var antennas = _helper.GetAvailableAntennas();
                if (antennas == null || antennas.Length == 0)
                    return MinPower;

                return _helper.GetAntennaTransmitPowerIndex(antennas[0]);
            }
            catch (Exception e)
            {
                Log.Write(e);
                return MinPower;
            }
        }

        /// <summary>
        /// Applies the index, narrowed to short, to every available antenna. No antennas leaves
        /// power unchanged, and errors are logged.
        /// </summary>
        protected override void SetPowerImpl(int power)
        {
            try
            {
                var antennas = _helper.GetAvailableAntennas();
                if (antennas == null || antennas.Length == 0)
                    return;

                foreach (var antenna in antennas)
                    _helper.SetAntennaConfig(antenna, (short)power);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// During a write the command is stored for replay instead of applied. Otherwise the
        /// held-replay flags are cleared and the reader is reset: operation sequences, pre-filters,
        /// tag buffers, filter and read params are wiped before this command's session and bank
        /// read params are set.
        /// </summary>
        public override void InitializeReadingImpl(RfidServiceReadCommand readCommand)
        {
            LogDiag($"InitializeReadingImpl enter. commandId={readCommand?.Id ?? "null"}, banks={readCommand?.Banks?.Length ?? 0}, filters={readCommand?.Filters?.Length ?? 0}, session={readCommand?.Session ?? -1}, {GetDiagState()}");

            if (IsWriteSessionActive())
            {
                _readCommandSuppressedDuringWrite = readCommand;
                _readInitializationSuppressedDuringWrite = true;
                LogDiag("InitializeReadingImpl ignored during active write. commandId=" + (readCommand?.Id ?? "null") + ", " + GetDiagState());
                return;
            }

            _readCommandSuppressedDuringWrite = null;
            _readInitializationSuppressedDuringWrite = false;
            _startReadingSuppressedDuringWrite = false;

            _activeReadCommand = readCommand;
            ResetReadState();
            SetInventoryParams();
            ApplyReadAccessParams(readCommand);
            LogDiag("InitializeReadingImpl exit. commandId=" + (_activeReadCommand?.Id ?? "null") + ", " + GetDiagState());
        }

        /// <summary>
        /// Repeats the write check before calling the base, so during a write the command is kept
        /// here instead of reaching the base.
        /// </summary>
        public override void InitializeReading(RfidServiceReadCommand readCommand)
        {
            if (IsWriteSessionActive())
            {
                _readCommandSuppressedDuringWrite = readCommand;
                _readInitializationSuppressedDuringWrite = true;
                LogDiag("InitializeReading ignored during active write. commandId=" + (readCommand?.Id ?? "null") + ", " + GetDiagState());
                return;
            }

            base.InitializeReading(readCommand);
        }

        /// <summary>
        /// A start request during a write is held until the write ends. Outside a write, a read
        /// command held during an earlier write is applied first. If the held flag is set but its
        /// command is missing, the start is abandoned.
        /// </summary>
        public override void StartReading()
        {
            if (IsWriteSessionActive())
            {
                _startReadingSuppressedDuringWrite = true;
                LogDiag("StartReading postponed during active write. " + GetDiagState());
                return;
            }

            if (!RestoreSuppressedReadingInitialization("StartReading"))
                return;

            _startReadingSuppressedDuringWrite = false;
            base.StartReading();
        }

        /// <summary>
        /// A session counts as active from the start of Write until OnSuccessfulWrite clears the
        /// pending flag, and also while the base state is Verify.
        /// </summary>
        private bool IsWriteSessionActive()
        {
            return _isWriteProcess || _writeSuccessNotificationPending || State == RfidReaderState.Verify;
        }

        /// <summary>
        /// Returns true when nothing was held. A held command is passed to base.InitializeReading;
        /// this method does not clear the held flag itself, while InitializeReadingImpl clears it
        /// when it runs outside a write. A held flag without a command clears both flags and
        /// returns false, so the caller skips starting.
        /// </summary>
        private bool RestoreSuppressedReadingInitialization(string reason)
        {
            if (!_readInitializationSuppressedDuringWrite)
                return true;

            var command = _readCommandSuppressedDuringWrite;
            if (command == null)
            {
                LogDiag(reason + " cannot restore read initialization suppressed during active write because command is missing. " + GetDiagState());
                _readInitializationSuppressedDuringWrite = false;
                _startReadingSuppressedDuringWrite = false;
                return false;
            }

            LogDiag($"{reason} restoring read initialization suppressed during active write. commandId={command.Id ?? "null"}, {GetDiagState()}");
            base.InitializeReading(command);
            return true;
        }

        /// <summary>
        /// Replays a StartReading held during a write, first re-applying any held read command;
        /// does nothing if no start was held.
        /// </summary>
        private void ResumeStartReadingSuppressedDuringWrite()
        {
            if (!_startReadingSuppressedDuringWrite)
                return;

            if (!RestoreSuppressedReadingInitialization("StopWriting"))
                return;

            _startReadingSuppressedDuringWrite = false;
            LogDiag("StopWriting resuming StartReading suppressed during active write. " + GetDiagState());
            base.StartReading();
        }

        /// <summary>
        /// Applies the command's filter when it has at most one non-empty filter; several filters
        /// abort the read. A tag found by ReadTagImpl is reported through OnSuccessfulRead, and
        /// exceptions give false.
        /// </summary>
        protected override bool ReadTag(RfidServiceReadCommand readCommand)
        {
            try
            {
                if (!TryApplySingleAccessFilter(readCommand?.Filters, "ReadTag", requireFilter: false, out _))
                    return false;
                var tag = ReadTagImpl(readCommand);
                if (tag == null)
                    return false;

                OnSuccessfulRead(tag);
                return true;
            }
            catch (Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// Single read: clears the queue, seeds _lastReadTag with the command id, replaces
        /// _readEvent and starts a read on all available antennas.
        /// </summary>
        protected override RfidServiceTag ReadTagImpl(RfidServiceReadCommand readCommand)
        {
            LogDiag("ReadTagImpl enter. commandId=" + (readCommand?.Id ?? "null") + ", " + GetDiagState());

            if (!EnsureReaderConnected())
            {
                LogDiag("ReadTagImpl aborted: reader not connected.");
                return null;
            }

            // Setup runs under the lock, so a callback cannot queue into the old buffer or signal
            // the event being replaced in between.
            lock (_sync)
            {
                ClearBufferedTags();
                InitializeReadTracking(readCommand);
                _readEvent?.Dispose();
                _readEvent = new ManualResetEvent(false);
            }

            var antennas = _helper.GetAvailableAntennas();
            _helper.TagAccessReadEvent(antennas);

            // Waits up to 800 ms. A timeout is not fatal, because data may already be merged in
            // _lastReadTag.
            var tagFound = _readEvent.WaitOne(800);
            // The first queued snapshot is preferred, then the merged tag. The result is returned
            // only if it holds a tag id or bank data, so the seeded tag with just a command id
            // gives null.
            var tag = ReadTagFromBuffer(readCommand) ?? _lastReadTag;
            LogDiag($"ReadTagImpl wait finished. signaled={tagFound}, tagFound={HasReadData(tag)}, tagId={tag?.TagId ?? "null"}");

            if (!HasReadData(tag))
                return null;

            return tag;
        }

        /// <summary>
        /// The session comes from the base ReadCommand when set, else from the command stored by
        /// InitializeReadingImpl, else 0.
        /// </summary>
        private void SetInventoryParams()
        {
            var session = ReadCommand?.Session ?? _activeReadCommand?.Session ?? 0;

            SetSingulationControl(session);
        }

        /// <summary>
        /// RSSI is shifted by 110 and clamped to 0..100. Example: peakRssi -60 gives 50, -5 gives
        /// 105 clamped to 100, and -130 gives 0. The command id follows the same base-then-active
        /// order as the session.
        /// </summary>
        private RfidServiceTag FormTagFromInfo(string tagId, int peakRssi, int memoryBankId, string memoryBankData, int antennaId, int pc)
        {
            var tag = new RfidServiceTag
            {
                CommandId = ReadCommand?.Id ?? _activeReadCommand?.Id ?? string.Empty,
                TagId = tagId,
                PC = pc.ToString(),
                RSSI = Math.Clamp(110 + peakRssi, 0, 100),
                AntennaId = antennaId
            };

            // Bank data goes to its bank's field. EPC bank data fills TagId only when the event
            // had no tag id, and an unknown bank id leaves all bank fields empty.
            switch (TryGetBankId(memoryBankId))
            {
                case RfidServiceBankId.ReservedMemory:
                    tag.RESERVEDData = memoryBankData;
                    break;
                case RfidServiceBankId.EpcMemory:
                    if (string.IsNullOrEmpty(tag.TagId))
                        tag.TagId = memoryBankData;
                    break;
                case RfidServiceBankId.TidMemory:
                    tag.TIDData = memoryBankData;
                    break;
                case RfidServiceBankId.UserMemory:
                    tag.USERData = memoryBankData;
                    break;
            }

            return tag;
        }

        /// <summary>
        /// Clears the merged tag and wakes any waiting single read before stopping access and
        /// purging tags, so a ReadTagImpl wait returns early. The filter is reset last.
        /// </summary>
        protected override void StopReadingTagImpl()
        {
            lock (_sync)
            {
                ResetReadTrackingState();
                _readEvent?.Set();
            }

            StopAccessNoThrow("StopReadingTagImpl");
            PurgeTagsNoThrow("StopReadingTagImpl");

            try
            {
                ResetFilter();
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Starts the continuous read stream; it is refused during a write. An exception is retried
        /// once, and only when it matches the recoverable reader-state pattern and the reader was
        /// reinitialized. Any other exception or a failed recovery ends with false.
        /// </summary>
        protected override bool StartInventoryImpl()
        {
            if (IsWriteSessionActive())
            {
                LogDiag("StartInventoryImpl ignored during active write. " + GetDiagState());
                return false;
            }

            for (var attempt = 1; attempt <= ReaderStartupAttemptCount; attempt++)
            {
                try
                {
                    if (!EnsureReaderConnected())
                    {
                        LogDiag("StartInventoryImpl aborted: reader not connected.");
                        return false;
                    }

                    SetInventoryParams();
                    if (!TryApplySingleAccessFilter(ReadCommand?.Filters, "StartInventoryImpl", requireFilter: false, out _))
                        return false;
                    var antennas = _helper.GetAvailableAntennas();
                    if (antennas == null || antennas.Length == 0)
                    {
                        LogDiag("StartInventoryImpl aborted: no available antennas.");
                        return false;
                    }

                    // Old snapshots are dropped before the stream starts, so the buffer holds only
                    // tags from this run.
                    ClearBufferedTags();
                    _helper.TagAccessReadEvent(antennas);
                    LogDiag("StartInventoryImpl started buffered read stream.");
                    return true;
                }
                catch (Exception e)
                {
                    // The retry happens only on the first attempt; on the second, a matching
                    // exception is logged and ends the call.
                    if (attempt < ReaderStartupAttemptCount && IsRecoverableZebraStateException(e) && RecoverReaderConnection("StartInventoryImpl", e))
                        continue;

                    Log.Write(e);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Records which extra banks are wanted. EPC alone, EPC+TID and EPC+TID+USER are accepted;
        /// any other mode clears both flags and returns false.
        /// </summary>
        protected override bool SetBankMode(RFIDTools.BankMode bankMode, RfidServiceReadCommand readCommand)
        {
            switch (bankMode)
            {
                case RFIDTools.BankMode.EpcTid:
                    _readingTID = true;
                    _readingUser = false;
                    return true;

                case RFIDTools.BankMode.Epc:
                    _readingTID = false;
                    _readingUser = false;
                    return true;

                case RFIDTools.BankMode.EpcTidUser:
                    _readingTID = true;
                    _readingUser = true;
                    return true;

                default:
                    _readingTID = false;
                    _readingUser = false;
                    return false;
            }
        }

        /// <summary>
        /// Takes the oldest snapshot under the lock; an empty queue gives null.
        /// </summary>
        protected override RfidServiceTag ReadTagFromBuffer(RfidServiceReadCommand readCommand)
        {
            lock (_sync)
            {
                if (_readTagsBuffer.Count == 0)
                    return null;

                return _readTagsBuffer.Dequeue();
            }
        }

        /// <summary>
        /// Clears ReadingLoopFlag before stopping the reader. Inventory and access stops tolerate
        /// stale reader state; then bank flags and queued snapshots are cleared and the filter is
        /// reset.
        /// </summary>
        protected override void StopInventoryImpl()
        {
            ReadingLoopFlag = false;
            StopInventoryNoThrow();
            StopAccessNoThrow("StopInventoryImpl");
            _readingTID = false;
            _readingUser = false;
            ClearBufferedTags();

            try
            {
                ResetFilter();
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// True only when the active write command has exactly one filter, on TID memory, with
        /// data. Unlike HasSingleTidFilter, empty filters count toward the length here.
        /// </summary>
        protected override bool IsOnlyTID()
        {
            var filters = _activeWriteCommand?.Filters;
            return filters?.Length == 1
                   && filters[0].BankId == RfidServiceBankId.TidMemory
                   && filters[0].Data != null
                   && filters[0].Data.Length > 0;
        }

        /// <summary>
        /// Stores the command, clears filter, write, lock, pre-filter and outcome state, and sets
        /// singulation to session 0 for the write.
        /// </summary>
        public override void InitializeWritingImpl(RfidServiceWriteCommand writeCommand)
        {
            LogDiag($"InitializeWritingImpl enter. commandId={writeCommand?.Id ?? "null"}, banks={writeCommand?.Banks?.Length ?? 0}, filters={writeCommand?.Filters?.Length ?? 0}, {GetDiagState()}");
            _activeWriteCommand = writeCommand;
            ResetWriteState();
            SetSingulationControl(0);
            LogDiag("InitializeWritingImpl exit. " + GetDiagState());
        }

        /// <summary>
        /// Returns an empty string on success, after which the success notification stays pending
        /// until OnSuccessfulWrite, and an error message otherwise. Exactly one non-empty filter is
        /// required. A whole-EPC write with no lock and a single TID filter takes the
        /// full-then-repair path. Every other write runs a retried write phase, an optional lock
        /// phase and, after a retryable failure, a verify read.
        /// </summary>
        protected override string Write(RfidServiceWriteCommand writeCommand, bool needLock)
        {
            LogDiag($"Write enter. commandId={writeCommand?.Id ?? "null"}, needLock={needLock}, banks={writeCommand?.Banks?.Length ?? 0}, {GetDiagState()}");

            if (writeCommand?.Banks == null || writeCommand.Banks.Length == 0)
                return "Write command has no banks";

            if (!TryApplySingleAccessFilter(writeCommand.Filters, "Write", requireFilter: true, out string filterError))
                return filterError;

            // Only the first bank carrying data is written; later banks in the command are
            // ignored.
            var bank = writeCommand.Banks.FirstOrDefault(x => x.Data != null && x.Data.Length > 0);
            if (bank.Data == null || bank.Data.Length == 0)
                return "Write bank has no data";
            LogDiag($"Write selected bank. bankId={bank.BankId}, offsetInWords={bank.OffsetInWords}, dataLength={bank.Data.Length}");

            try
            {
                var originalBankId = bank.BankId;
                var originalOffsetInWords = bank.OffsetInWords;
                var textData = RFIDTools.ServiceRfidUtils.GetHexStringFromBytes(bank.Data);
                // The expected EPC comes from the unmodified bank data, before TryConcatPCBits can
                // change the bank.
                var expectedTagIdSegment = GetExpectedWrittenEpcSegment(originalBankId, originalOffsetInWords, textData);
                _expectedWriteTagIdSegment = expectedTagIdSegment;
                _completeWriteOnExpectedEpcCallback = CanCompleteWriteOnExpectedEpcCallback(writeCommand, originalBankId, originalOffsetInWords, needLock, expectedTagIdSegment);

                // This path also needs the expected EPC length to be whole words, since repair
                // writes one four-character word at a time. Callback completion is switched off
                // because its own verify reads decide success.
                if (CanUseTidFullThenRepairEpcWrite(writeCommand, originalBankId, originalOffsetInWords, needLock, expectedTagIdSegment))
                {
                    _completeWriteOnExpectedEpcCallback = false;
                    _writeEvent?.Dispose();
                    _writeEvent = new ManualResetEvent(false);
                    _sawRetryableWriteFailure = false;
                    _isWriteProcess = true;

                    var fullThenRepairSuccess = WriteEpcFullThenRepairByTid(writeCommand, expectedTagIdSegment);
                    LogDiag($"Write full-then-repair by TID completed. success={fullThenRepairSuccess}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");

                    if (!fullThenRepairSuccess)
                        return GetWriteFailureMessage();

                    _writeSuccessNotificationPending = true;
                    LogDiag($"Write success notification pending after full-then-repair by TID. needLock={needLock}, {GetDiagState()}");
                    return string.Empty;
                }

                // TryConcatPCBits may adjust both the bank and its hex text, since both are passed
                // by ref; skipPcBits is derived from the adjusted bank.
                RFIDTools.ServiceRfidUtils.TryConcatPCBits(ref bank, ref textData);

                var skipPcBits = bank.BankId == RfidServiceBankId.EpcMemory && bank.OffsetInWords == 0;

                LogDiag($"Write prepared bank. originalBankId={originalBankId}, originalOffsetInWords={originalOffsetInWords}, preparedBankId={bank.BankId}, preparedOffsetInWords={bank.OffsetInWords}, textDataLength={textData.Length}, expectedTagIdSegment={expectedTagIdSegment ?? "null"}, completeWriteOnExpectedEpcCallback={_completeWriteOnExpectedEpcCallback}");
                _helper.FillWriteAccessParams((int)bank.BankId, bank.OffsetInWords, (long)writeCommand.AccessPassword, skipPcBits, textData);

                // A fresh event and a cleared retry flag are in place before _isWriteProcess turns
                // on, which is what makes the listener start routing events as write results.
                _writeEvent?.Dispose();
                _writeEvent = new ManualResetEvent(false);
                _sawRetryableWriteFailure = false;
                _isWriteProcess = true;

                // Without a lock, the physical stop after success is deferred to
                // OnSuccessfulWrite. With a lock, the write phase stops access itself before the
                // lock phase starts.
                RunWriteAccessPhase("write-phase", () =>
                {
                    _helper.TagAccessWriteEvent(_helper.GetAvailableAntennas());
                },
                retryRetryableFailures: true,
                deferStopAccessOnSuccess: !needLock);

                // The lock phase runs only after a confirmed write and is not retried; it uses the
                // prepared bank id and that bank's lock type. Phase outcomes are read from
                // _writeDone, not from the return value.
                if (needLock && _writeDone)
                {
                    var lockPrivilege = ToZebraLockPrivilege(bank.LockType);

                    LogDiag($"Write starting lock phase. bankId={bank.BankId}, lockType={bank.LockType}, lockPrivilege={lockPrivilege}, accessPasswordSet={writeCommand.AccessPassword != 0}");
                    _helper.FillLockAccessParams((long)writeCommand.AccessPassword, new[] { (int)bank.BankId }, new[] { lockPrivilege });
                    RunWriteAccessPhase("lock-phase", () =>
                    {
                        _helper.TagAccessLockEvent(_helper.GetAvailableAntennas());
                    },
                    retryRetryableFailures: false,
                    deferStopAccessOnSuccess: false);
                }

                // A write that ended unconfirmed gets one verify read by TID when
                // GetPostWriteVerifySkipReason allows it. A read showing the expected EPC turns
                // the result into success.
                if (!_writeDone)
                {
                    var verifySkipReason = GetPostWriteVerifySkipReason(writeCommand, originalBankId, originalOffsetInWords, needLock, expectedTagIdSegment);
                    if (verifySkipReason == null)
                    {
                        var verifiedEpc = ReadEpcByTidFilter(writeCommand, expectedTagIdSegment, "Write post-write verify", waitForExpected: true);
                        var verified = DoesTagMatchWrittenEpc(verifiedEpc, expectedTagIdSegment);
                        LogDiag($"Write post-write verify completed. success={verified}, actualEpc={verifiedEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");
                        if (verified)
                        {
                            _writeDone = true;
                            _writeAccessResult = "Success";
                        }
                    }
                    else
                    {
                        LogDiag($"Write post-write verify skipped. reason={verifySkipReason}, expectedTagIdSegment={expectedTagIdSegment ?? "null"}, originalBankId={originalBankId}, originalOffsetInWords={originalOffsetInWords}, needLock={needLock}, {GetDiagState()}");
                    }
                }

                if (!_writeDone)
                {
                    return GetWriteFailureMessage();
                }

                _writeSuccessNotificationPending = true;
                LogDiag($"Write success notification pending. needLock={needLock}, {GetDiagState()}");
                return string.Empty;
            }
            catch (Exception e)
            {
                Log.Write(e);
                return e.Message;
            }
            finally
            {
                // _isWriteProcess is cleared on every exit, including exceptions. A success still
                // keeps the session active through _writeSuccessNotificationPending.
                _isWriteProcess = false;
                LogDiag("Write exit. " + GetDiagState());
            }
        }

        private static int ToZebraLockPrivilege(RfidServiceLockPayload lockType)
        {
            return lockType == RfidServiceLockPayload.Permalock
                ? ZebraLockPrivilegePermaLock
                : ZebraLockPrivilegeReadWrite;
        }

        private static bool IsSuccessfulWriteResult(string writeAccessOperationResult)
        {
            return string.Equals(writeAccessOperationResult, "Success", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Exact, case-insensitive names of access results that may succeed on another attempt,
        /// plus the internal SuccessEpcMismatch used when a reported success left the wrong EPC.
        /// The callback treats any other non-empty, non-success result as terminal.
        /// </summary>
        private static bool IsRetryableWriteResult(string writeAccessOperationResult)
        {
            return string.Equals(writeAccessOperationResult, "AccessNoResponseFromTag", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "AccessReaderNonSpecificError", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "AccessCriteriaNotMatchingError", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "AccessOlioTimeoutError", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "AccessRadioDwellTimeoutError", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "AccessRegulatoryTimeoutError", StringComparison.OrdinalIgnoreCase)
                || string.Equals(writeAccessOperationResult, "SuccessEpcMismatch", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gives an expected EPC only for a write starting at EPC word 0. It first reads the text
        /// as CRC word, PC word, then EPC. It then reads it as PC word, then EPC. If neither fits,
        /// it falls back to the whole text. Example: 3000 followed by 24 hex characters succeeds on
        /// the second try with a 6-word EPC whenever the first try finds no fitting length.
        /// </summary>
        private static string GetExpectedWrittenEpcSegment(RfidServiceBankId bankId, int offsetInWords, string textData)
        {
            if (bankId != RfidServiceBankId.EpcMemory
                || offsetInWords != 0
                || string.IsNullOrEmpty(textData))
            {
                return null;
            }

            if (TryGetEpcSegmentFromPcWord(textData, pcOffsetChars: HexCharsPerEpcCrcWord, out string crcEpcSegment))
                return crcEpcSegment;

            if (TryGetEpcSegmentFromPcWord(textData, pcOffsetChars: 0, out string epcSegment))
                return epcSegment;

            return textData;
        }

        /// <summary>
        /// The EPC length comes from the top five bits of the PC word, counted in 16-bit words. A
        /// zero length, non-hex PC text, or text shorter than the declared EPC gives false.
        /// </summary>
        private static bool TryGetEpcSegmentFromPcWord(string textData, int pcOffsetChars, out string epcSegment)
        {
            epcSegment = null;

            if (string.IsNullOrEmpty(textData)
                || textData.Length < pcOffsetChars + HexCharsPerEpcPcWord)
            {
                return false;
            }

            if (!ushort.TryParse(textData.Substring(pcOffsetChars, HexCharsPerEpcPcWord), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var pc))
                return false;

            // Example: PC 3000 hex shifted right by 11 gives 6 words, so 24 hex characters are
            // taken right after the PC word.
            var epcWordCount = (pc >> 11) & 0x1F;
            var epcCharCount = epcWordCount * HexCharsPerEpcWord;
            var epcStartOffset = pcOffsetChars + HexCharsPerEpcPcWord;

            if (epcCharCount <= 0 || textData.Length < epcStartOffset + epcCharCount)
                return false;

            epcSegment = textData.Substring(epcStartOffset, epcCharCount);
            return true;
        }

        /// <summary>
        /// Returns null when the verify read may run, otherwise the first reason it may not. The
        /// write must be an unlocked whole-EPC write with a known target. It must have seen a
        /// retryable failure, have no locked or terminal result, and use a single TID filter.
        /// </summary>
        private string GetPostWriteVerifySkipReason(RfidServiceWriteCommand writeCommand, RfidServiceBankId bankId, int offsetInWords, bool needLock, string expectedTagIdSegment)
        {
            if (needLock)
                return "lock-required";

            if (bankId != RfidServiceBankId.EpcMemory)
                return "not-epc-bank";

            if (offsetInWords != 0)
                return "not-full-epc-write";

            if (string.IsNullOrEmpty(expectedTagIdSegment))
                return "missing-expected-epc";

            if (!_sawRetryableWriteFailure)
                return "no-retryable-write-failure";

            if (_writeLockedError)
                return "locked-error";

            if (_writeTerminalFailure)
                return "terminal-failure";

            if (!HasSingleTidFilter(writeCommand?.Filters))
                return "no-single-tid-filter";

            return null;
        }

        /// <summary>
        /// Counts only filters with data, so an empty filter next to a TID filter still qualifies.
        /// </summary>
        private static bool HasSingleTidFilter(RfidServiceFilter[] filters)
        {
            var effective = filters?.Where(HasFilterData).ToArray() ?? Array.Empty<RfidServiceFilter>();
            return effective.Length == 1
                && effective[0].BankId == RfidServiceBankId.TidMemory;
        }

        /// <summary>
        /// Same conditions as CanUseTidFullThenRepairEpcWrite except the whole-word length check.
        /// </summary>
        private static bool CanCompleteWriteOnExpectedEpcCallback(
            RfidServiceWriteCommand writeCommand,
            RfidServiceBankId bankId,
            int offsetInWords,
            bool needLock,
            string expectedTagIdSegment)
        {
            return !needLock
                && bankId == RfidServiceBankId.EpcMemory
                && offsetInWords == 0
                && !string.IsNullOrEmpty(expectedTagIdSegment)
                && HasSingleTidFilter(writeCommand?.Filters);
        }

        /// <summary>
        /// Adds the whole-word check to the callback-completion conditions, since
        /// RepairEpcWordsFromCurrent slices the EPC into four-character words. Example: a
        /// 26-character EPC is refused.
        /// </summary>
        private static bool CanUseTidFullThenRepairEpcWrite(
            RfidServiceWriteCommand writeCommand,
            RfidServiceBankId bankId,
            int offsetInWords,
            bool needLock,
            string expectedTagIdSegment)
        {
            return !needLock
                && bankId == RfidServiceBankId.EpcMemory
                && offsetInWords == 0
                && !string.IsNullOrEmpty(expectedTagIdSegment)
                && expectedTagIdSegment.Length % HexCharsPerEpcWord == 0
                && HasSingleTidFilter(writeCommand?.Filters);
        }

        /// <summary>
        /// Tries one full write, verifies it by TID, and on mismatch rewrites only the words that
        /// differ. The EPC used for the comparison comes from the full-write verify when its length
        /// matches, or else from a fresh read.
        /// </summary>
        private bool WriteEpcFullThenRepairByTid(RfidServiceWriteCommand writeCommand, string expectedTagIdSegment)
        {
            LogDiag("Write full-then-repair by TID enter. expectedTagIdSegment=" + expectedTagIdSegment + ", " + GetDiagState());

            string currentEpc = null;
            // True here means the full write did not fail terminally. Its verify may stop early
            // after three identical wrong reads, which saves waiting out the whole verify window.
            if (TryWriteFullEpcOnceByTid(writeCommand, expectedTagIdSegment))
            {
                var fullWriteEpc = ReadEpcByTidFilter(writeCommand, expectedTagIdSegment, "Write full-then-repair full-write verify", waitForExpected: true, stopOnStableMismatch: true);
                var fullWriteSucceeded = DoesTagMatchWrittenEpc(fullWriteEpc, expectedTagIdSegment);
                LogDiag($"Write full-then-repair full-write verify completed. success={fullWriteSucceeded}, actualEpc={fullWriteEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");

                if (fullWriteSucceeded)
                {
                    _writeDone = true;
                    _writeAccessResult = "Success";
                    return true;
                }

                if (IsComparableEpc(fullWriteEpc, expectedTagIdSegment))
                    currentEpc = fullWriteEpc;

                LogDiag("Write full-then-repair full-write did not verify; starting word repair. actualEpc=" + (fullWriteEpc ?? "null") + ", expectedTagIdSegment=" + expectedTagIdSegment);
            }
            else
            {
                LogDiag($"Write full-then-repair full-write did not complete cleanly; starting word repair after TID pre-read. result={_writeAccessResult ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");
            }

            // A pre-read is made both when the full write failed and when its verify returned an
            // EPC of the wrong length or nothing.
            if (!IsComparableEpc(currentEpc, expectedTagIdSegment))
            {
                currentEpc = ReadEpcByTidFilter(writeCommand, expectedTagIdSegment, "Write full-then-repair repair pre-read", waitForExpected: false);
            }

            if (!IsComparableEpc(currentEpc, expectedTagIdSegment))
            {
                LogDiag("Write full-then-repair by TID cannot diff current EPC; falling back to all-word staged write. currentEpc=" + (currentEpc ?? "null") + ", expectedTagIdSegment=" + expectedTagIdSegment);
                // A '?' never equals a hex digit, so every word is rewritten. Example: a
                // 24-character target gives six single-word writes.
                currentEpc = new string('?', expectedTagIdSegment.Length);
            }
            else
            {
                LogDiag("Write full-then-repair repair pre-read completed. currentEpc=" + currentEpc + ", expectedTagIdSegment=" + expectedTagIdSegment);
            }

            return RepairEpcWordsFromCurrent(writeCommand, currentEpc, expectedTagIdSegment);
        }

        /// <summary>
        /// Writes each differing word in order and stops at the first failure. Example: current
        /// 1111 2222 3333 and expected 1111 AAAA 3333 write one word, at EPC index 1. Outcome flags
        /// are cleared before the final verify so it starts from a clean state.
        /// </summary>
        private bool RepairEpcWordsFromCurrent(RfidServiceWriteCommand writeCommand, string currentEpc, string expectedTagIdSegment)
        {
            int expectedWordCount = expectedTagIdSegment.Length / HexCharsPerEpcWord;
            int writeCount = 0;

            for (int epcWordIndex = 0; epcWordIndex < expectedWordCount; epcWordIndex++)
            {
                var expectedWord = expectedTagIdSegment.Substring(epcWordIndex * HexCharsPerEpcWord, HexCharsPerEpcWord);
                var currentWord = currentEpc.Substring(epcWordIndex * HexCharsPerEpcWord, HexCharsPerEpcWord);
                if (string.Equals(currentWord, expectedWord, StringComparison.OrdinalIgnoreCase))
                    continue;

                writeCount++;
                if (!WriteSingleEpcWordByTid(writeCommand, epcWordIndex, expectedWord, expectedTagIdSegment))
                    return false;
            }

            LogDiag($"Write full-then-repair repair stages completed. writeCount={writeCount}, expectedTagIdSegment={expectedTagIdSegment}");

            _writeDone = false;
            _writeLockedError = false;
            _writeTerminalFailure = false;
            _writeAccessResult = null;
            var verifiedEpc = ReadEpcByTidFilter(writeCommand, expectedTagIdSegment, "Write full-then-repair final verify", waitForExpected: true);
            var verified = DoesTagMatchWrittenEpc(verifiedEpc, expectedTagIdSegment);
            LogDiag($"Write full-then-repair final verify completed. success={verified}, actualEpc={verifiedEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");

            // Recovery runs only when the final verify saw no tag at all; a wrong EPC is reported
            // as a mismatch without retrying.
            if (!verified && string.IsNullOrEmpty(verifiedEpc))
            {
                verifiedEpc = RecoverFinalVerifyByTid(writeCommand, expectedTagIdSegment);
                verified = DoesTagMatchWrittenEpc(verifiedEpc, expectedTagIdSegment);
                LogDiag($"Write full-then-repair final verify recovery completed. success={verified}, actualEpc={verifiedEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");
            }

            if (verified)
            {
                _writeDone = true;
                _writeAccessResult = "Success";
                return true;
            }

            // A failed final verify is reported as SuccessEpcMismatch, which
            // GetWriteFailureMessage puts into its text.
            _writeAccessResult = "SuccessEpcMismatch";
            return false;
        }

        /// <summary>
        /// Equal length is required because repair compares words at the same positions in both
        /// strings.
        /// </summary>
        private static bool IsComparableEpc(string currentEpc, string expectedTagIdSegment)
        {
            return !string.IsNullOrEmpty(currentEpc)
                && !string.IsNullOrEmpty(expectedTagIdSegment)
                && currentEpc.Length == expectedTagIdSegment.Length;
        }

        /// <summary>
        /// One write of the whole bank, including its PC bits, bracketed by access stops. It
        /// returns false only for a filter error, a failed start, a locked tag or a terminal
        /// result. Other non-success results still go on to verification.
        /// </summary>
        private bool TryWriteFullEpcOnceByTid(RfidServiceWriteCommand writeCommand, string expectedTagIdSegment)
        {
            var bank = writeCommand.Banks.FirstOrDefault(x => x.Data != null && x.Data.Length > 0);
            var textData = RFIDTools.ServiceRfidUtils.GetHexStringFromBytes(bank.Data);
            RFIDTools.ServiceRfidUtils.TryConcatPCBits(ref bank, ref textData);
            var skipPcBits = bank.BankId == RfidServiceBankId.EpcMemory && bank.OffsetInWords == 0;

            const string operationName = "full-then-repair-full-write";
            LogDiag($"Write full-then-repair full-write begin. bankId={bank.BankId}, offsetInWords={bank.OffsetInWords}, skipPcBits={skipPcBits}, textDataLength={textData.Length}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");

            StopAccessAndDelay($"Write {operationName} before stage");
            if (!TryApplySingleAccessFilter(writeCommand.Filters, "Write " + operationName, requireFilter: true, out string filterError))
            {
                _writeAccessResult = filterError;
                _writeTerminalFailure = true;
                return false;
            }

            try
            {
                _helper.ResetWriteAccessParams();
                _helper.FillWriteAccessParams((int)bank.BankId, bank.OffsetInWords, (long)writeCommand.AccessPassword, skipPcBits, textData);

                ResetCurrentWriteAttempt();
                if (!TryStartWriteAccess(operationName, 1, () =>
                {
                    _helper.TagAccessWriteEvent(_helper.GetAvailableAntennas());
                }))
                {
                    return false;
                }

                // This single attempt waits up to 1.5 s, the same as one write-phase attempt.
                var deadline = DateTime.UtcNow.AddMilliseconds(1500);
                WaitForWriteAccessResult(operationName, 1, deadline, WriteAccessWaitMs);

                LogDiag($"Write full-then-repair full-write wait completed. writeDone={_writeDone}, writeLockedError={_writeLockedError}, writeTerminalFailure={_writeTerminalFailure}, writeAccessResult={_writeAccessResult ?? "null"}");

                if (_writeLockedError || _writeTerminalFailure)
                    return false;

                if (!string.IsNullOrEmpty(_writeAccessResult)
                    && !IsRetryableWriteResult(_writeAccessResult)
                    && !IsSuccessfulWriteResult(_writeAccessResult))
                {
                    LogDiag("Write full-then-repair full-write continuing to verify despite non-success result. writeAccessResult=" + _writeAccessResult);
                }

                return true;
            }
            finally
            {
                StopAccessAndDelay($"Write {operationName} after stage");
            }
        }

        /// <summary>
        /// Writes one word of the target EPC by TID. Unlike the full write, any result that is
        /// neither success nor retryable fails the repair here.
        /// </summary>
        private bool WriteSingleEpcWordByTid(RfidServiceWriteCommand writeCommand, int epcWordIndex, string targetWord, string expectedTagIdSegment)
        {
            // EPC data starts at word 2, after the CRC and PC words, so index 3 writes offset 5.
            // PC bits are not skipped because the write does not start at word 0.
            int offsetInWords = 2 + epcWordIndex;
            var operationName = $"repair-word-offset-{offsetInWords}";
            LogDiag($"Write repair stage begin. offsetWords={offsetInWords}, epcWordIndex={epcWordIndex}, payloadHex={targetWord}, expectedTagIdSegment={expectedTagIdSegment}, {GetDiagState()}");

            StopAccessAndDelay($"Write {operationName} before stage");
            if (!TryApplySingleAccessFilter(writeCommand.Filters, "Write " + operationName, requireFilter: true, out string filterError))
            {
                _writeAccessResult = filterError;
                _writeTerminalFailure = true;
                return false;
            }

            try
            {
                _helper.ResetWriteAccessParams();
                _helper.FillWriteAccessParams((int)RfidServiceBankId.EpcMemory, offsetInWords, (long)writeCommand.AccessPassword, false, targetWord);

                ResetCurrentWriteAttempt();
                if (!TryStartWriteAccess(operationName, 1, () =>
                {
                    _helper.TagAccessWriteEvent(_helper.GetAvailableAntennas());
                }))
                {
                    return false;
                }

                var deadline = DateTime.UtcNow.AddMilliseconds(WriteSingleWordAccessWaitMs);
                WaitForWriteAccessResult(operationName, 1, deadline, WriteSingleWordAccessWaitMs);

                LogDiag($"Write repair stage wait completed. offsetWords={offsetInWords}, writeDone={_writeDone}, writeLockedError={_writeLockedError}, writeTerminalFailure={_writeTerminalFailure}, writeAccessResult={_writeAccessResult ?? "null"}");

                if (_writeLockedError || _writeTerminalFailure)
                    return false;

                if (!string.IsNullOrEmpty(_writeAccessResult)
                    && !IsRetryableWriteResult(_writeAccessResult)
                    && !IsSuccessfulWriteResult(_writeAccessResult))
                {
                    _writeTerminalFailure = true;
                    return false;
                }

                return true;
            }
            finally
            {
                StopAccessAndDelay($"Write {operationName} after stage");
            }
        }

        /// <summary>
        /// Up to two extra verify reads, each after a 250 ms pause. The first non-empty EPC is
        /// returned whether or not it matches, and null when both reads see nothing.
        /// </summary>
        private string RecoverFinalVerifyByTid(RfidServiceWriteCommand writeCommand, string expectedTagIdSegment)
        {
            for (int attempt = 1; attempt <= WriteFinalVerifyRecoveryAttemptCount; attempt++)
            {
                StopAccessAndDelay($"Write full-then-repair final verify recovery before attempt {attempt}", WriteFinalVerifyRecoveryDelayMs);
                var verifiedEpc = ReadEpcByTidFilter(writeCommand, expectedTagIdSegment, $"Write full-then-repair final verify recovery attempt {attempt}", waitForExpected: true);
                var verified = DoesTagMatchWrittenEpc(verifiedEpc, expectedTagIdSegment);
                LogDiag($"Write full-then-repair final verify recovery attempt completed. attempt={attempt}, success={verified}, actualEpc={verifiedEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}");
                if (verified)
                    return verifiedEpc;

                if (!string.IsNullOrEmpty(verifiedEpc))
                    return verifiedEpc;
            }

            return null;
        }

        /// <summary>
        /// Reads EPC memory of the tag selected by the command's single filter and returns a tag
        /// id. With waitForExpected false, the first id seen is returned. With true, it polls until
        /// the expected EPC appears or the deadline passes, then returns the last id seen. With
        /// stopOnStableMismatch, it also stops after three identical wrong ids.
        /// </summary>
        private string ReadEpcByTidFilter(RfidServiceWriteCommand writeCommand, string expectedTagIdSegment, string operationName, bool waitForExpected = false, bool stopOnStableMismatch = false)
        {
            // The write outcome fields are saved here and restored in finally, so a verify read
            // leaves them as they were.
            var previousWriteDone = _writeDone;
            var previousWriteLockedError = _writeLockedError;
            var previousWriteTerminalFailure = _writeTerminalFailure;
            var previousWriteAccessResult = _writeAccessResult;
            string lastTagId = null;
            string stableMismatchTagId = null;
            int stableMismatchCount = 0;
            LogDiag($"{operationName} enter. expectedTagIdSegment={expectedTagIdSegment}, waitForExpected={waitForExpected}, stopOnStableMismatch={stopOnStableMismatch}, {GetDiagState()}");

            try
            {
                if (!EnsureReaderConnected())
                {
                    LogDiag(operationName + " aborted: reader not connected.");
                    return null;
                }

                if (!TryApplySingleAccessFilter(writeCommand.Filters, operationName, requireFilter: true, out string filterError))
                {
                    LogDiag(operationName + " aborted: " + filterError);
                    return null;
                }

                lock (_sync)
                {
                    ClearBufferedTags();
                    ResetReadTrackingState();
                    _readEvent?.Dispose();
                    _readEvent = new ManualResetEvent(false);
                }

                var antennas = _helper.GetAvailableAntennas();
                if (antennas == null || antennas.Length == 0)
                {
                    LogDiag(operationName + " aborted: no available antennas.");
                    return null;
                }

                // The read length in words is at least 8, or the EPC words plus 2 for CRC and PC.
                // Example: a 24-character EPC is 6 words, giving 8; a 32-character EPC gives 10.
                int epcTagReadLength = Math.Max(8, (expectedTagIdSegment.Length / HexCharsPerEpcWord) + 2);
                _helper.ResetReadAccessParams();
                _helper.FillReadAccessParams((int)RfidServiceBankId.EpcMemory, 0, epcTagReadLength, (long)writeCommand.AccessPassword);

                // Set just before reading starts, so the listener sends these events to
                // UpdateReadTag instead of the write branch.
                _isWriteVerifyProcess = true;
                _helper.TagAccessReadEvent(antennas);

                DateTime verifyDeadline = DateTime.UtcNow.AddMilliseconds(WriteVerifyTotalWaitMs);
                const int verifyReadWaitMs = WriteVerifyReadWaitMs;

                while (DateTime.UtcNow < verifyDeadline)
                {
                    // Each slice waits at most 500 ms and never past the deadline, with a 1 ms
                    // floor.
                    int waitMs = Math.Min(verifyReadWaitMs, (int)Math.Max(1, (verifyDeadline - DateTime.UtcNow).TotalMilliseconds));
                    var signaled = _readEvent.WaitOne(waitMs);
                    var tag = ReadTagFromBuffer(null);
                    var currentEpc = tag?.TagId;
                    var matched = DoesTagMatchWrittenEpc(currentEpc, expectedTagIdSegment);
                    LogDiag($"{operationName} read wait finished. signaled={signaled}, waitedMs={waitMs}, tagFound={HasReadData(tag)}, tagId={currentEpc ?? "null"}, expectedTagIdSegment={expectedTagIdSegment}, matched={matched}, waitForExpected={waitForExpected}, stopOnStableMismatch={stopOnStableMismatch}");

                    // An empty read leaves lastTagId untouched and breaks any mismatch run.
                    if (!string.IsNullOrEmpty(currentEpc))
                    {
                        lastTagId = currentEpc;
                        if (!waitForExpected || matched)
                        {
                            return currentEpc;
                        }

                        // Example: reads A, A, A return A on the third read. Reads A, B, B restart
                        // the count at B and reach only 2.
                        if (stopOnStableMismatch)
                        {
                            if (string.Equals(stableMismatchTagId, currentEpc, StringComparison.OrdinalIgnoreCase))
                            {
                                stableMismatchCount++;
                            }
                            else
                            {
                                stableMismatchTagId = currentEpc;
                                stableMismatchCount = 1;
                            }

                            if (stableMismatchCount >= FullWriteStableMismatchReadCount)
                            {
                                LogDiag($"{operationName} stopped early after stable mismatch. stableMismatchCount={stableMismatchCount}, tagId={currentEpc}, expectedTagIdSegment={expectedTagIdSegment}");
                                return currentEpc;
                            }
                        }

                        // The tag is still readable, but does not have the expected EPC yet.
                        // Give the writer a short window and clear queued mismatches so we don't re-report old data.
                        Thread.Sleep(Math.Min(100, (int)Math.Max(1, (verifyDeadline - DateTime.UtcNow).TotalMilliseconds)));
                    }
                    else
                    {
                        stableMismatchTagId = null;
                        stableMismatchCount = 0;
                    }

                    // Clears the merged tag and resets the event after each slice, so the next
                    // slice waits for a new callback.
                    lock (_sync)
                    {
                        ResetReadTrackingState();
                        _readEvent.Reset();
                    }
                }

                LogDiag($"{operationName} timed out. expectedTagIdSegment={expectedTagIdSegment}, lastTagId={lastTagId ?? "null"}, waitForExpected={waitForExpected}, stopOnStableMismatch={stopOnStableMismatch}");
                return lastTagId;
            }
            catch (Exception e)
            {
                Log.Write(e);
                return null;
            }
            finally
            {
                // Stops access first, then drops the verify flag and restores the saved outcome,
                // then clears read params and the filter; a failure in that last step is only
                // logged.
                StopAccessAndDelay(operationName);
                _isWriteVerifyProcess = false;
                _writeDone = previousWriteDone;
                _writeLockedError = previousWriteLockedError;
                _writeTerminalFailure = previousWriteTerminalFailure;
                _writeAccessResult = previousWriteAccessResult;

                try
                {
                    _helper.ResetReadAccessParams();
                    ResetFilter();
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
            }
        }

        /// <summary>
        /// An exact match ignoring case. An empty value on either side never matches, so a null
        /// expected segment cannot pass.
        /// </summary>
        private static bool DoesTagMatchWrittenEpc(string tagId, string expectedTagIdSegment)
        {
            return !string.IsNullOrEmpty(tagId)
                   && !string.IsNullOrEmpty(expectedTagIdSegment)
                   && string.Equals(tagId, expectedTagIdSegment, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A locked-tag error takes precedence over the result text; with neither, a generic
        /// message is returned.
        /// </summary>
        private string GetWriteFailureMessage()
        {
            if (_writeLockedError)
                return "Tag is protected for writing";

            if (!string.IsNullOrEmpty(_writeAccessResult))
                return "Write operation failed: " + _writeAccessResult;

            return "Write operation failed";
        }

        /// <summary>
        /// Retries within 5 attempts and 15 s. Each attempt stops access and pauses, resets the
        /// outcome, starts access and waits. A locked or terminal outcome ends with false. So do a
        /// phase without retries and a non-retryable result. A timeout with no result, or a
        /// retryable result, tries again.
        /// </summary>
        private bool RunWriteAccessPhase(string phaseName, Action startAccess, bool retryRetryableFailures, bool deferStopAccessOnSuccess)
        {
            const int maxAttempts = WriteAccessMaxAttemptCount;

            var stopAt = DateTime.UtcNow.AddMilliseconds(WriteAccessTotalWaitMs);

            for (int attempt = 1; attempt <= maxAttempts && DateTime.UtcNow < stopAt; attempt++)
            {
                StopAccessAndDelay($"Write {phaseName} before attempt {attempt}");
                ResetCurrentWriteAttempt();

                LogDiag($"Write {phaseName} attempt begin. attempt={attempt}, retryRetryableFailures={retryRetryableFailures}, {GetDiagState()}");
                if (!TryStartWriteAccess(phaseName, attempt, startAccess))
                    return false;

                WaitForWriteAccessResult(phaseName, attempt, stopAt);

                // On success access is stopped now, or left running for OnSuccessfulWrite when the
                // stop is deferred.
                if (_writeDone)
                {
                    if (deferStopAccessOnSuccess)
                    {
                        _writeAccessStopPendingAfterSuccess = true;
                        LogDiag($"Write {phaseName} deferring physical StopAccess after successful attempt. attempt={attempt}, {GetDiagState()}");
                    }
                    else
                    {
                        StopAccessNoThrow($"Write {phaseName} after successful attempt {attempt}");
                    }
                    return true;
                }

                if (_writeLockedError || _writeTerminalFailure)
                {
                    StopAccessAndDelay($"Write {phaseName} after terminal attempt {attempt}");
                    return false;
                }

                if (!retryRetryableFailures)
                {
                    StopAccessAndDelay($"Write {phaseName} after non-retry attempt {attempt}");
                    return false;
                }

                // Reached only in retrying phases; a timeout leaves the result null and so falls
                // through to another attempt.
                if (!string.IsNullOrEmpty(_writeAccessResult) && !IsRetryableWriteResult(_writeAccessResult))
                {
                    StopAccessAndDelay($"Write {phaseName} after non-retryable attempt {attempt}");
                    return false;
                }

                // After the last attempt access is stopped here; otherwise the next attempt's own
                // opening stop does it.
                if (attempt >= maxAttempts || DateTime.UtcNow >= stopAt)
                {
                    StopAccessAndDelay($"Write {phaseName} after exhausted attempt {attempt}");
                }
                else
                {
                    LogDiag($"Write {phaseName} retrying after stopped access. attempt={attempt}, result={_writeAccessResult ?? "null"}, remainingMs={(int)Math.Max(0, (stopAt - DateTime.UtcNow).TotalMilliseconds)}");
                }
            }

            LogDiag($"Write {phaseName} attempts exhausted. result={_writeAccessResult ?? "null"}, {GetDiagState()}");
            return false;
        }

        /// <summary>
        /// A throw from starting access is recorded as a terminal failure with its message, so the
        /// phase does not retry.
        /// </summary>
        private bool TryStartWriteAccess(string phaseName, int attempt, Action startAccess)
        {
            try
            {
                startAccess();
                return true;
            }
            catch (Exception e)
            {
                Log.Write(e);
                _writeTerminalFailure = true;
                _writeAccessResult = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The event is reset first, so a signal left from an earlier attempt does not end this
        /// attempt's wait at once.
        /// </summary>
        private void ResetCurrentWriteAttempt()
        {
            _writeEvent?.Reset();
            _writeDone = false;
            _writeLockedError = false;
            _writeTerminalFailure = false;
            _writeAccessResult = null;
        }

        /// <summary>
        /// Waits for the smaller of the limit and the time left before stopAt. Example: a 1500 ms
        /// limit with 900 ms left waits 900 ms. Returns whether the event was signaled.
        /// </summary>
        private bool WaitForWriteAccessResult(string phaseName, int attempt, DateTime stopAt, int waitLimitMs = WriteAccessWaitMs)
        {
            var timeout = (int)Math.Max(0, (stopAt - DateTime.UtcNow).TotalMilliseconds);
            var waitMs = Math.Min(waitLimitMs, timeout);

            var signaled = _writeEvent.WaitOne(waitMs);
            LogDiag($"Write {phaseName} wait finished. attempt={attempt}, signaled={signaled}, waitedMs={waitMs}, waitLimitMs={waitLimitMs}, writeDone={_writeDone}, writeLockedError={_writeLockedError}, writeTerminalFailure={_writeTerminalFailure}, writeAccessResult={_writeAccessResult ?? "null"}");

            // A result string with no signal means a non-terminal event arrived, so 500 ms more
            // are allowed in case a final outcome follows.
            if (!signaled && !_writeDone && !string.IsNullOrEmpty(_writeAccessResult))
            {
                signaled = _writeEvent.WaitOne(WriteAccessNonTerminalGraceMs);
                LogDiag($"Write {phaseName} grace wait finished. attempt={attempt}, signaled={signaled}, waitedMs={WriteAccessNonTerminalGraceMs}, writeDone={_writeDone}, writeLockedError={_writeLockedError}, writeTerminalFailure={_writeTerminalFailure}, writeAccessResult={_writeAccessResult ?? "null"}");
            }

            return signaled;
        }

        /// <summary>
        /// Ignored only for an in-flight write or a pending success, not for the base Verify state.
        /// </summary>
        public override void StopReading()
        {
            if (_isWriteProcess || _writeSuccessNotificationPending)
            {
                LogDiag("StopReading ignored during active write. " + GetDiagState());
                return;
            }

            base.StopReading();
        }

        /// <summary>
        /// Ignored during an active write. Afterwards the base stop runs, then a held TurnOff or a
        /// held reading is carried out.
        /// </summary>
        public override void StopWriting()
        {
            if (_isWriteProcess || _writeSuccessNotificationPending)
            {
                LogDiag("StopWriting ignored during active write. " + GetDiagState());
                return;
            }

            // Read before the base call because it depends on _writeDone, which StopWritingImpl
            // clears. When a successful write left a held read command, replay is skipped here.
            var successfulWriteCleanupActive = _writeDone && _readInitializationSuppressedDuringWrite;
            base.StopWriting();

            if (_turnOffRequestedDuringWrite)
            {
                CompleteTurnOffRequestedDuringWrite("StopWriting");
                return;
            }

            if (successfulWriteCleanupActive)
                return;

            ResumeStartReadingSuppressedDuringWrite();
        }

        /// <summary>
        /// The base notification runs first. The cleanup in finally runs even if it throws: stop
        /// deferred access, end the pending state, stop writing, then turn off if requested.
        /// Otherwise it restores a held read command and restarts reading if a start was held too.
        /// </summary>
        protected override void OnSuccessfulWrite(RfidCommand command, params RfidTag[] tags)
        {
            try
            {
                LogDiag("OnSuccessfulWrite before base. commandId=" + (command?.Id ?? "null") + ", " + GetDiagState());
                base.OnSuccessfulWrite(command, tags);
            }
            finally
            {
                StopSuccessfulWriteAccessIfPending("OnSuccessfulWrite");
                _writeSuccessNotificationPending = false;
                base.StopWriting();

                LogDiag("OnSuccessfulWrite after cleanup. commandId=" + (command?.Id ?? "null") + ", " + GetDiagState());

                if (_turnOffRequestedDuringWrite)
                {
                    CompleteTurnOffRequestedDuringWrite("OnSuccessfulWrite");
                }
                else if (_readInitializationSuppressedDuringWrite)
                {
                    var readingResumeRequested = _startReadingSuppressedDuringWrite;
                    var restored = RestoreSuppressedReadingInitialization("OnSuccessfulWrite");
                    if (restored && readingResumeRequested)
                    {
                        _startReadingSuppressedDuringWrite = false;
                        LogDiag("OnSuccessfulWrite resuming StartReading suppressed during active write. " + GetDiagState());
                        base.StartReading();
                    }
                }
                else
                {
                    ResumeStartReadingSuppressedDuringWrite();
                }
            }
        }

        /// <summary>
        /// Runs the deferred StopAccess once; the flag is cleared first, so a second call does
        /// nothing.
        /// </summary>
        private void StopSuccessfulWriteAccessIfPending(string reason)
        {
            if (!_writeAccessStopPendingAfterSuccess)
                return;

            _writeAccessStopPendingAfterSuccess = false;
            LogDiag(reason + " stopping access after successful write. " + GetDiagState());
            StopAccessAndDelay(reason);
        }

        /// <summary>
        /// Clears the held request before calling base.TurnOff, so a TurnOn after this point is not
        /// affected by it.
        /// </summary>
        private void CompleteTurnOffRequestedDuringWrite(string reason)
        {
            _turnOffRequestedDuringWrite = false;
            LogDiag(reason + " completing TurnOff requested during write. " + GetDiagState());
            base.TurnOff();
        }

        /// <summary>
        /// Signals _writeEvent to release any waiting write, then clears filter, write and lock
        /// params and all outcome fields. It leaves _writeSuccessNotificationPending and the held
        /// read and turn-off flags to their callers.
        /// </summary>
        protected override void StopWritingImpl()
        {
            try
            {
                _writeEvent?.Set();
                ResetFilter();
                _helper.ResetWriteAccessParams();
                _helper.ResetLockAccessParams();
                _writeDone = false;
                _writeLockedError = false;
                _writeTerminalFailure = false;
                _sawRetryableWriteFailure = false;
                _writeAccessResult = null;
                _expectedWriteTagIdSegment = null;
                _completeWriteOnExpectedEpcCallback = false;
                _writeAccessStopPendingAfterSuccess = false;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Availability means Initialize succeeds with an empty argument; exceptions give false.
        /// </summary>
        public override bool IsRfidAvailable()
        {
            try
            {
                return Initialize(string.Empty);
            }
            catch (Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// Resets the filter first on every call, so a filter from an earlier operation is not
        /// reused. Filters without data are ignored. If none remain, the call succeeds unless a
        /// filter is required. Exactly one is applied.
        /// </summary>
        private bool TryApplySingleAccessFilter(RfidServiceFilter[] filters, string operationName, bool requireFilter, out string error)
        {
            error = null;
            ResetFilter();

            var nonEmptyFilters = filters?.Where(HasFilterData).ToArray() ?? Array.Empty<RfidServiceFilter>();
            if (nonEmptyFilters.Length == 0)
            {
                if (!requireFilter)
                    return true;

                error = "RFID writing without filtration is not supported";
                return false;
            }

            // Zebra RfidHelper exposes a single AccessFilter in AccessParams. Do not silently drop
            // secondary filters.
            if (nonEmptyFilters.Length > 1)
            {
                error = "RFID " + operationName + " with multiple filters is not supported by Zebra EM45 access API";
                LogDiag($"{operationName} received {nonEmptyFilters.Length} non-empty filters; Zebra EM45 access API wrapper exposes one AccessFilter, operation is not started.");
                return false;
            }

            SetFilter(nonEmptyFilters[0]);
            return true;
        }

        /// <summary>
        /// Bit length and byte data are computed before resetting. A new access filter is then
        /// created and filled at the filter's bank and bit offset.
        /// </summary>
        private void SetFilter(RfidServiceFilter filter)
        {
            if (!HasFilterData(filter))
                return;

            var filterBitLength = GetFilterBitLength(filter);
            var filterData = GetFilterData(filter, filterBitLength);

            ResetFilter();

            _helper.CreateAccessFilter();
            _helper.FillAccessFilter(filterData, (int)filter.BankId, filter.OffsetInBits, filterBitLength);

            LogDiag($"SetFilter applied. bankId={filter.BankId}, offsetInBits={filter.OffsetInBits}, lengthInBits={filterBitLength}, dataBytes={filterData.Length}");
        }

        private static bool HasFilterData(RfidServiceFilter filter)
        {
            return filter.Data != null && filter.Data.Length > 0;
        }

        private void ResetFilter()
        {
            _helper.ResetAccessFilter();
        }

        /// <summary>
        /// Wipes reader-side read setup and local buffers before a new read command is applied.
        /// </summary>
        private void ResetReadState()
        {
            _helper.DeleteAllOperationSequenceOps();
            _helper.DeleteAllPreFilters();
            _helper.PurgeTags();
            ClearBufferedTags();
            ResetFilter();
            _helper.ResetReadAccessParams();
            _readingTID = false;
            _readingUser = false;
        }

        /// <summary>
        /// Clears write-related reader params, pre-filters, and the local outcome and held-turn-off
        /// flags. The held read command fields are left alone.
        /// </summary>
        private void ResetWriteState()
        {
            ResetFilter();
            _helper.ResetWriteAccessParams();
            _helper.ResetLockAccessParams();
            _helper.DeleteAllPreFilters();
            _writeDone = false;
            _writeLockedError = false;
            _writeTerminalFailure = false;
            _sawRetryableWriteFailure = false;
            _writeAccessResult = null;
            _expectedWriteTagIdSegment = null;
            _completeWriteOnExpectedEpcCallback = false;
            _writeSuccessNotificationPending = false;
            _writeAccessStopPendingAfterSuccess = false;
            _turnOffRequestedDuringWrite = false;
        }

        /// <summary>
        /// Each bank adds read params, with bit offsets and lengths rounded up to whole words.
        /// Example: offset 0 and length 96 bits give 0 and 6 words, while 100 bits give 7.
        /// </summary>
        private void ApplyReadAccessParams(RfidServiceReadCommand readCommand)
        {
            if (readCommand?.Banks == null)
                return;

            foreach (var bank in readCommand.Banks)
            {
                _helper.FillReadAccessParams(
                    (int)bank.BankId,
                    BitsToWordsCount(bank.OffsetInBits),
                    BitsToWordsCount(bank.LengthInBits),
                    (long)readCommand.AccessPassword);
            }
        }

        /// <summary>
        /// Seeds the merged tag with the command id only; it has no read data until a callback adds
        /// some.
        /// </summary>
        private void InitializeReadTracking(RfidServiceReadCommand readCommand)
        {
            ResetReadTrackingState();
            _lastReadTag = new RfidServiceTag
            {
                CommandId = readCommand?.Id ?? string.Empty
            };
        }

        private void ResetReadTrackingState()
        {
            _lastReadTag = null;
        }

        /// <summary>
        /// Merges the event into _lastReadTag. Empty id, PC and bank fields keep earlier values,
        /// while RSSI and antenna take the latest. Once the merged tag has any data, a copy is
        /// queued and _readEvent is signaled, so each later callback adds one snapshot.
        /// </summary>
        private void UpdateReadTag(string tagId, int peakRssi, int memoryBankId, string memoryBankData, int antennaId, int pc)
        {
            var info = FormTagFromInfo(tagId, peakRssi, memoryBankId, memoryBankData, antennaId, pc);
            if (info == null)
                return;

            lock (_sync)
            {
                if (_lastReadTag == null)
                    _lastReadTag = new RfidServiceTag();

                _lastReadTag.CommandId = info.CommandId;
                _lastReadTag.TagId = string.IsNullOrEmpty(info.TagId) ? _lastReadTag.TagId : info.TagId;
                _lastReadTag.PC = string.IsNullOrEmpty(info.PC) ? _lastReadTag.PC : info.PC;
                _lastReadTag.RSSI = info.RSSI;
                _lastReadTag.AntennaId = info.AntennaId;
                if (!string.IsNullOrEmpty(info.RESERVEDData))
                    _lastReadTag.RESERVEDData = info.RESERVEDData;
                if (!string.IsNullOrEmpty(info.TIDData))
                    _lastReadTag.TIDData = info.TIDData;
                if (!string.IsNullOrEmpty(info.USERData))
                    _lastReadTag.USERData = info.USERData;

                if (HasReadData(_lastReadTag))
                {
                    _readTagsBuffer.Enqueue(CloneTag(_lastReadTag));
                    _readEvent?.Set();
                }
            }
        }

        /// <summary>
        /// A tag counts as read if it has an id or any bank data; the command id alone does not
        /// count.
        /// </summary>
        private static bool HasReadData(RfidServiceTag tag)
        {
            return tag != null && (!string.IsNullOrEmpty(tag.TagId)
                                   || !string.IsNullOrEmpty(tag.TIDData)
                                   || !string.IsNullOrEmpty(tag.USERData)
                                   || !string.IsNullOrEmpty(tag.RESERVEDData));
        }

        /// <summary>
        /// Maps the numeric bank id onto the matching enum value; anything else becomes None.
        /// </summary>
        private static RfidServiceBankId TryGetBankId(int memoryBankId)
        {
            switch (memoryBankId)
            {
                case (int)RfidServiceBankId.ReservedMemory:
                    return RfidServiceBankId.ReservedMemory;
                case (int)RfidServiceBankId.EpcMemory:
                    return RfidServiceBankId.EpcMemory;
                case (int)RfidServiceBankId.TidMemory:
                    return RfidServiceBankId.TidMemory;
                case (int)RfidServiceBankId.UserMemory:
                    return RfidServiceBankId.UserMemory;
                default:
                    return RfidServiceBankId.None;
            }
        }

        /// <summary>
        /// Rounds up: 16 bits give 1 word, 17 give 2.
        /// </summary>
        private int BitsToWordsCount(int bits)
        {
            return (bits % 16 == 0) ? (bits / 16) : (bits / 16 + 1);
        }

        /// <summary>
        /// Rounds up: 12 bits give 2 bytes, 16 give 2.
        /// </summary>
        private static int BitsToBytesCount(int bits)
        {
            return bits % 8 != 0 ? bits / 8 + 1 : bits / 8;
        }

        /// <summary>
        /// An explicit length wins; otherwise the whole data in bits is used, so 4 bytes give 32.
        /// </summary>
        private static int GetFilterBitLength(RfidServiceFilter filter)
        {
            if (filter.LengthInBits > 0)
                return filter.LengthInBits;

            return filter.Data.Length * 8;
        }

        /// <summary>
        /// Trims data to the bytes the bit length needs. Example: 12 bits with 4 data bytes keep
        /// the first 2. A byte count of zero or less falls back to all bytes, and data shorter than
        /// needed is passed whole.
        /// </summary>
        private static byte[] GetFilterData(RfidServiceFilter filter, int filterBitLength)
        {
            var byteLength = BitsToBytesCount(filterBitLength);
            if (byteLength <= 0)
                byteLength = filter.Data.Length;

            return byteLength >= filter.Data.Length
                ? filter.Data
                : filter.Data.Take(byteLength).ToArray();
        }

        private void ClearBufferedTags()
        {
            lock (_sync)
            {
                _readTagsBuffer.Clear();
            }
        }

        /// <summary>
        /// Copies the tag so later merges into _lastReadTag do not change snapshots already queued.
        /// </summary>
        private static RfidServiceTag CloneTag(RfidServiceTag source)
        {
            if (source == null)
                return null;

            return new RfidServiceTag
            {
                CommandId = source.CommandId,
                TagId = source.TagId,
                PC = source.PC,
                RSSI = source.RSSI,
                AntennaId = source.AntennaId,
                RESERVEDData = source.RESERVEDData,
                TIDData = source.TIDData,
                USERData = source.USERData
            };
        }

        /// <summary>
        /// Returns at once when connected. Otherwise it refreshes readers and connects up to 10
        /// times, sleeping 100 ms after each failed attempt, so a total failure spends about 1 s in
        /// sleeps plus call time. Exceptions in the check or an attempt are logged and count as
        /// failure.
        /// </summary>
        private bool EnsureReaderConnected()
        {
            try
            {
                if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                    return true;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            for (var attempt = 0; attempt < ReaderConnectionRetryCount; attempt++)
            {
                try
                {
                    LogDiag($"EnsureReaderConnected attempt={attempt + 1}");
                    _helper.RefreshReaders();
                    _helper.ConnectReader();

                    if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                    {
                        LogDiag($"EnsureReaderConnected success on attempt={attempt + 1}");
                        return true;
                    }
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }

                Thread.Sleep(ReaderConnectionRetryDelayMs);
            }

            LogDiag("EnsureReaderConnected failed after retries.");

            return false;
        }

        /// <summary>
        /// Tears down and reinitializes the reader after a stale-state exception. It uninitializes
        /// it if present (a failure is only logged), reattaches the listener, initializes,
        /// reconnects, and restores RFID trigger mode when it was on. It returns false if
        /// initialization or reconnection fails.
        /// </summary>
        private bool RecoverReaderConnection(string operationName, Exception reason)
        {
            LogDiag($"{operationName} detected stale Zebra reader state ({reason.GetType().Name}: {reason.Message}); reinitializing reader.");

            try
            {
                if (!_helper.RfidReaderIsNull())
                    _helper.UnInitReader();
            }
            catch (Exception recoveryReason)
            {
                LogDiag($"{operationName} UnInitReader during recovery failed: {recoveryReason.GetType().Name}: {recoveryReason.Message}");
            }

            try
            {
                if (!_helper.IsListenerAttached)
                    _helper.SetCallbackListener();

                if (!_helper.InitReader())
                    return false;

                var connected = EnsureReaderConnected();
                if (connected && _rfidPoweredOn)
                    _helper.ReaderConfigSetTriggerMode(TriggerModeLibEnum.RfidMode, false);

                return connected;
            }
            catch (Exception recoveryReason)
            {
                Log.Write(recoveryReason);
                return false;
            }
        }

        /// <summary>
        /// Stops inventory only on a connected reader. Recoverable stale-state errors are logged as
        /// diagnostics and others as errors; neither is rethrown.
        /// </summary>
        private void StopInventoryNoThrow()
        {
            try
            {
                if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                    _helper.StopInventory();
            }
            catch (Exception e)
            {
                if (IsRecoverableZebraStateException(e))
                {
                    LogDiag("StopInventoryImpl ignored stale Zebra reader state during StopInventory: " + e.Message);
                    return;
                }

                Log.Write(e);
            }
        }

        private void PurgeTagsNoThrow(string operationName)
        {
            try
            {
                if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                    _helper.PurgeTags();
            }
            catch (Exception e)
            {
                if (IsRecoverableZebraStateException(e))
                {
                    LogDiag(operationName + " ignored stale Zebra reader state during PurgeTags: " + e.Message);
                    return;
                }

                Log.Write(e);
            }
        }

        /// <summary>
        /// Stops tag access only on a connected reader. Recoverable stale-state errors are logged
        /// as diagnostics and others as errors, without throwing.
        /// </summary>
        private void StopAccessNoThrow(string operationName)
        {
            for (int attempt = 1; attempt <= AccessStopRetryCount; attempt++)
            {
                try
                {
                    if (!_helper.RfidReaderIsNull() && _helper.RfidReaderIsConnected())
                        _helper.ActionsTagAccessStopAccess();

                    break;
                }
                catch (Exception e)
                {
                    if (IsRecoverableZebraStateException(e))
                    {
                        LogDiag(operationName + " ignored stale Zebra reader state during StopAccess: " + e.Message);
                        break;
                    }

                    Log.Write(e);
                }

                break;
            }
        }

        /// <summary>
        /// Each stop is followed by a fixed sleep, 100 ms unless a delay is given.
        /// </summary>
        private void StopAccessAndDelay(string operationName, int delayMs = WriteAccessStopDelayMs)
        {
            StopAccessNoThrow(operationName);
            Thread.Sleep(delayMs);
        }

        /// <summary>
        /// Recognizes a Java NullPointerException raised inside the reader library: its message
        /// names one of two library members, or its stack trace contains the library package. Only
        /// these exceptions are retried in StartInventoryImpl or downgraded to diagnostics in the
        /// NoThrow helpers.
        /// </summary>
        private static bool IsRecoverableZebraStateException(Exception ex)
        {
            var message = ex?.Message ?? string.Empty;
            var stackTrace = ex?.StackTrace ?? string.Empty;

            return ex?.GetType().FullName == "Java.Lang.NullPointerException"
                   && (message.Contains("RfidGlobalData.readerCapabilities")
                       || message.Contains("NGEApi.getInventoryStatus")
                       || stackTrace.Contains("com.zebra.rfid"));
        }

        /// <summary>
        /// Applies the inventory session to every available antenna. Values 1 to 3 map to S1 to S3,
        /// and any other value, including 0 or a negative one, maps to S0. No antennas means no
        /// change.
        /// </summary>
        private void SetSingulationControl(int session)
        {
            var antennas = _helper.GetAvailableAntennas();
            if (antennas == null || antennas.Length == 0)
                return;

            var mappedSession = session switch
            {
                1 => InventorySessionLibEnum.S1,
                2 => InventorySessionLibEnum.S2,
                3 => InventorySessionLibEnum.S3,
                _ => InventorySessionLibEnum.S0
            };

            foreach (var antenna in antennas)
                _helper.SetSingulationControlForAntenna(mappedSession, false, antenna);
        }

    }
}
