/*
 * Simulates an RFID reader for testing: once connected (allowed only while RfidReader.VirtualMode
 * is enabled), it fabricates tags from VirtualMode settings, mixing entries of
 * VirtualMode.CustomTags with randomly generated tags read on the enabled antennas. Inventory is
 * exclusive: EnterInventory sets a shared flag that LeaveInventory clears, so a second lookup
 * throws while one runs. LookupTags scans synchronously and merges repeat sightings by tag id.
 * LookupTagsBegin_Impl instead streams random picks from a thread-pool loop through OnReadComplete
 * until LookupTagsEnd stops it and releases the flag. Single-bank reads succeed or fail at random,
 * and writes change the matching custom tags in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelleVia.Etc;
using MelleVia.GS1;

namespace MelleVia
{
    /// <summary>
    /// Читатель меток для тестирования приложений без настоящего оборудования.
    /// </summary>
    class VirtualRfidReader : RfidReader
    {
        /// <summary>
        /// Возвращает или устанавливает таймаут на выполнение операции сканирования в миллисекундах
        /// </summary>
        public override int Timeout { get; set; }
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout)
        {
            throw new NotImplementedException("Не реализовано для VirtualRfidReader");
        }

        /// <summary>
        /// Cleared at the start of each asynchronous lookup; LookupTagsEnd also uses this instance
        /// as its lock object.
        /// </summary>
        readonly RfidTagCollection tags = new RfidTagCollection();
        /// <summary>
        /// Not readonly because LookupTagsEnd hands the current instance to the caller and replaces
        /// it with a new empty one.
        /// </summary>
        RfidTagCollection all_tags = new RfidTagCollection();

        /// <summary>
        /// Holds the two antennas created in the constructor; GetCapabilities returns this same
        /// instance, and the antenna methods index it by antenna id minus one.
        /// </summary>
        readonly RfidReaderCapabilities capabilities = new RfidReaderCapabilities();
        public const string VirtualUrl = "virtual";
        private string url;
        private Boolean isConnected;
        /// <summary>
        /// Set by EnterInventory and cleared by LeaveInventory; LookupTagsInProgress reports it.
        /// </summary>
        private Boolean reader_Actions_Inventory_Perform_flag;
        /// <summary>
        /// The worker loop started by LookupTagsBegin_Impl checks this on every pass, so
        /// LookupTagsEnd clearing it stops the loop early.
        /// </summary>
        private bool LookupTagsBegin_flag;
        private DateTime LookupTagsBegin_timestamp;
        private RfidCommand LookupTags_command;
        /// <summary>
        /// Static, so every instance shares one generator; used for tag counts, RSSI and bank
        /// contents.
        /// </summary>
        static Random rand = new Random();
        public VirtualRfidReader(string url)
            : base(url)
        {
            this.url = url;
            // Antenna ids 1 and 2 are added in this order, which lets EnableAntenna and the
            // related methods find antenna N at position N - 1.
            var ant1 = new RfidAntennaInfo(1, null, null, /*power=*/ (decimal)6, /*maxPower=*/ (decimal)19);
            var ant2 = new RfidAntennaInfo(2, null, null, /*power=*/ (decimal)6, /*maxPower=*/ (decimal)19);
            capabilities.Antennas.Add(ant1);
            capabilities.Antennas.Add(ant2);
        }

        /// <summary>
        /// Удобочитаемое название устройства
        /// </summary>
        public override string DisplayName
        {
            get { return SR.Virtual_reader_name; }
        }

        /// <summary>
        /// Возвращает строку соединения: COM1@57600
        /// </summary>
        public override string Url
        {
            get
            {
                return url;
            }
        }

        /// <summary>
        /// Уникальный идентификатор устройства
        /// </summary>
        public override string Id
        {
            get { return VirtualUrl; }
        }

        public override bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }

        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            // Connecting fails unless virtual mode has been switched on globally.
            if (!RfidReader.VirtualMode.Enabled)
                throw new System.ApplicationException("Не включен виртуальный режим");

            isConnected = true;
            // A non-null userName marks both antennas enabled and connected. A null one leaves
            // both flags null, and CollectEnabledAntennas still counts such antennas as enabled.
            var enable = userName != null ? (bool?)true : null;
            foreach (var ant in capabilities.Antennas)
            {
                ant.IsEnabled = ant.IsConnected = enable;
            }
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            return capabilities;
        }

        private void EnterInventory()
        {
            // The connection check and the first flag test happen outside the lock; the flag is
            // tested again inside the lock, so two callers racing past the first test cannot both
            // start an inventory.
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            if (reader_Actions_Inventory_Perform_flag)
                throw new InvalidOperationException(SR.Inventory_is_in_progress);
            lock (this)
            {
                if (reader_Actions_Inventory_Perform_flag)
                    throw new InvalidOperationException(SR.Inventory_is_in_progress);
                reader_Actions_Inventory_Perform_flag = true;
            }
        }

        private void LeaveInventory()
        {
            // Calling this when no inventory is active does nothing, so LookupTagsEnd without a
            // matching Begin is harmless.
            if (!reader_Actions_Inventory_Perform_flag)
                return;
            lock (this)
            {
                reader_Actions_Inventory_Perform_flag = false;
            }
        }

        public override bool LookupTagsInProgress
        {
            get { return reader_Actions_Inventory_Perform_flag; }
        }

        protected override void HardwarePrepareLookupInternal()
        {
            // Copies the due time prepared in InternalLookupParams into _nDueTime.
            _nDueTime = InternalLookupParams.DueTime;
        }

        public override RfidTagCollection LookupTags(int readTime, uint password, bool readTid, bool readUser, bool readReserved)
        {
            // Int32.MaxValue as dueTime means no repeat sighting within readTime reaches the
            // threshold, so each tag keeps only its first sighting and SeenCount is not raised.
            return LookupTags(readTime, (int)password, readTid, readUser, readReserved, Int32.MaxValue);
        }

        public override RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime)
        {
            // This overload passes its dueTime on, with 0 as the session.
            return LookupTags(readTime, password, readTid, readUser, readReserved, dueTime, 0);
        }

        protected override void HardwareLookupTagsBegin(bool async, uint password)
        {
            base.HardwareLookupTagsBegin(async, password);
        }

        public override RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime,
            int nSession)
        {
            // EnterInventory runs before the try block, so if it throws, the finally does not
            // clear a flag that belongs to another inventory.
            EnterInventory();
            try
            {
                var timestamp = DateTime.Now;
                // The dictionaries are instance fields, so results from the previous call are
                // dropped here.
                _dictTags.Clear();
                _dictTime.Clear();

                // The tag set is built once per call, and the loop below only picks from it, so
                // the result can never hold more distinct tags than this set.
                var virtual_tags = CreateVirtualTags(readTid, readUser, readReserved);

                // Seeded from the current millisecond, so only 1000 different pick sequences are
                // possible.
                Random r = new Random(DateTime.Now.Millisecond);
                TimeSpan ts;
                do
                {
                    var tmp_timestamp = DateTime.Now;
                    // With no enabled antennas or a zero tag count, the loop exits at once and the
                    // result is empty.
                    if (virtual_tags.Count == 0)
                        break;

                    int index = r.Next(virtual_tags.Count);
                    var tag = virtual_tags[index];
                    tag.LastTimeSeen = DateTime.Now;

                    // Sightings are keyed by the hash of TagId, so two tags with the same id are
                    // merged into one entry.
                    int hash = tag.TagId.GetHashCode();

                    RfidTag supsend_tag;
                    if (_dictTags.TryGetValue(hash, out supsend_tag))
                    {
                        DateTime supsend_time;
                        // The first repeat of a tag seeds its last counted time from
                        // FirstTimeSeen.
                        if (!_dictTime.TryGetValue(hash, out supsend_time))
                        {
                            _dictTime[hash] = supsend_tag.FirstTimeSeen;
                            supsend_time = supsend_tag.FirstTimeSeen;
                        }

                        ts = tag.LastTimeSeen - supsend_time;
                        // Example: with dueTime 100 and FirstTimeSeen at t0, a pick at t0+40 is
                        // ignored, while a pick at t0+120 raises SeenCount and makes t0+120 the
                        // new reference time.
                        if (ts.TotalMilliseconds >= dueTime)
                        {
                            _dictTime[hash] = tag.LastTimeSeen;

                            supsend_tag.LastTimeSeen = tag.LastTimeSeen;
                            supsend_tag.PeakRSSI = tag.PeakRSSI;
                            supsend_tag.SeenCount++;
                        }
                    }
                    else
                    {
                        _dictTags.Add(hash, tag);
                    }

                    // Elapsed time is measured from the start of the iteration, so the body always
                    // runs at least once and readTime 0 gives exactly one pick.
                    ts = tmp_timestamp - timestamp;
                } while (ts.TotalMilliseconds < readTime);

                var result = new RfidTagCollection();
                result.AddRange(_dictTags.Values);
                return result;
            }
            finally
            {
                LeaveInventory();
            }
        }

        /// <summary>
        /// Запустить опрос. Выполняет опрос в течение readTime миллисекунд, затем останавливает опрос. 
        /// Результат опроса можно получить после остановки при вызове LookupTagsEnd()
        /// </summary>
        /// <param name="readTime">Время опроса в миллисекундах</param>
        /// <param name="password">Пароль доступа к памяти меток</param>
        /// <param name="readTid">Считать блок TID</param>
        /// <param name="readUser">Считать USER блок</param>
        /// <param name="readReserved">Считать блок с паролями</param>
        /// <returns>ID команды, нужен для проверки завершения и/или остановки команды</returns>
        protected override string LookupTagsBegin_Impl(int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime, int session, uint tidReadWordsCount = 8, uint userReadWordsCount = 32)
        {
            // The flag taken here is released only by LookupTagsEnd, so every Begin must be
            // followed by End or later lookups throw Inventory_is_in_progress.
            EnterInventory();
            LookupTagsBegin_flag = true;
            LookupTagsBegin_timestamp = DateTime.Now;
            // The command is created before the tags, so CreateVirtualTags stamps this command
            // onto every tag, and its Id is the value returned.
            LookupTags_command = new RfidReadCommand();

            lock (tags)
            {
                tags.Clear();
                all_tags.Clear();
            }

            LookupTags_Prepare(readTime, readTid, readUser, readReserved, dueTime, session, tidReadWordsCount, userReadWordsCount);
            // The loop runs on a pool thread while this method returns at once; it stops after
            // readTime, when LookupTagsEnd clears the begin flag, or when no tags exist.
            ThreadPool.QueueUserWorkItem((o) =>
            {
                var timestamp = DateTime.Now;

                var virtual_tags = CreateVirtualTags(readTid, readUser, readReserved);

                Random r = new Random(DateTime.Now.Millisecond);
                TimeSpan ts;
                do
                {
                    if (!LookupTagsBegin_flag || virtual_tags.Count == 0)
                    {
                        break;
                    }

                    int index = r.Next(virtual_tags.Count);
                    var tag = virtual_tags[index];
                    // Unlike LookupTags, no merging is done here: every pick, including repeats of
                    // the same tag, is published through event_Tags_lastTag and a separate
                    // OnReadComplete call.
                    event_Tags_lastTag = tag;
                    OnReadComplete();

                    ts = DateTime.Now - timestamp;
                } while (ts.TotalMilliseconds < readTime);
            });
            return LookupTags_command.Id;
        }

        /// <summary>
        /// Дождаться завершения начатой ранее асинхронной команды поиска. 
        /// </summary>
        public override RfidTagCollection LookupTagsEnd()
        {
            // Clearing the flag only asks the worker to stop at its next pass; this method does
            // not wait for it, so a pick already in flight can still be raised.
            LookupTagsBegin_flag = false;
            try
            {
                // The reference is taken before the swap, so the caller gets the filled
                // collection, while later additions go to the fresh one.
                var tags_all = all_tags;
                RfidTagCollection ret = tags;
                lock (ret)
                {
                    all_tags = new RfidTagCollection();
                }
                return ret = tags_all;
            }
            finally
            {
                LeaveInventory();
            }
        }

        private List<int> CollectEnabledAntennas()
        {
            var enabled = new List<int>();
            foreach (var ant in capabilities.Antennas)
            {
                // Only an explicit false excludes an antenna; true and null (unknown) both count
                // as enabled.
                if (ant.IsEnabled != false)
                    enabled.Add(ant.Id);
            }
            return enabled;
        }

        private RfidTagCollection CreateVirtualTags(bool readTid, bool readUser, bool readReserved)
        {
            var r = new RfidTagCollection();

            var antennasEnabled = CollectEnabledAntennas();
            if (antennasEnabled.Count > 0)
            {
                // Example: with TagsToReadMin 5 and TagsToReadMax 10, the total is 5 plus
                // rand.Next(5), so 5 to 9. When both are equal, rand.Next(0) returns 0 and the
                // total is exactly that value; reversed bounds give the same range because of Min
                // and Abs.
                int total = Math.Min(RfidReader.VirtualMode.TagsToReadMin, RfidReader.VirtualMode.TagsToReadMax) + rand.Next(Math.Abs(RfidReader.VirtualMode.TagsToReadMax - RfidReader.VirtualMode.TagsToReadMin));
                // As many tags as possible come from the custom set, and the remainder is
                // generated.
                int customCount = Math.Min(total, RfidReader.VirtualMode.CustomTags.Count);
                int joinedCount = total - customCount;

                //выбираем теги из набора
                for (int i = 0; i < customCount; i++)
                {
                    // Indexes are drawn with replacement, so the same custom tag can be picked
                    // more than once and the distinct count can be lower than customCount.
                    int index = rand.Next(RfidReader.VirtualMode.CustomTags.Count);
                    var tag = RfidReader.VirtualMode.CustomTags[index];
                    // The tag objects stored in VirtualMode.CustomTags are modified here, so their
                    // times, RSSI, reader, command and banks carry over between lookups.
                    tag.FirstTimeSeen = tag.LastTimeSeen = DateTime.Now;
                    // PeakRSSI falls between 34 and 254, because the upper bound of Random.Next is
                    // exclusive.
                    tag.PeakRSSI = rand.Next(34, 255);
                    tag.Reader = this;
                    tag.Command = LookupTags_command;
                    if (readReserved)
                        tag.reserved = new RfidTag.RESERVED_BANK(0u, 0u, new byte[0]);
                    if (readTid)
                        tag.tid = new RfidTag.TID_BANK((ushort)rand.Next(4095), (ushort)rand.Next(4095), rand.Next(100000000).ToString());

                    if (readUser)
                        tag.user = RfidTag.USER_BANK.Decode(rand.Next().ToString("X16") + rand.Next().ToString("X16"));

                    r.Add(tag);
                }

                //генерируем необходимое количество
                for (int i = 0; i < joinedCount; i++)
                {
                    // The bounds are ordered here, so reversed JoinedTagsMin and JoinedTagsMax
                    // settings still produce a valid range for CreateRandomTag.
                    var min = Math.Min(RfidReader.VirtualMode.JoinedTagsMin, RfidReader.VirtualMode.JoinedTagsMax);
                    var max = Math.Max(RfidReader.VirtualMode.JoinedTagsMin, RfidReader.VirtualMode.JoinedTagsMax);
                    var tag = RfidTag.CreateRandomTag(this, LookupTags_command, min, max, antennasEnabled, readTid, readUser,
                                                      readReserved);
                    // The insert position ranges from 0 to Count, so generated tags are mixed in
                    // among the custom tags instead of being appended after them.
                    r.Insert(rand.Next(r.Count + 1), tag);
                }
            }
            return r;
        }

        /// <summary>
        /// Чтение EPC банка UII для одной метки
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // A custom tag with this id always answers with its stored EPC, without the random
            // failure that other ids get.
            foreach (var tag in RfidReader.VirtualMode.CustomTags)
                if (tag.TagId == tagId)
                    return new RfidTag.EPCUII_BANK(tag.EPC);

            // For other ids, tagId is decoded as an EPC; a valid one is returned half the time,
            // and an invalid one always yields null.
            var epc = Epc.Decode(tagId, false);
            if (epc.IsValid && rand.Next(2) == 1)
                return new RfidTag.EPCUII_BANK(epc);
            return null;
        }

        /// <summary>
        /// Чтение RESERVED банка
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // Outcomes: half the time a bank with zero passwords, a quarter of the time the
            // "ACCESS" bank, and a quarter of the time an RfidException.
            if (rand.Next(2) != 0)
                return new RfidTag.RESERVED_BANK(0u, 0u, new byte[0]);
            if (rand.Next(2) == 0)
                return new RfidTag.RESERVED_BANK("ACCESS");
            throw new RfidException(String.Format(SR.Read_wait, tagId));
        }

        /// <summary>
        /// Чтение TID банка
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            var r = rand.Next(2);
            // Half of the calls fail with RfidException before any tag is looked up.
            if (r != 0)
            {
                var res = new RfidTag.TID_BANK((ushort)rand.Next(4095), (ushort)rand.Next(4095), rand.Next(100000000).ToString());
                if (RfidReader.VirtualMode.Enabled)
                {
                    foreach (var tag in RfidReader.VirtualMode.CustomTags)
                        if (tag.TagId == tagId)
                        {
                            // A custom tag keeps the first TID it receives, so repeated successful
                            // reads of it return the same bank, while unknown ids get a new random
                            // bank each time.
                            if (tag.tid == null)
                                tag.tid = res;
                            return tag.tid;
                        }
                }
                return res;
            }
            else throw new RfidException(String.Format(SR.Read_wait, tagId));
        }

        /// <summary>
        /// Считать TID для всех меток <see cref="LookupTags"/>
        /// </summary>
        /// <param name="readTime">Время опроса в миллисекундах</param>
        /// <param name="accessPassword">пароль доступа к меткам</param>
        /// <returns>TID банки для каждой считанной метки</returns>
        public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // With virtual mode off, the result is an empty collection rather than an exception.
            if (!RfidReader.VirtualMode.Enabled)
                return new RfidTagCollection();

            var tags = LookupTags(readTime);
            foreach (var tag in tags)
            {
                // TIDs already set, for example by CreateVirtualTags when readTid was true, are
                // kept as they are.
                if (tag.tid == null)
                    tag.tid = new RfidTag.TID_BANK((ushort)rand.Next(4095), (ushort)rand.Next(4095), rand.Next(100000000).ToString());
            }
            return tags;
        }

        /// <summary>
        /// Чтение USER банка
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            var r = rand.Next(2);
            if (r != 0)
            {
                var random = rand.Next().ToString("X16") + rand.Next().ToString("X16");
                if (RfidReader.VirtualMode.Enabled)
                {
                    foreach (var tag in RfidReader.VirtualMode.CustomTags)
                        if (tag.TagId == tagId)
                        {
                            // As in ReadTID, a custom tag keeps its first USER bank, so later
                            // successful reads return the same data.
                            if (tag.user == null)
                                tag.user = RfidTag.USER_BANK.Decode(random);
                            return tag.user;
                        }
                }
                return RfidTag.USER_BANK.Decode(random);
            }
            else throw new RfidException(String.Format(SR.Read_wait, tagId));
        }

        /// <summary>
        /// Считать USER для всех меток <see cref="LookupTags"/>
        /// </summary>
        /// <param name="readTime">Время опроса в миллисекундах</param>
        /// <param name="accessPassword">пароль доступа к меткам</param>
        /// <returns>USER банки для каждой считанной метки</returns>
        public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            if (!RfidReader.VirtualMode.Enabled)
                return new RfidTagCollection();

            var tags = LookupTags(readTime);
            foreach (var tag in tags)
            {
                // Only tags that do not yet have a USER bank get one, so existing data is never
                // replaced.
                if (tag.user == null)
                {
                    var random = rand.Next().ToString("X16") + rand.Next().ToString("X16");
                    tag.user = RfidTag.USER_BANK.Decode(random);
                }
            }
            return tags;
        }

        /// <summary>
        /// Записать в метку EPC UII
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки, в которую производится запись</param>
        /// <param name="epcuii">Данные для записи</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            if (!epcuii.IsValid)
                throw new ArgumentException("epcuii");

            if (RfidReader.VirtualMode.Enabled)
            {
                // Every custom tag whose id matches is rewritten, not just the first one. If
                // nothing matches or the tag is locked, the call returns without an error.
                foreach (var tag in RfidReader.VirtualMode.CustomTags)
                    if (tag.TagId == tagId)
                    {
                        var vtag = tag as VirtualRfidTag;
                        if (vtag == null || (!vtag.Locked))
                        {
                            tag.Identity = epcuii;
                            // After this write, the tag answers to the binary string of the new
                            // identity, so later calls must use that id.
                            tag.TagId = epcuii.BinaryString;
                        }
                    }
            }
        }

        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Запись EPC UII memory банка в метку идертифицированную по TID
        /// </summary>
        /// <param name="tagId">EPC UII идентификатор метки, в которую производится запись</param>
        /// <param name="tid">данные TID для поиска метки, в которую производится запись</param>
        /// <param name="epcuii">Данные для записи</param>
        /// <param name="accessPassword">пароль доступа к метке</param>
        /// <param name="lock">Если true, то после записи метка будет заблокирована от повторной записи</param>
        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            if (tid == null)
                throw new ArgumentException(SR.Invalid_TID_string, "tid");
            if (!epcuii.IsValid)
                throw new ArgumentException("epc");

            if (RfidReader.VirtualMode.Enabled)
            {
                foreach (var tag in RfidReader.VirtualMode.CustomTags)
                    if (tag.TagId == tagId && tag.tid != null && tag.tid.BinaryString == tid.BinaryString)
                    {
                        var vtag = tag as VirtualRfidTag;
                        if (vtag == null || (!vtag.Locked))
                        {
                            tag.Identity = epcuii;
                            tag.TagId = epcuii.BinaryString;
                            if (vtag != null)
                                vtag.Locked = _lock;
                            return;
                        }
                    }
            }
            // Reached when virtual mode is off, no tag matches, or every matching tag is locked.
            throw new RfidException(String.Format(SR.Write_wait, tagId));
        }

        /// <summary>
        /// Maps the hash of a tag id to the first tag object seen with that id during the current
        /// LookupTags call.
        /// </summary>
        private Dictionary<int, RfidTag> _dictTags = new Dictionary<int, RfidTag>();
        /// <summary>
        /// Holds, for each tag-id hash, the time of the last sighting that was counted against
        /// dueTime.
        /// </summary>
        private Dictionary<int, DateTime> _dictTime = new Dictionary<int, DateTime>();

        /// <summary>
        /// Разрешить работу антенны
        /// </summary>
        /// <param name="antennaId">id антенны: 1, 2, 3, 4 ...</param>
        public override void EnableAntenna(int antennaId)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            // Antenna id 1 maps to position 0 and id 2 to position 1, matching the order in which
            // the constructor added them.
            capabilities.Antennas[antennaId - 1].IsEnabled = true;
        }

        /// <summary>
        /// Отключить работу антенны
        /// </summary>
        /// <param name="antennaId">id антенны: 1, 2, 3, 4 ...</param>
        public override void DisableAntenna(int antennaId)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            capabilities.Antennas[antennaId - 1].IsEnabled = false;
        }

        /// <summary>
        /// Установить мощность радио-излучения для антенны в дицабелах
        /// </summary>
        /// <param name="antennaId">id антенны: 1, 2, 3, 4 ...</param>
        /// <param name="powerLevel">Уровень мощности в дЦ <see cref="RfidAntennaInfo.PowerStep"/></param>
        /// <returns>Фактическая установленная на антенне мощность в дцБм</returns>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            // The level is scaled by 1.4, so level 10 gives 14.0; the stored value is then read
            // back and returned.
            capabilities.Antennas[antennaId - 1].TransmitPower = ((decimal)powerLevel) * 1.4m;
            return capabilities.Antennas[antennaId - 1].TransmitPower;
        }

        protected override void DisconnectImpl()
        {
            // Only the connection flag changes; antenna flags keep their values until the next
            // connect overwrites them.
            isConnected = false;
        }
    }
}
