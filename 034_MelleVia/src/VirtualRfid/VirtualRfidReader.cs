/*
 * Simulates an RFID reader in software: it pretends to connect, invents tag populations from the
 * VirtualMode settings and custom tag list, and answers read and write calls with random or stored
 * data. The synchronous LookupTags path generates tags, samples them randomly for readTime
 * milliseconds and merges repeat sightings by tag ID. The asynchronous path is different:
 * LookupTagsBegin_Impl starts an InventoryWorker on the thread pool that publishes one random tag
 * per step through OnReadComplete, and LookupTagsEnd stops it. Both paths share the
 * lookupInProgress flag, so each Begin must be matched by an End before another lookup can start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelleVia;
using MelleVia.GS1;
using MelleVia.Etc;

namespace VirtualRfid
{
    /// <summary>
    /// Reader backed by VirtualMode data; every operation except Disconnect requires a prior
    /// successful connect, or it throws InvalidOperationException.
    /// </summary>
    class VirtualRfidReader : RfidReader
    {
        object url;
        bool isConnected;
        object lastTags;
        object newTags;

        /// <summary>
        /// Cast to RfidReaderCapabilities wherever used; its Antennas list drives both the connect
        /// state and which antenna IDs new random tags may carry.
        /// </summary>
        object capabilities;
        /// <summary>
        /// Shared by all instances; drives tag counts, RSSI, bank contents and the simulated read
        /// failures.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// Set and cleared under Monitor on this in BeginLookup and EndLookup, so only one lookup,
        /// synchronous or background, can run at a time.
        /// </summary>
        bool lookupInProgress;

        /// <summary>
        /// Both maps are keyed by the hash of TagId and are cleared at the start of each
        /// synchronous lookup.
        /// </summary>
        Dictionary<int, RfidTag> foundTags = new Dictionary<int, RfidTag>();
        Dictionary<int, DateTime> reportTimes = new Dictionary<int, DateTime>();
        /// <summary>
        /// Written by the caller's thread and polled by the InventoryWorker loop to stop the
        /// background inventory.
        /// </summary>
        bool inventoryRunning;

        DateTime lookupStartTime;
        object currentCommand;
        int timeout;

        public override string DisplayName
        {
            get { return SR.Virtual_reader_name; }
        }

        public override string Url
        {
            get { return url as string; }
        }

        public override string Id
        {
            // The reader's ID is the runtime class name, so every instance reports the same ID.
            get { return this.GetType().Name; }
        }

        public override bool IsConnected
        {
            get { return isConnected; }
        }

        protected override void ConnectWithPasswordImpl(string address, string password)
        {
            // Connecting fails outright when virtual mode is off.
            if (!VirtualMode.Enabled)
                throw new ApplicationException("Virtual mode is disabled");

            isConnected = true; // Pretend connection established

            bool? connected = true;
            // A non-null address marks every antenna enabled and connected; a null address sets
            // both to null, which GetEnabledAntennaIds still treats as enabled.
            bool? state = address != null ? connected : null;
            foreach (RfidAntennaInfo antenna in ((RfidReaderCapabilities)capabilities).Antennas)
            {
                antenna.IsEnabled = state;
                antenna.IsConnected = state;
            }
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            return (RfidReaderCapabilities)capabilities;
        }


        void BeginLookup()
        {
            // The first check runs without the lock so the common busy case fails fast; the same
            // check is repeated under the lock because another thread may claim the flag between
            // the two.
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            if (lookupInProgress == true)
                throw new InvalidOperationException(SR.Inventory_is_in_progress);

            Monitor.Enter(this);
            try
            {
                if (lookupInProgress == true)
                    throw new InvalidOperationException(SR.Inventory_is_in_progress);
                lookupInProgress = true;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        void EndLookup()
        {
            // Returns without locking if no lookup is active, so calling it twice is harmless.
            if (!lookupInProgress)
                return;
            Monitor.Enter(this);
            try
            {
                lookupInProgress = false;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public override bool LookupTagsInProgress
        {
            get { return lookupInProgress; }
        }

        protected override void HardwarePrepareLookupInternal()
        {
            // Copies the due time from InternalLookupParams into _nDueTime before the hardware
            // lookup starts.
            _nDueTime = InternalLookupParams.DueTime;
        }

        public override RfidTagCollection LookupTags(int readTime, uint password, bool readTid, bool readUser, bool readReserved)
        {
            // The uint password is cast to int, and dueTime is int.MaxValue, so a repeat sighting
            // of a tag never reaches the due time and never increments SeenCount.
            return this.LookupTags(readTime, (int)password, readTid, readUser, readReserved, int.MaxValue);
        }


        public override RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime)
        {
            // Uses session 0 when no session is given.
            return LookupTags(readTime, password, readTid, readUser, readReserved, dueTime, 0);
        }

        protected override void HardwareLookupTagsBegin(bool a, uint b)
        {
            base.HardwareLookupTagsBegin(a, b);
        }

        /// <summary>
        /// Samples a freshly generated tag set in a tight loop for readTime milliseconds; password
        /// and session do not affect the result.
        /// </summary>
        public override RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int session)
        {
            RfidTagCollection tags;
            Random tagRandom;
            DateTime seedTime;
            TimeSpan elapsed;

            // Throws if another lookup is active; the finally block releases the flag even when
            // generation or sampling throws.
            BeginLookup();

            try
            {
                DateTime startTime = DateTime.Now;
                foundTags.Clear();
                reportTimes.Clear();

                tags = GenerateTags(readTid, readUser, readReserved);
                // With no enabled antennas GenerateTags returns nothing, and the lookup returns an
                // empty collection without sampling.
                if (tags.Count == 0)
                    return new RfidTagCollection();
                seedTime = DateTime.Now;
                // Seeded from the millisecond part of the clock, so the seed is only one of 1000
                // values.
                tagRandom = new Random(seedTime.Millisecond);

                // Do-while, so at least one tag is drawn even when readTime is zero or negative.
                do
                {
                    DateTime iterationTime = DateTime.Now;

                    int index = tagRandom.Next(tags.Count);
                    RfidTag tag = tags[index];
                    // Updated on every draw; the dueTime check below only gates the report time,
                    // the RSSI copy and SeenCount.
                    tag.LastTimeSeen = DateTime.Now;

                    int key = tag.TagId.GetHashCode();
                    RfidTag found;
                    if (foundTags.TryGetValue(key, out found))
                    {
                        DateTime reportTime;
                        // The report time is created lazily, starting from the tag's first
                        // sighting.
                        if (!reportTimes.TryGetValue(key, out reportTime))
                        {
                            reportTimes[key] = found.FirstTimeSeen;
                            reportTime = found.FirstTimeSeen;
                        }

                        elapsed = tag.LastTimeSeen - reportTime;
                        // A repeat counts only once dueTime ms have passed since the last counted
                        // report. With dueTime 100 and first sight at t=0, a draw at t=50 is
                        // ignored and a draw at t=120 increments SeenCount and moves the report
                        // time to 120.
                        if (elapsed.TotalMilliseconds >= dueTime)
                        {
                            reportTimes[key] = tag.LastTimeSeen;
                            found.LastTimeSeen = tag.LastTimeSeen;
                            found.PeakRSSI = tag.PeakRSSI;
                            int seenCount = found.SeenCount;
                            found.SeenCount = seenCount + 1;
                        }
                    }
                    else
                    { 
                        foundTags.Add(key, tag);
                    } 
                    // Measured from the time taken at the top of the iteration, so the last
                    // iteration starts before readTime elapses.
                    elapsed = iterationTime - startTime;
                }
                while (elapsed.TotalMilliseconds < readTime);

                RfidTagCollection result = new RfidTagCollection();
                result.AddRange(foundTags.Values);
                return result;
            }
            finally
            {
                EndLookup();
            }
        }

        /// <summary>
        /// Holds a copy of the BeginLookup arguments and runs the background inventory for
        /// LookupTagsBegin_Impl on a thread-pool thread.
        /// </summary>
        private sealed class InventoryWorker
        {
            public bool readTid;
            public bool readUser;
            public bool readReserved;
            public int readTime;
            public VirtualRfidReader owner;

            internal void RunInventory(object state)
            {
                DateTime startTime;
                startTime = DateTime.Now;
                // Tags are generated once per run, so the whole background inventory draws from
                // one fixed set.
                RfidTagCollection tags = owner.GenerateTags(readTid, readUser, readReserved); // get list of tags
                // If no antenna is enabled the worker ends at once, but lookupInProgress stays set
                // until LookupTagsEnd runs.
                if (tags.Count == 0)
                    return;

                Random tagRandom;
                DateTime seedTime;
                seedTime = DateTime.Now;
                tagRandom = new Random(seedTime.Millisecond);

                // Stops when LookupTagsEnd clears inventoryRunning or when readTime ms have
                // passed, whichever comes first.
                while (owner.inventoryRunning)
                {
                    int index;
                    index = tagRandom.Next(tags.Count);
                    // Each draw is handed over by setting event_Tags_lastTag and then raising
                    // OnReadComplete; the same tag can be reported many times.
                    owner.event_Tags_lastTag = tags[index];
                    owner.OnReadComplete();
                    TimeSpan elapsed;
                    elapsed = DateTime.Now - startTime;
                    if (elapsed.TotalMilliseconds >= readTime)
                        break;
                }
            }
        }

        /// <summary>
        /// Starts a background inventory and returns the ID of a new read command; password,
        /// dueTime, session and both options are not used.
        /// </summary>
        protected override string LookupTagsBegin_Impl(int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime, int session, uint option1 = 8, uint option2 = 32)
        {
            InventoryWorker worker = new InventoryWorker();
            worker.owner = this;
            worker.readTid = readTid;
            worker.readUser = readUser;
            worker.readReserved = readReserved;
            worker.readTime = readTime;

            // Claims the lookup flag before any shared state changes, so a rejected call leaves a
            // running inventory untouched.
            BeginLookup();

            // Set before the work item is queued, so the worker's loop does not exit on its first
            // check.
            inventoryRunning = true;
            lookupStartTime = DateTime.Now;
            // Created before the worker starts, so tags generated by this run carry this command.
            currentCommand = new RfidReadCommand();

            RfidTagCollection previousTags = (RfidTagCollection)lastTags;
            // The lastTags object serves as the lock for both collections; LookupTagsEnd takes the
            // same lock when it swaps newTags.
            lock (previousTags)
            {
                ((RfidTagCollection)lastTags).Clear();
                ((RfidTagCollection)newTags).Clear();
            }

            ThreadPool.QueueUserWorkItem(new WaitCallback(worker.RunInventory));

            return ((RfidCommand)currentCommand).Id;
        }

        /// <summary>
        /// Stops the background inventory and hands back the newTags collection as it stood,
        /// replacing it with an empty one for the next run.
        /// </summary>
        public override RfidTagCollection LookupTagsEnd()
        {
            RfidTagCollection collected, previous;

            try
            {
                // The worker sees this on its next loop check and exits; this method does not wait
                // for it.
                inventoryRunning = false;
                collected = (RfidTagCollection)newTags;
                previous = (RfidTagCollection)lastTags;

                lock (previous)
                {
                    newTags = new RfidTagCollection();
                }

                previous = collected;

                return previous;
            }
            finally
            {
                // Releases the lookup flag even if the swap throws.
                EndLookup();
            }
        }

        List<int> GetEnabledAntennaIds()
        {
            List<int> antennaIds = new List<int>();
            foreach (RfidAntennaInfo antenna in ((RfidReaderCapabilities)capabilities).Antennas)
            {
                // Uses != false so antennas whose IsEnabled is null, as after a connect with a
                // null address, are counted as enabled.
                if (antenna.IsEnabled != false)
                {
                    antennaIds.Add(antenna.Id);
                }
            }
            return antennaIds;
        }

        /// <summary>
        /// Builds one simulated field of tags: some drawn from VirtualMode.CustomTags with fresh
        /// timing, RSSI and optional banks, the rest random tags inserted at random positions.
        /// </summary>
        RfidTagCollection GenerateTags(bool readTid, bool readUser, bool readReserved)
        {
            RfidTagCollection tags;
            List<int> antennaIds;

            tags = new RfidTagCollection();
            antennaIds = GetEnabledAntennaIds();
            // With no enabled antenna, no tag can be seen.
            if (antennaIds.Count <= 0)
            {
                return tags;
            }

            int tagsToRead, knownCount, unknownCount;
            // Picks a count in the range from min up to max minus one, whatever the order of the
            // two settings. With min 5 and max 10 this is 5 + Next(5), giving 5 to 9; with equal
            // values Next(0) returns 0, so exactly min tags.
            tagsToRead = Math.Min(VirtualMode.TagsToReadMin, VirtualMode.TagsToReadMax) + random.Next(Math.Abs(VirtualMode.TagsToReadMax - VirtualMode.TagsToReadMin));
            // Custom tags fill the count first; only the remainder is random.
            knownCount = Math.Min(tagsToRead, VirtualMode.CustomTags.Count);
            unknownCount = tagsToRead - knownCount;

            int itag;
            for (itag = 0; itag < knownCount; itag++)
            {
                // Indexes are drawn independently, so the same custom tag object can appear more
                // than once and its fields are overwritten on each pick.
                int tagIndex = random.Next(VirtualMode.CustomTags.Count);
                RfidTag tag = VirtualMode.CustomTags[tagIndex];
                DateTime now = DateTime.Now;
                tag.LastTimeSeen = now;
                tag.FirstTimeSeen = now;
                // Random RSSI between 34 and 254 inclusive.
                tag.PeakRSSI = random.Next(34, 255);
                tag.Reader = this;
                tag.Command = (RfidCommand)currentCommand;
                if (readReserved)
                {
                    tag.ReservedBank = new RfidTag.RESERVED_BANK(0, 0, new byte[0]);
                }
                if (readTid)
                {
                    tag.TidBank = new RfidTag.TID_BANK((ushort)random.Next(4095), (ushort)random.Next(4095), random.Next(100000000).ToString());
                }
                if (readUser)
                {
                    // User bank data is two random non-negative integers written as decimal digits
                    // and joined.
                    tag.UserBank = RfidTag.USER_BANK.Decode(random.Next().ToString("0") + random.Next().ToString("0"));
                }
                tags.Add(tag);
            }

            // generate unknown tags
            for (itag = 0; itag < unknownCount; itag++)
            {
                // The bounds are sorted so a reversed min and max configuration still gives a
                // valid range.
                int joinedMin = Math.Min(VirtualMode.JoinedTagsMin, VirtualMode.JoinedTagsMax);
                int joinedMax = Math.Max(VirtualMode.JoinedTagsMin, VirtualMode.JoinedTagsMax);

                RfidTag newTag = RfidTag.CreateRandomTag(this, (RfidCommand)currentCommand, joinedMin, joinedMax, antennaIds, readTid, readUser, readReserved);
                // Next(Count + 1) allows insertion at the end as well as before any existing tag.
                tags.Insert(random.Next(tags.Count + 1), newTag);
            }
            return tags;
        }

        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int password)
        {
            Epc epc;

            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // A matching custom tag always returns its stored EPC, even if its ID would not
            // decode.
            foreach (RfidTag tag in VirtualMode.CustomTags)
            {
                if (tag.TagId == tagId)
                    return new RfidTag.EPCUII_BANK(tag.EPC);
            }

            // For other IDs the ID itself is decoded as an EPC; an invalid one returns null.
            epc = Epc.Decode(tagId, false);
            if (!epc.IsValid)
            {
                return null;
            }

            // A valid but unknown tag is found only half the time; otherwise null simulates a
            // failed read.
            if (random.Next(2) != 1)
            {
                return null;
            }

            return new RfidTag.EPCUII_BANK(epc);
        }

        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int password)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // Half the reads return an empty reserved bank, a quarter return a bank built from a
            // fixed string, and the last quarter throw as a failed read.
            if (random.Next(2) != 0)
                return new RfidTag.RESERVED_BANK(0, 0, new byte[0]);
            if (random.Next(2) == 0)
                return new RfidTag.RESERVED_BANK("1234");

            throw new RfidException(string.Format(SR.Read_wait, tagId));
        }

        public override RfidTag.TID_BANK ReadTID(string tagId, int password)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // Half of all reads fail with RfidException before any data is produced.
            if (random.Next(2) == 0)
                throw new RfidException(string.Format(SR.Read_wait, tagId));

            // Random TID bank: two values from 0 to 4094 and a serial of up to eight decimal
            // digits.
            RfidTag.TID_BANK tidBank = new RfidTag.TID_BANK((ushort)random.Next(4095), (ushort)random.Next(4095), random.Next(100000000).ToString());
            if (!VirtualMode.Enabled)
            {
                return tidBank;
            }

            foreach (RfidTag tag in VirtualMode.CustomTags)
            {
                if (tag.TagId != tagId)
                    continue;
                // The first successful read stores the TID on the custom tag, so later reads of
                // that tag return the same bank.
                if (tag.TidBank == null)
                {
                    tag.TidBank = tidBank;
                }
                return tag.TidBank;
            }

            return tidBank;
        }

        /// <summary>
        /// Runs a synchronous lookup for readTime and gives every returned tag a TID, keeping any
        /// it already has; with virtual mode off it returns an empty collection.
        /// </summary>
        public override RfidTagCollection ReadTIDs(int readTime, int password)
        {
            RfidTagCollection tags;

            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            if (!VirtualMode.Enabled)
            {
                return new RfidTagCollection();
            }

            tags = LookupTags(readTime);
            foreach (RfidTag tag in tags)
            {
                if (tag.TidBank == null)
                {
                    tag.TidBank = new RfidTag.TID_BANK((ushort)random.Next(4095), (ushort)random.Next(4095), random.Next(100000000).ToString());
                }
            }
            return tags;
        }

        public override RfidTag.USER_BANK ReadUSER(string tagId, int password)
        {
            string userData;

            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // Half of all reads fail with RfidException, as in ReadTID.
            if (random.Next(2) == 0)
            {
                throw new RfidException(string.Format(SR.Read_wait, tagId));
            }

            userData = random.Next().ToString("0") + random.Next().ToString("0");
            if (VirtualMode.Enabled)
            {
                foreach (RfidTag tag in VirtualMode.CustomTags)
                {
                    if (tag.TagId != tagId)
                        continue;
                    // Like ReadTID, the first read fixes the user bank on a custom tag; unknown
                    // IDs get new random data on every call.
                    if (tag.UserBank == null)
                        tag.UserBank = RfidTag.USER_BANK.Decode(userData);
                    return tag.UserBank;
                }
            }
            return RfidTag.USER_BANK.Decode(userData);
        }

        /// <summary>
        /// Same pattern as ReadTIDs, filling in user banks instead of TIDs.
        /// </summary>
        public override RfidTagCollection ReadUSERs(int readTime, int password)
        {
            RfidTagCollection tags;
            string userData;

            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            if (!VirtualMode.Enabled)
            {
                return new RfidTagCollection();
            }

            tags = LookupTags(readTime);
            foreach (RfidTag tag in tags)
            {
                if (tag.UserBank == null)
                {
                    userData = random.Next().ToString("0") + random.Next().ToString("0");
                    tag.UserBank = RfidTag.USER_BANK.Decode(userData);
                }
            }
            return tags;
        }

        public override void WriteEPCUII(string tagId, ObjectIdentity identity, int password)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            // The identity is validated before the virtual-mode check, so an invalid identity
            // throws even with virtual mode off.
            if (!identity.IsValid) throw new ArgumentException(SR.Invalid_EPC_string);

            if (!VirtualMode.Enabled)
                return;

            // Every unlocked custom tag with this ID is rewritten, and the method returns quietly
            // if none matches.
            foreach (RfidTag tag in VirtualMode.CustomTags)
            {
                if (tag.TagId != tagId)
                    continue;

                VirtualRfidTag virtualTag = tag as VirtualRfidTag;

                if (virtualTag != null && virtualTag.Locked)
                    continue;
                tag.Identity = identity;
                // The tag's ID becomes the new identity's binary string, so later calls must use
                // that new ID.
                tag.TagId = identity.BinaryString;
            }
        }


        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity identity, RfidTag.USER_BANK userBank, int password) 
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes a new identity only to an unlocked custom tag whose ID and TID binary string both
        /// match, and can lock it afterwards.
        /// </summary>
        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tidBank, ObjectIdentity identity, int password, bool lockTag)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

            if (tidBank == null)
            {
                throw new ArgumentException(SR.Invalid_TID_string, tagId);
            }
            if (!identity.IsValid)
            {
                throw new ArgumentException(SR.Invalid_EPC_string);
            }

            if (VirtualMode.Enabled)
            {
                foreach (RfidTag tag in VirtualMode.CustomTags)
                {
                    if (tag.TagId != tagId)
                        continue;
                    // A tag with no TID yet cannot match, so ReadTID must have assigned one first.
                    if (tag.TidBank == null || tag.TidBank.BinaryString != tidBank.BinaryString)
                        continue;

                    VirtualRfidTag virtualRfidTag = tag as VirtualRfidTag;

                    if (virtualRfidTag != null && virtualRfidTag.Locked)
                        continue;
                    tag.Identity = identity;
                    tag.TagId = identity.BinaryString;
                    // Only VirtualRfidTag instances can be locked; a locked tag is skipped by both
                    // write methods.
                    if (virtualRfidTag != null)
                        virtualRfidTag.Locked = lockTag;
                    return;
                }
            }
            // Reached when no tag matched or virtual mode is off, signalling a failed write.
            throw new RfidException(string.Format(SR.Write_wait, tagId));
        }

        public override void EnableAntenna(int antennaIndex)
        {
            // antennaIndex is a position in the Antennas list, not an antenna ID.
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            ((RfidReaderCapabilities)capabilities).Antennas[antennaIndex].IsEnabled = true;
        }

        public override void DisableAntenna(int antennaIndex)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            ((RfidReaderCapabilities)capabilities).Antennas[antennaIndex].IsEnabled = false;
        }

        public override decimal SetTransmitPower(int antennaIndex, int power)
        {
            if (!isConnected)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            ((RfidReaderCapabilities)capabilities).Antennas[antennaIndex].TransmitPower = power * 1.4m;
            return ((RfidReaderCapabilities)capabilities).Antennas[antennaIndex].TransmitPower;
        }


        protected override void DisconnectImpl()
        {
            // Only the connection flag is cleared; antenna states and any running lookup are left
            // as they are.
            isConnected = false;
        }

        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int password)
        {
            throw new NotSupportedException("Not Supported");
        }

        public override int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }
    }
}
