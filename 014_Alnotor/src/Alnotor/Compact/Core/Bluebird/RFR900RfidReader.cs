using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using MelleVia;
using Alnotor.Warehouse.Compact;
#if __ANDROID__
using Android.Content;
using Android.Views;
using MelleVia.LLRP;
using CO.KR.Bluebird.Sled;
using System.Linq;
using System.Threading;
using Alnotor.CompactForms;
using Android.Widget;
using Rfid = CO.KR.Bluebird.Sled;
using AccessControl = CO.KR.Bluebird.Sled.AccessControl;
using BankControl = CO.KR.Bluebird.Sled.BankControl;
#endif
using System.Runtime.CompilerServices;
#if !__ANDROID__
using System.Runtime;
#endif

#if __ANDROID__
namespace Alnotor.Compact.Core.Bluebird
{
    public class RFR900RfidReader : RfidReader
    {
        public RFR900RfidReader(Context context)
        {
            this.context = context;
        }

        private struct ReadingStruct
        {
            public int BankId;
            public int OffsetWords;
            public int LengthBits;
            public string AccessPassword;
        }

        Context context;
        ReaderWrapper wrapper;
        bool inventory;
        RfidReaderState state;
        int oldEnable = -1;

        bool writing = false;

        bool starting = false;

        object readobj = new object();
        int txPower = -1;
        private RfidReadCommand cmdRead;
        private RfidWriteCommand cmdWrite;

        private bool notInventory = false;
        int customOffset = 0;
        RfidBankId customBank = (RfidBankId)255;

        private List<ReadingStruct> readingList;
        private Dictionary<string, RfidTagExpandable> readingTagIds;
        private List<RfidTag> sessionTags = new List<RfidTag>();

        public override void OnEnterRfidAction()
        {
            base.OnEnterRfidAction();
            if (wrapper != null)
            {
                wrapper.SetTriggerMode(0);
                wrapper.TriggerKeyEnabled = true;
                oldEnable = wrapper.TriggerKeyEnabled ? 1 : 0;
            }

        }

        public override void OnLeaveRfidAction()
        {
            base.OnLeaveRfidAction();
            if (wrapper != null)
            {
                wrapper.SetTriggerMode(1);
                wrapper.TriggerKeyEnabled = ((oldEnable == 1) ? true : false);
            }
            oldEnable = -1; ;
        }

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        ~RFR900RfidReader()
        {
            DisposeInternal();
        }

        public override void Initialize()
        {
            if (this.wrapper == null)
            {

                wrapper = ReaderWrapper.GetReader(context);
                if (wrapper != null)
                {
                    wrapper.SetToggle(0);
                    wrapper.RfidRead += Wrapper_RfidRead;
                    wrapper.RfidWrote += Wrapper_RfidWrote;
                    wrapper.RfidLocked += Wrapper_RfidLocked;
                    wrapper.RfidInvertoried += Wrapper_RfidInvertoried;
                    wrapper.TriggerPressed += Wrapper_TriggerPressed;
                    wrapper.TriggerReleased += Wrapper_TriggerReleased;
                }

                SetState(RfidReaderState.Ready);
            }
        }

        private void Wrapper_RfidLocked(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    var msg = sender as Android.OS.Message;

                    OnRfidWrote(msg);
                });
            }
        }
        private void Wrapper_RfidWrote(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    var msg = sender as Android.OS.Message;

                    OnRfidWrote(msg);
                });
            }
        }

        private void Wrapper_RfidInvertoried(object sender, EventArgs e)
        {
            if (sender != null && sender is string)
            {
                ThreadPool.QueueUserWorkItem(x => OnRfidRead(sender as string, true));
            }
        }

        private bool isTurnedOn = false;
        private bool keyDowned = false;

        private void Wrapper_TriggerReleased(object sender, EventArgs e)
        {
            if (wrapper == null || !isTurnedOn) return;

            if (this.state == RfidReaderState.Ready)
                return;

            ProcessStartStopByTrigger(false);
        }

        private void Wrapper_TriggerPressed(object sender, EventArgs e)
        {
            if (wrapper == null || !isTurnedOn) return;

            if (this.state != RfidReaderState.Ready)
                return;

            ProcessStartStopByTrigger(true);
        }

        private void Wrapper_RfidRead(object sender, EventArgs e)
        {
            if (sender != null && sender is string)
            {
                ThreadPool.QueueUserWorkItem(x => OnRfidRead(sender as string, false));
            }
        }

        short GetPCBits(string value)
        {
            var pc = (short)int.Parse(value, NumberStyles.HexNumber);
            return pc;
        }

        bool writeCanceled = false;
        bool writeAccessDone;
        bool tagLockedError = false;

        /// <summary>
        /// Синхронизация обработки таймаута write по тригеру 
        /// (при некорректном завершении write вызов идет не в потоке таймера, а independ or foreground
        /// поэтому base.dispose() вызывается раньше выполнения таймера
        /// </summary>
        object lockWriteEvent = new object();

        private void OnRfidWrote(Android.OS.Message message)
        {
            if (message.Arg2 == 0)
            {
                writeAccessDone = true;
            }
            else
            if (message.Arg2 == 4) //write tag fail(locked)
            {
                tagLockedError = true;
            }

            lock (lockWriteEvent)
            {
                if (writeEvent != null)
                    writeEvent.Set();//разрешить записать/залочить следующий банк
            }

        }

        private void OnRfidRead(string text, bool invertoried)
        {
            DateTime readingdate = DateTime.Now;

            if (!string.IsNullOrEmpty(text))
            {
                lock (readobj)
                {
                    if (invertoried)
                    {
                        string customData = string.Empty;
                        int custompos = text.IndexOf("^custom=");
                        if (custompos >= 0)
                        {
                            customData = text.Substring(custompos + "^custom=".Length);
                            text = text.Substring(0, custompos);
                        }
                        string epc = text.Substring(4);

                        int index = text.IndexOf(';');
                        float rssi = 0;
                        if (index >= 0)
                        {
                            epc = text.Substring(4, index - 4);
                            int pos = text.IndexOf(";rssi:".Substring(1));
                            if (pos >= 0)
                            {
                                string srssi = text.Substring(pos + ";rssi:".Length - 1);
                                float _rssi = 0;
                                if (float.TryParse(srssi, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.GetCultureInfo("en"), out _rssi))
                                    rssi = _rssi;
                            }
                        }
                        string pcbits = text.Substring(0, 4);
                        var pc = GetPCBits(pcbits);

                        RfidTagExpandable currentTag = null;

                        if (!AllowRepeating)
                        {
                            var foundInSessionTags = FindInList(epc, sessionTags);
                            if (foundInSessionTags == null)
                            {
                                if (TagsForFilter != null)
                                {
                                    var foundInFilterTags = FindInList(epc, TagsForFilter);
                                    if (foundInFilterTags != null) foundInSessionTags = foundInFilterTags;
                                }
                            }
                            if (foundInSessionTags != null)
                            {
                                foundInSessionTags.LastTimeSeen = readingdate;
                                foundInSessionTags.PeakRSSI = (int)rssi;
                                foundInSessionTags.SeenCount++;

                                currentTag = foundInSessionTags;
                            }
                        }

                        if (RfidReader.BannedEpcs.Contains(epc))
                            return;

                        if (currentTag == null)
                        {
                            currentTag = new RfidTagExpandable(this, 0, (int)rssi, epc, (ushort)pc);
                            currentTag.FirstTimeSeen = readingdate;
                            if (customBank != (RfidBankId)255 && !string.IsNullOrEmpty(customData))
                            {
                                RfidBankData data = new RfidBankData(customBank, customData, customOffset * 16);
                                currentTag.Decode(data);
                            }

                            sessionTags.Add(currentTag);

                        }

                        if (TryFilter(currentTag))
                        {
                            if (notInventory)
                            {
                                if (readingTagIds == null)
                                    readingTagIds = new Dictionary<string, RfidTagExpandable>();
                                if (!readingTagIds.ContainsKey(currentTag.TagId))
                                    readingTagIds.Add(currentTag.TagId, currentTag);
                            }

                            OnSuccessfulRead(cmdRead, new RfidTag[] { currentTag });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Проверка тега на соответствие фильтру (1 выражение запроса)
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private bool TryFilter(RfidTag tag)
        {
            if (cmdRead != null && cmdRead.WhereParams != null && cmdRead.WhereParams.Count > 0)
            {
                foreach (var item in cmdRead.WhereParams)
                {
                    return item.IsTrue(tag);
                }
            }
            return true;
        }


        private RfidTagExpandable FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    var item = tags[i] as RfidTagExpandable;
                    if (item.TagId == tagid)
                    {
                        return item;
                    }
                }
            }
            catch { } // modified collection

            return null;
        }


        void DisposeInternal()
        {
            if (this.wrapper != null)
            {
                wrapper.RfidLocked -= Wrapper_RfidLocked;
                wrapper.RfidRead -= Wrapper_RfidRead;
                wrapper.RfidWrote -= Wrapper_RfidWrote;
                wrapper.RfidInvertoried -= Wrapper_RfidInvertoried;
                wrapper.TriggerPressed -= Wrapper_TriggerPressed;
                wrapper.TriggerReleased -= Wrapper_TriggerReleased;
                wrapper.Dispose();
                wrapper = null;
            }
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
            DisposeInternal();

            base.Dispose();
        }

        public override bool AllowTagReading
        {
            get
            {
                return true;
            }
        }

        public override bool AllowTagWriting
        {
            get
            {
                return true;
            }
        }

        public override uint TxPower
        {
            get
            {
                if (wrapper != null)
                {
                    int value = wrapper.RadioPower;
                    if (value <= 5)
                    {
                        txPower = 0;
                    }
                    else if (value >= 30)
                    {
                        txPower = 100;
                    }
                    else
                    {
                        float k = 25 / 100f;//множитель %/mW
                        uint iwc = (uint)((value - 5) / k);
                        if (iwc > 100) iwc = 100;
                        txPower = (int)iwc;
                    }
                }
                return (uint)txPower;
            }
            set
            {
                if (wrapper != null)
                {
                    int mw = 5;

                    if (value < 0)
                    {
                        value = 0;
                    }
                    else
                    if (value > 100)
                    {
                        value = 100;
                        mw = 30;
                    }
                    else
                    {
                        float k = 25 / 100f;//множитель %/mW
                        mw = (int)(value * k);
                        mw += 5;
                        if (mw > 30) mw = 30;
                    }

                    try
                    {
                        wrapper.RadioPower = mw;
                    }
                    catch (Exception x)
                    {
                        Log.Write("Ошибка установки мощности ридера RFID", x, Log.LogType.Info);
                        throw;
                    }

                    txPower = (int)value;
                    OnTxPowerChanged();
                }
            }
        }

        public override RfidReaderState State
        {
            get
            {
                return state;
            }
        }

        private void SetState(RfidReaderState state)
        {
            if (this.state != state)
            {
                this.state = state;
                OnStateChanged();
            }
        }

        public override void ReadTags(RfidReadCommand command)
        {
            writing = false;
            cmdWrite = null;
            cmdRead = command;

            RfidReader.LoadBannedTags();

            SetSingulationControl(command.Session, false);
        }

        private void SetSingulationControl(InventorySession session, bool usingAwareSelection)
        {
        }

        #region Trigger

        private void ProcessStartStopByTrigger(bool start)
        {
            if (wrapper == null) return;
            if (writing)
            {
                if (start) StartWriting(); else StopWriting();
                return;
            }

            switch (TriggerMode)
            {
                case RfidTriggerMode.Pulse:
                    if (start)
                        StartReading();
                    else
                        StopReading();
                    break;
                case RfidTriggerMode.Switch:
                    if (start)
                    {
                        if (state == RfidReaderState.Ready)
                        {
                            StartReading();
                        }
                    }
                    else
                    {
                        if (starting)
                        {
                            starting = false;
                            return;
                        }
                        StopReading();
                    }
                    break;
            }
        }

        public override void StartReading()
        {
            if (state != RfidReaderState.Ready)
                return;

            sessionTags.Clear();

            if (cmdRead == null)
                return;

            SetState(RfidReaderState.Reading);
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    cmdRead.DataBind();
                    var llrpCommand = new Command(cmdRead);
                    bool usingAwareSelection = true;

                    foreach (var read in llrpCommand.Reads)
                    {
                        if (read.BankId != (RfidBankId)255 && read.BankId != RfidBankId.EPC)
                        {
                            usingAwareSelection = false;
                            break;
                        }
                    }

                    ScanRead2(usingAwareSelection, llrpCommand);

                }
                catch (Exception x_)
                {
                    SetState(RfidReaderState.Ready);
                    OnFailedRead(cmdRead, x_);
                }
            });
        }

        public override void StopReading()
        {
            if (state != RfidReaderState.Reading && state != RfidReaderState.Ready)
                return;

            if (state != RfidReaderState.Ready)
                SetState(RfidReaderState.Ready);

            sessionTags.Clear();

            ThreadPool.QueueUserWorkItem(x => StopScan2());
        }

        /// <summary>
        /// Start reading
        /// </summary>
        private void ScanRead2(bool inventoryReading, Command command)
        {
            readingTagIds = null;
            readingList = null;
            notInventory = !inventoryReading;

            var reader = wrapper.RfidReader;
            if (reader != null)
            {
                reader.RF_RemoveSelection();
                SelectionCriterias selCriteria = null;
                if (command.Prefilters != null && command.Prefilters.Count > 0)
                {
                    if (selCriteria == null) selCriteria = new SelectionCriterias();
                    bool toset = false;
                    foreach (var item in command.Prefilters)
                    {
                        if (item.Data != null && item.Data.Length > 0 && item.LengthInBits > 0 && item.OffsetInBits > 0)
                        {
                            string payload = FromBankBytes(item.Data);
                            if (!string.IsNullOrEmpty(payload))
                            {
                                selCriteria.MakeCriteria(FromBankId(item.BankId), payload, item.OffsetInBits / 8 * 2, item.LengthInBits, 1);
                                toset = true;
                            }
                        }
                    }
                    if (toset)
                        reader.RF_SetSelection(selCriteria);
                }

                customBank = (RfidBankId)255;
                customOffset = 0;

                int customLength = -1;
                
                if(command
                    .Reads
                    .Count > 1)
                    foreach (var item in command.Reads)//ищем первый нестандартный запрашиваемый банк
                    {
                        if (item.BankId != RfidBankId.EPC)
                        {
                            customBank = item.BankId;
                            customOffset = item.OffsetInWords;

                            customLength = item.LengthInWords;

                            break;
                        }
                    }

                

                if (customBank != (RfidBankId)255)
                {
                    if (customLength <= 0)
                    {
                        //варианты:- на сайте указано повысить до 12 слов
                        // - EPC + 2 слова: TID, userdata или reserved
                        customLength = 6;
                    }
                    if (customOffset > 0)
                    {
                        customLength -= customOffset;
                    }
                    reader.RF_PerformInventoryCustom(FromBankId(customBank), customOffset, customLength, MakeAccessPassword(command.AccessPassword), selCriteria != null);
                }
                else
                {
                    reader.RF_PerformInventory(true, selCriteria != null, false);
                }
            }
        }

        /// <summary>
        /// Start reading (custom bank up to 12 words by default)
        /// </summary>
        private void ScanRead2a(bool inventoryReading, Command command)
        {
            readingTagIds = null;
            readingList = null;
            notInventory = !inventoryReading;

            var reader = wrapper.RfidReader;
            if (reader == null)
                return;

            reader.RF_RemoveSelection();
            SelectionCriterias selCriteria = null;
            if (command.Prefilters != null && command.Prefilters.Count > 0)
            {
                selCriteria = new SelectionCriterias();
                bool toset = false;
                foreach (var filter in command.Prefilters)
                {
                    if (filter.Data == null || filter.Data.Length == 0 || filter.LengthInBits <= 0 || filter.OffsetInBits <= 0)
                        continue;

                    string payload = FromBankBytes(filter.Data);
                    if (string.IsNullOrEmpty(payload))
                        continue;

                    selCriteria.MakeCriteria(FromBankId(filter.BankId), payload, filter.OffsetInBits / 8 * 2, filter.LengthInBits, 1);
                    toset = true;
                }
                if (toset)
                    reader.RF_SetSelection(selCriteria);
            }

            customBank = (RfidBankId)255;
            customOffset = 0;
            int customLength = -1;

            if (command.Reads.Count > 1)
            {
                foreach (var read in command.Reads)
                {
                    if (read.BankId == RfidBankId.EPC)
                        continue;

                    customBank = read.BankId;
                    customOffset = read.OffsetInWords;
                    customLength = read.LengthInWords;
                    break;
                }
            }

            if (customBank == (RfidBankId)255)
            {
                reader.RF_PerformInventory(true, selCriteria != null, false);
                return;
            }

            if (customLength <= 0)
                customLength = 12;
            if (customOffset > 0)
                customLength -= customOffset;

            reader.RF_PerformInventoryCustom(FromBankId(customBank), customOffset, customLength, MakeAccessPassword(command.AccessPassword), selCriteria != null);
        }

        private string MakeAccessPassword(uint passwordValue)
        {
            return passwordValue.ToString("X8");
        }

        private string FromBankBytes(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (var item in data)
            {
                string sitem = item.ToString("X2");
                if (!string.IsNullOrEmpty(sitem))
                    sb.Append(sitem);
            }

            return sb.ToString();
        }

        private int FromBankId(RfidBankId bankId)
        {
            switch (bankId)
            {
                case RfidBankId.Reserved:
                    return 0;
                case RfidBankId.EPC:
                    return 1;
                case RfidBankId.TID:
                    return 2;
                case RfidBankId.User:
                    return 3;
                default:
                    return -1;
            }
        }

        private RfidBankId ToBankId(int value)
        {
            switch (value)
            {
                case 0:
                    return RfidBankId.Reserved;
                case 1:
                    return RfidBankId.EPC;
                case 2:
                    return RfidBankId.TID;
                case 3:
                    return RfidBankId.User;
                default:
                    return (RfidBankId)255;
            }
        }


        /// <summary>
        /// End reading
        /// </summary>
        private void StopScan2()
        {
            var reader = this.wrapper.RfidReader;
            if (reader != null)
            {
                int result = reader.RF_StopInventory();
                if (result != 0)
                {
                    reader.RF_StopInventory();
                }
            }
        }

        /// <summary>
        /// Выключить прием событий считывания (сигнал таймера, привязка комманд и событий, обработка событий reader-а по тригеру)
        /// </summary>
        public override void TurnOff()
        {
            if (isTurnedOn)
            {
                isTurnedOn = false;
                if (wrapper != null) wrapper.TriggerKeyEnabled = false;
            }
        }

        /// <summary>
        /// Включить прием событий считывания (сигнал таймера, привязка комманд и событий, обработка событий reader-а по тригеру)
        /// </summary>
        public override void TurnOn()
        {
            if (!isTurnedOn)
            {
                if (wrapper != null) wrapper.TriggerKeyEnabled = true;
                isTurnedOn = true;
            }
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (wrapper == null || !isTurnedOn) return;

            if (e.Event.RepeatCount > 0)
            {
                return;
            }

            if (e.KeyCode == Keycode.Refresh)
            {
                if (!keyDowned)
                {
                    keyDowned = true;
                    ProcessStartStopByTrigger(true);
                }
                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (wrapper == null || !isTurnedOn) return;

            if (e.Event.RepeatCount > 0)
            {
                return;
            }

            if (e.KeyCode == Keycode.Refresh)
            {
                if (keyDowned)
                {
                    keyDowned = false;
                    ProcessStartStopByTrigger(false);
                }
                e.Handled = true;
            }
        }

        #endregion Trigger

        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            if (command.WriteParams.Count == 0)
                throw new ArgumentException("Банки для записи не заданы.");

            if (!Enabled || state != RfidReaderState.Ready || state == RfidReaderState.Writing || writing) return;

            RfidReader.LoadBannedTags();//загружается здесь, а не в StartReading, как для читалки тегов, т.к. пользователь уже скорее всего отсканит промежуточный ШК, кроме того, это позволит удалиться
            //заблокированной им метке,

            SetSingulationControl(InventorySession.S0, false);

            this.cmdWrite = command;

            writing = true;

            if (immediately)
            {
                keyDowned = true;
                StartWriting();
            }
        }

        private bool IsAllWritesDone(bool[] values)
        {
            bool state = true;
            foreach (var item in values)
            {
                state &= item;
            }
            return state;
        }

        private ManualResetEventSlim writeEvent;

        /// <summary>
        /// Запись с возможностью селекции только по Tid (BankId TagID)
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private bool Write2(Command command)
        {
            bool result = false;
            try
            {
                Console.WriteLine("StartWrite2");
                var reader = wrapper.RfidReader;
                if (reader != null)
                {
                    reader.RF_RemoveSelection();
                    SelectionCriterias selCriteria = null;
                    if (command.Prefilters != null && command.Prefilters.Count > 0)
                    {
                        bool toset = false;
                        foreach (var item in command.Prefilters)
                        {
                            if (item.Data != null && item.Data.Length > 0 && item.LengthInBits > 0)
                            {
                                var payload = FromBankBytes(item.Data);
                                if (!string.IsNullOrEmpty(payload))
                                {
                                    if (selCriteria == null) selCriteria = new SelectionCriterias();
                                    selCriteria.MakeCriteria(FromBankId(item.BankId), payload, item.OffsetInBits / 8 * 2, item.LengthInBits, 1);
                                    toset = true;
                                }
                            }
                        }
                        if (toset)
                            reader.RF_SetSelection(selCriteria);
                    }

                    if (writeEvent == null)
                        writeEvent = new ManualResetEventSlim(false);

                    do
                    {
                        tagLockedError = false;
                        writeCanceled = false;
                        var banLocks = new Dictionary<RfidBankId, LockPayload>();
                        bool writeResult = false;
                        bool __1stWriteResult = true;

                        bool[] resultBank = new bool[command.Writes.Count];

                        writeAccessDone = false;

                        for (int i = 0; i < command.Writes.Count; i++)
                        {
                            writeAccessDone = false;
                            if (writeCanceled)
                            {
                                writeResult = false;
                                break;
                            }
                            if (!__1stWriteResult && !resultBank[i - 1])
                            {
                                writeResult = false;
                                break;
                            }
                            var write = command.Writes[i];
                            if (write.DataLength > 0 && write.Data.Length > 0)
                            {
                                tagLockedError = false;

                                //Ротация байт при необходимости (м.б. в будущих версиях ридера?)
                                string payload = HexString.GetString(BitStream.RotateBytes(write.Data));
                                if (write.Lock == LockPayload.Lock || write.Lock == LockPayload.LockForever)
                                    banLocks.Add(write.BankId, write.Lock);

                                writeEvent.Reset();

                                try
                                {
                                    System.Threading.Thread.Sleep(200);
                                    var resultError = reader.RF_WRITE(FromBankId(write.BankId), write.OffsetInWords, payload, MakeAccessPassword(command.AccessPassword), selCriteria != null);
                                    if (resultError != 0)
                                    {
                                        writeCanceled = true;
                                        writeEvent.Set();
                                    }
                                }
                                catch (Exception x)
                                {

                                }
                                writeEvent.Wait(4000);

                                if (writeCanceled)
                                {
                                    writeResult = false;
                                    break;
                                }

                                if (__1stWriteResult)
                                {
                                    __1stWriteResult = false;
                                    writeResult = writeAccessDone;
                                }
                                else
                                {
                                    writeResult &= writeAccessDone;
                                }

                                resultBank[i] = writeAccessDone;

                                if (tagLockedError)//метка в блоке записи
                                {
                                    break;
                                }
                            }
                            else
                            {
                                resultBank[i] = true;
                            }
                        }

                        if (!writeCanceled && IsAllWritesDone(resultBank) && banLocks.Count > 0)
                        {
                            writeEvent.Reset();

                            writeAccessDone = false;
                            try
                            {
                                System.Threading.Thread.Sleep(200);
                                var banMask = MakeLockMask(banLocks.Keys.ToList());
                                var act = MakeAction(banLocks);

                                var resultError = reader.RF_LOCK(banMask, act, MakeAccessPassword(command.AccessPassword), selCriteria != null);
                                if (resultError != 0)
                                {
                                    writeEvent.Set();
                                    writeCanceled = true;
                                }
                            }
                            catch (Exception x)
                            {

                            }

                            writeEvent.Wait(4000);

                            if (!writeCanceled)
                            {
                                writeResult &= writeAccessDone;
                            }
                            else
                            {
                                writeResult = false;
                            }
                        }

                        if (writeResult)
                        {
                            result = true;
                        }
                    }
                    while (!result && !writeCanceled && !tagLockedError);
                }

            }
            catch (Exception x)
            {
                Log.Write("Write2 error", x);
            }
            finally
            {
                lock (lockWriteEvent)
                {
                    if (writeEvent != null)
                        writeEvent.Dispose();
                    writeEvent = null;
                }
            }
            return result;
        }

        private string MakeAction(Dictionary<RfidBankId, LockPayload> dict)
        {
            int bitfield = 0;

            foreach (var item in dict)
            {
                switch (item.Key)
                {
                    case RfidBankId.EPC:
                        bitfield |= item.Value == LockPayload.LockForever ? 3 << 4 : 2 << 4;
                        break;
                    case RfidBankId.TID:
                        bitfield |= item.Value == LockPayload.LockForever ? 3 << 2 : 2 << 2;
                        break;
                    case RfidBankId.User:
                        bitfield |= item.Value == LockPayload.LockForever ? 3 << 0 : 2 << 0;
                        break;
                }
            }
            return bitfield.ToString("X4");
        }

        private string MakeLockMask(IList<RfidBankId> list)
        {
            int bitfield = 0;

            foreach (var item in list)
            {
                switch (item)
                {
                    case RfidBankId.EPC:
                        bitfield |= 3 << 4;
                        break;
                    case RfidBankId.TID:
                        bitfield |= 3 << 2;
                        break;
                    case RfidBankId.User:
                        bitfield |= 3;
                        break;
                }
            }
            return bitfield.ToString("X4");
        }

        void StartWriting()
        {
            if (!Enabled || state != RfidReaderState.Ready || state == RfidReaderState.Writing)
                return;

            SetState(RfidReaderState.Writing);


            cmdWrite.DataBind();

            var llrp = new Command(cmdWrite);

            bool needLock = false;
            int count = 0;
            bool containsLock = false;

            foreach (var item in llrp.Writes)
            {
                if (item.Data != null && item.Data.Length > 0)
                {
                    count++;
                    needLock |= item.Lock == LockPayload.LockForever;
                    containsLock |= item.Lock == LockPayload.Lock;
                }
            }

            if (needLock && !IsOnlyTID(llrp))
                throw new Exception("Блокирование меток разрешено только при наличии единственного фильтра по TID");

            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    if (!Write2(llrp))
                    {
                        throw new Exception("Ошибка WriteData");
                    }
                    else
                    {
                        StopWriting();
                        OnSuccessfulWrite(cmdWrite);
                    }
                }
                catch (Exception x)
                {
                    if (tagLockedError)
                    {
                        FormStack.InvokeIfNeeded(new ThreadStart(() =>
                        {
                            Android.Widget.Toast.MakeText(FormStack.OwnerForm, "Метка защищена от записи!!! Попробуйте другую метку", ToastLength.Long).Show();
                        }), false);
                    }
                    else
                    {
                        Log.Write("Запись метки не удалась.", x);
                    }
                    StopWriting();
                    OnFailedWrite(cmdWrite, x);
                }
            });
        }

        private bool IsOnlyTID(Command command)
        {
            bool result = true;

            if (command.Prefilters.Count > 0)
            {
                foreach (var item in command.Prefilters)
                {
                    if (item.BankId != RfidBankId.TID)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        void StopWriting()
        {
            writeCanceled = true;
            if (writeEvent != null)
                writeEvent.Set();

            SetState(RfidReaderState.Ready);

            writing = false;
        }
    }
}
#endif
