/*
 * Simulates an RFID reader for virtual mode. Instead of talking to hardware, it makes up tag reads
 * from the RfidReader.VirtualMode settings, mixing configured custom tags with randomly generated
 * ones. Connecting sets the antenna states, and every read, write and antenna call checks the
 * connection flag first. The blocking LookupTags runs on the caller's thread for the requested
 * duration and merges repeated sightings into one entry per tag id hash. The begin/end pair runs
 * its picks on a thread-pool worker and raises OnReadComplete for each one. Both inventory paths
 * share one in-progress flag, so only one can run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using MelleVia;
using MelleVia.Etc;
using MelleVia.GS1;

#pragma warning disable 67

namespace VirtualRfid
{
  class VirtualRfidReader : RfidReader
  {
    /// <summary>
    /// Kept as given to the constructor and returned unchanged by Url.
    /// </summary>
    private string _url;

    /// <summary>
    /// Set by ConnectWithPasswordImpl and cleared by DisconnectImpl; the read, write and antenna
    /// methods throw InvalidOperationException while it is false.
    /// </summary>
    private bool _fConnected = false;
    private RfidTagCollection _tags = new RfidTagCollection();
    /// <summary>
    /// Result collection for the begin/end inventory; LookupTagsEnd hands this instance to the
    /// caller and puts a fresh one in its place.
    /// </summary>
    private RfidTagCollection _otherTags = new RfidTagCollection();
    private RfidReaderCapabilities _readerCapabilities = new RfidReaderCapabilities();
    /// <summary>
    /// Static, so one generator is shared by all reader instances; it drives tag counts, custom-tag
    /// picks and the coin flips in the single-bank reads.
    /// </summary>
    private static Random _rand = new Random();

    /// <summary>
    /// Set by LookupTagsBegin_Impl and cleared by LookupTagsEnd; the worker thread checks it on
    /// each pass and stops early once it is false.
    /// </summary>
    private bool _managementScan = false;
    private DateTime _LookupTagsEndTime;
    /// <summary>
    /// Replaced with a new read command on each LookupTagsBegin_Impl and stamped onto the tags that
    /// CreateRandomTagsList returns; it stays null until the first begin call.
    /// </summary>
    private RfidCommand lastCommandHistory;
    /// <summary>
    /// Per-call state of the blocking LookupTags, keyed by the hash of TagId: the first tag seen
    /// for a key is kept here, and its SeenCount rises on later counted reads. Both dictionaries
    /// are cleared at the start of each call.
    /// </summary>
    private Dictionary<int, RfidTag> _tagsForRangeManagment = new Dictionary<int, RfidTag>();
    /// <summary>
    /// Start of the current repeat window for each key; it is seeded from the stored tag's
    /// FirstTimeSeen at the first repeat, then moved to the time of each counted read.
    /// </summary>
    private Dictionary<int, DateTime> _FirstTimeSeen = new Dictionary<int, DateTime>();

    #region ctor

    public VirtualRfidReader(string url)
      : base(url)
    {
      _url = url;

      // reader just constructed. set reader capablities field
      RfidAntennaInfo _info1 = new RfidAntennaInfo(1, null, null, 6.0M, 19.0m);
      RfidAntennaInfo _info2 = new RfidAntennaInfo(2, null, null, 6.0m, 19.0m);
      // Antennas with Ids 1 and 2 are added in that order, which the Id-minus-one indexing in
      // EnableAntenna, DisableAntenna and SetTransmitPower relies on.
      _readerCapabilities.Antennas.Add(_info1);
      _readerCapabilities.Antennas.Add(_info2);
    }
    #endregion ctor

    #region Base class implementation

    public override string DisplayName
    {
      get
      {
        return SR.Virtual_reader_name;
      }
    }

    public override string Url
    {
      get
      {
        return _url;
      }
    }

    public override string Id
    {
      get
      {
        return "Virtual";
      }
    }

    public override bool IsConnected
    {
      get
      {
        return _fConnected;
      }
    }

    protected override void ConnectWithPasswordImpl(string user, string password)
    {
      // Connecting is refused when virtual mode is off, so the flag stays false and the other
      // members keep throwing.
      if (!RfidReader.VirtualMode.Enabled) throw new ApplicationException("Virtual mode deactivated!, look at RfidReader.VirtualMode.Enabled");
      _fConnected = true;

      // A non-null user marks every antenna enabled and connected; a null user leaves both states
      // null, which GetEnabledAntennaIndexes still counts as enabled.
      bool? flag = (user != null ? true : new Nullable<bool>());
      foreach (var antenna in _readerCapabilities.Antennas)
      {
        antenna.IsEnabled = antenna.IsConnected = flag;
      }
    }

    public override RfidReaderCapabilities GetCapabilities()
    {
      return _readerCapabilities;
    }

    volatile bool _tagStreamOpened;

    /// <summary>
    /// Claims the single inventory slot shared by LookupTags and LookupTagsBegin_Impl. The unlocked
    /// check fails fast, and the check inside the lock stops two threads that both passed it from
    /// both claiming the slot.
    /// </summary>
    private void StreamLock()
    {
      if (!IsConnected)
      {
        throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
      }

      if (_tagStreamOpened)
      {
        throw new InvalidOperationException(SR.Inventory_is_in_progress);
      }
      
      // А вот теперь выставляем _tagStreamOpened в true строго с блокировкой по критической секции, 
      // потому что гарантированно знаем, что можно это сделать
      lock (this)
      {
        if (_tagStreamOpened)
        {
          throw new InvalidOperationException(SR.Inventory_is_in_progress);
        }
        _tagStreamOpened = true;
      }
    }

    /// <summary>
    /// Releases the slot; the early return when it is not held makes a second call harmless.
    /// </summary>
    private void StreamUnlock()
    {
      if (_tagStreamOpened == false)
      {
        // Blocking unsuccessful, so skip unlocking
        return;
      }
      lock (this)
        {
        _tagStreamOpened = false;
        }
    }

    public override bool LookupTagsInProgress
    {
      get
      {
        return _tagStreamOpened;
      }
    }

    protected override void HardwarePrepareLookupInternal()
    {
      _nDueTime = InternalLookupParams.DueTime;
    }

    public override RfidTagCollection LookupTags(int durationMs, uint maxCount, bool readTid, bool readUser, bool readReserved)
    {
      // The count is cast to int, and int.MaxValue as the repeat timeout means a tag picked again
      // within one call is effectively never counted twice.
      return LookupTags(durationMs, (int)maxCount, readTid, readUser, readReserved, int.MaxValue);
    }

    public override RfidTagCollection LookupTags(int durationMs, int maxCount, bool readTid, bool readUser, bool readReserved, 
                                                 int repetitiveReadTimeoutMs)
    {
      // This overload forwards its repetitiveReadTimeoutMs argument with the default tag source.
      return LookupTags(durationMs, maxCount, readTid, readUser, readReserved, repetitiveReadTimeoutMs, 0);
    }

    protected override void HardwareLookupTagsBegin(bool ReadBanksWorkaround, uint WordsToRead)
    {
        base.HardwareLookupTagsBegin(ReadBanksWorkaround, WordsToRead);
    }

    public override RfidTagCollection LookupTags(int durationMs, int maxCount, bool readTid, bool readUser, bool readReserved,
                                                 int repetitiveReadTimeoutMs, int tagsSource)
    {
      // Called before the try, so when it throws (not connected, or another inventory running) the
      // finally does not release a slot this call never took.
      StreamLock();

      try
      {
        DateTime _durationStart = DateTime.Now;
        _FirstTimeSeen.Clear();
        _tagsForRangeManagment.Clear();

        // The candidate set is built once per call; each pass below samples from it with
        // replacement, so a tag can be picked many times and some may never be picked.
        RfidTagCollection _readedTags = CreateRandomTagsList(readTid, readUser, readReserved);
        if (_readedTags.Count == 0)
          return new RfidTagCollection();

        // A local generator seeded from the current millisecond; inside this method it hides the
        // static _rand.
        Random _rand = new Random(DateTime.Now.Millisecond);

        TimeSpan _nowDelay;
        // At least one pass always runs. The exit test uses the elapsed time taken at the start of
        // a pass, so durationMs 0 takes exactly one tag, and 50 keeps going until a pass starts 50
        // ms or more after the call began.
        do
        {
          DateTime _iterationStart = DateTime.Now;

          // This picks a random tag on every pass. An empty list, when no antenna is enabled, is
          // handled before the loop.
          int _tagIndex = _rand.Next(_readedTags.Count);
          RfidTag _tagInList = _readedTags[_tagIndex];          

          _tagInList.LastTimeSeen = DateTime.Now;

          int _tagid = _tagInList.TagId.GetHashCode();  // At end any case hash must save against rollover
          RfidTag _tagInArray;
          // The first sighting of a key stores the picked tag. A later one counts only once the
          // window has passed: with repetitiveReadTimeoutMs 100 and a first sighting at 0 ms, a
          // pick at 60 ms is ignored, one at 120 ms raises SeenCount and moves the window start to
          // 120 ms, and the next counted pick needs 220 ms or more.
          if (_tagsForRangeManagment.TryGetValue(_tagid, out _tagInArray))
          {
            DateTime _firstSeenTagTime;
            if (!_FirstTimeSeen.TryGetValue(_tagid, out _firstSeenTagTime))
            {
              _FirstTimeSeen[_tagid] = _tagInArray.FirstTimeSeen;
              _firstSeenTagTime = _tagInArray.FirstTimeSeen;
            }
            _nowDelay = _tagInList.LastTimeSeen - _firstSeenTagTime;

            if (!(_nowDelay.TotalMilliseconds < repetitiveReadTimeoutMs))  // < вместо <= - Так HAL делает
            {
              _FirstTimeSeen[_tagid] = _tagInList.LastTimeSeen;
              _tagInArray.LastTimeSeen = _tagInList.LastTimeSeen;
              _tagInArray.PeakRSSI = _tagInList.PeakRSSI;//Allways Update Peak RSSI
              ++_tagInArray.SeenCount;
            }
          }
          else
            _tagsForRangeManagment.Add(_tagid, _tagInList);

          // Elapsed time up to the start of this pass, which the loop condition tests.
          _nowDelay = _iterationStart - _durationStart;
        }
        while (!(_nowDelay.TotalMilliseconds >= durationMs));

        RfidTagCollection results = new RfidTagCollection();
        
        // Holds one tag per key collected above, in the dictionary's enumeration order.
        results.AddRange(_tagsForRangeManagment.Values);

        return results;
      }
      finally
      {
        StreamUnlock();
      }
    }

    protected override string LookupTagsBegin_Impl(int msReadTime, uint maxCount, bool readTid, bool readUser, bool readReserved,
                                     int repetitiveReadTimeoutMs, int tagsSource, uint passwordBankSize = 8U, uint extraRxTimeout = 32)
    {
      // The slot taken here stays held after this method returns; only LookupTagsEnd releases it,
      // so the two must be called as a pair.
      StreamLock();

      _managementScan = true;
      _LookupTagsEndTime = DateTime.Now;

      lastCommandHistory = new RfidReadCommand();
      // _tags is the lock object shared with LookupTagsEnd's swap of _otherTags.
      lock (_tags)
      {
        _tags.Clear();
        _otherTags.Clear();
      }

      // The picks run on a thread-pool worker, so this call returns the command Id at once.
      ThreadPool.QueueUserWorkItem(
        delegate(object x)
        {
          DateTime start = DateTime.Now;
          RfidTagCollection tags = CreateRandomTagsList(readTid, readUser, readReserved);
          // With no enabled antenna, the worker ends without raising any read.
          if (tags.Count == 0) return;
          Random rnd = new Random(DateTime.Now.Millisecond);

          do
          {
            // Ends early once LookupTagsEnd clears the flag; otherwise the loop runs until
            // msReadTime has elapsed since the worker started.
            if (!_managementScan) break;

            int tIndex = rnd.Next(tags.Count);
            // Each pick is published through event_Tags_lastTag before OnReadComplete is raised,
            // so the handler sees the tag of this pass.
            this.event_Tags_lastTag = tags[tIndex];
            OnReadComplete();

          } while ((DateTime.Now - start).TotalMilliseconds < msReadTime);

        }

      );

      return lastCommandHistory.Id;
    }

    public override RfidTagCollection LookupTagsEnd()
    {
      try
      {
        _managementScan = false;

        // The current collection is returned and a fresh one is installed under the lock, so the
        // caller keeps the returned instance.
        RfidTagCollection result = _otherTags;
        lock (_tags)
        {
          _otherTags = new RfidTagCollection();
        }
        return result;
      }
      finally
      {
        // Releases the slot taken by LookupTagsBegin_Impl, even if the swap throws.
        StreamUnlock();
      }
    }

    private List<int> GetEnabledAntennaIndexes()
    {
      List<int> result = new List<int>();
      foreach (var antenna in _readerCapabilities.Antennas)
      {
        // Only an antenna explicitly set to false is left out; true and null both count as
        // enabled.
        if (antenna.IsEnabled.HasValue && !antenna.IsEnabled.Value)
          continue;

        result.Add(antenna.Id);
      }
      return result;
    }
    
    private RfidTagCollection CreateRandomTagsList(bool readTid, bool readUser, bool readReserved)
    {
      RfidTagCollection list = new RfidTagCollection();
      List<int> ants = GetEnabledAntennaIndexes();
      // When no antenna is enabled, the method returns an empty list. Callers check for this
      // before picking a random element from it.
      if (ants.Count > 0)
      {
        // The count is the smaller bound plus a random offset below the gap between the bounds.
        // TagsToReadMin 5 and TagsToReadMax 10 give 5 plus 0..4, so 5 to 9 tags. Equal bounds give
        // Next(0), which is 0, so exactly that many.
        int randTagCount = Math.Min(RfidReader.VirtualMode.TagsToReadMin, RfidReader.VirtualMode.TagsToReadMax) + _rand.Next(Math.Abs(RfidReader.VirtualMode.TagsToReadMax - RfidReader.VirtualMode.TagsToReadMin));
        // Custom tags fill the count first, up to the number configured; the rest are generated.
        int customTagsCount = Math.Min(randTagCount, RfidReader.VirtualMode.CustomTags.Count);
        int randomGeneratedTagsCount = randTagCount - customTagsCount;

        for (int i = 0; i < customTagsCount; i++)
        {
          // Picked with replacement, so the same custom tag can appear more than once. RfidTag is
          // a reference type, so the values written below change the configured tag objects
          // themselves.
          int customTagIndex = _rand.Next(RfidReader.VirtualMode.CustomTags.Count);
          RfidTag virtualCustomTag = RfidReader.VirtualMode.CustomTags[customTagIndex];
          virtualCustomTag.FirstTimeSeen = virtualCustomTag.LastTimeSeen = DateTime.Now;
          // Next(34, 255) yields 34 to 254.
          virtualCustomTag.PeakRSSI = _rand.Next(34, 255);
          virtualCustomTag.Reader = this;
          virtualCustomTag.Command = this.lastCommandHistory;

          // Each requested bank is overwritten on every call, replacing any bank that ReadTID or
          // ReadUSER stored earlier.
          if (readReserved) virtualCustomTag.c0O6QgqZyb = new RfidTag.RESERVED_BANK(0, 0, new byte[0]);
          if (readTid) virtualCustomTag.Cfg6kvPcQt = new RfidTag.TID_BANK((ushort)_rand.Next(4095), (ushort)_rand.Next(4095), _rand.Next(100000000).ToString());
          if (readUser) virtualCustomTag.wnE6oOtK0r = RfidTag.USER_BANK.Decode(_rand.Next().ToString("X8") + _rand.Next().ToString("X8"));

          list.Add(virtualCustomTag);
        }

        for (int i = 0; i < randomGeneratedTagsCount; i++)
        {
          // The joined-tag bounds are put in order first, so settings given in either order work.
          int minJoined = Math.Min(RfidReader.VirtualMode.JoinedTagsMin, RfidReader.VirtualMode.JoinedTagsMax);
          int maxJoined = Math.Max(RfidReader.VirtualMode.JoinedTagsMin, RfidReader.VirtualMode.JoinedTagsMax);
          RfidTag tagInfo = RfidTag.CreateRandomTag(this, this.lastCommandHistory, minJoined, maxJoined, ants, readTid, readUser, readReserved);          
          // Each generated tag goes to a random position from 0 to the current count, so generated
          // and custom tags end up interleaved.
          list.Insert(_rand.Next(list.Count + 1), tagInfo);
        }

      }

      return list;
    }

    public override RfidTag.EPCUII_BANK ReadEPCUII(string tag, int timeout)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // A custom tag with this exact TagId always succeeds with its stored EPC.
      foreach (RfidTag customTag in RfidReader.VirtualMode.CustomTags)
      {
        if (customTag.TagId == tag)
        {
          return new RfidTag.EPCUII_BANK(customTag.EPC);
        }
      }
      var epcGS1 = Epc.Decode(tag, false);
      // Otherwise the id must decode to a valid EPC and then passes only on a coin flip; a miss
      // returns null instead of throwing.
      if (epcGS1.IsValid && _rand.Next(2) == 1)
      {
        return new RfidTag.EPCUII_BANK(epcGS1);
      }
      return null;
    }

    public override RfidTag.RESERVED_BANK ReadRESERVED(string tag, int timeout)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // Half the calls return an empty bank, a quarter return a bank built from the fixed string,
      // and the remaining quarter throw RfidException.
      int x = _rand.Next(2);
      if (x != 0)
      {
        return new RfidTag.RESERVED_BANK(0, 0, new byte[0]);
      }
      else
      {
        if(_rand.Next(2) == 0)
        return new RfidTag.RESERVED_BANK("0123456789ABCDEF");
      }

      throw new RfidException(string.Format(SR.Read_wait, tag));
    }

    public override RfidTag.TID_BANK ReadTID(string tag, int timeout)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
      
      // Succeeds on half the calls. The first successful read of a custom tag stores the random
      // bank on it, and later successful reads return that same bank.
      int x = _rand.Next(2);
      if (x != 0)
      {
        // Each part is drawn below its bound: 0 to 4094 for both numbers, and 0 to 99999999 for
        // the string.
        RfidTag.TID_BANK customBank = new RfidTag.TID_BANK((ushort)_rand.Next(4095), (ushort)_rand.Next(4095), _rand.Next(100000000).ToString());
        if (RfidReader.VirtualMode.Enabled)
        {
          foreach (RfidTag customTag in RfidReader.VirtualMode.CustomTags)
          {
            if (customTag.TagId == tag)
            {
              if (customTag.Cfg6kvPcQt == null) customTag.Cfg6kvPcQt = customBank;
              return customTag.Cfg6kvPcQt;
            }
          }
        }
        return customBank;
      }

      throw new RfidException(string.Format(SR.Read_wait, tag));
    }

    public override RfidTagCollection ReadTIDs(int durationMs, int repetitiveReadTimeoutMs)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // Returns empty without reading when virtual mode is off; otherwise it runs an inventory and
      // gives a random TID to each tag that lacks one, so tags that already have one keep it.
      if (!RfidReader.VirtualMode.Enabled)
        return new RfidTagCollection();

      RfidTagCollection result = LookupTags(durationMs);

      foreach (var tag in result)
      {
        if (tag.Cfg6kvPcQt == null)
        {
          tag.Cfg6kvPcQt = new RfidTag.TID_BANK((ushort)_rand.Next(4095), (ushort)_rand.Next(4095), _rand.Next(100000000).ToString());
        }
      }

      return result;
    }

    public override RfidTag.USER_BANK ReadUSER(string tag, int timeout)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      int x = _rand.Next(2);
      // Succeeds on half the calls; the data is 16 hex digits from two non-negative ints. A custom
      // tag keeps the first data it is given, as in ReadTID.
      if (x == 1)
      {
        string guid = _rand.Next().ToString("X8") + _rand.Next().ToString("X8");
        if (RfidReader.VirtualMode.Enabled)
        {
          foreach (RfidTag customTag in RfidReader.VirtualMode.CustomTags)
          {
            if (customTag.TagId == tag)
            {
              if (customTag.wnE6oOtK0r == null) customTag.wnE6oOtK0r = RfidTag.USER_BANK.Decode(guid);
              return customTag.wnE6oOtK0r;
            }
          }
        }
        return RfidTag.USER_BANK.Decode(guid);
      }

      throw new RfidException(string.Format(SR.Read_wait, tag));
    }

    public override RfidTagCollection ReadUSERs(int durationMs, int repetitiveReadTimeoutMs)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      if (!RfidReader.VirtualMode.Enabled)
        return new RfidTagCollection();

      // Same flow as ReadTIDs, filling only the tags that have no user bank.
      RfidTagCollection result = LookupTags(durationMs);

      foreach (var tag in result)
      {
        if (tag.wnE6oOtK0r == null)
        {
          string guid = _rand.Next().ToString("X8") + _rand.Next().ToString("X8");
          tag.wnE6oOtK0r = RfidTag.USER_BANK.Decode(guid);
        }
      }

      return result;
    }

    public override void WriteEPCUII(string tag, ObjectIdentity epcToWrite, int timeout)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
      // Validation runs before the virtual-mode check, so an invalid EPC throws even when the
      // write would be skipped anyway.
      if (!epcToWrite.IsValid) throw new ArgumentException("Invalid epcToWrite.");

      if (!RfidReader.VirtualMode.Enabled)
        return;

      // Every unlocked custom tag with this TagId is rewritten, not only the first; afterwards it
      // answers only to the new binary string.
      foreach (RfidTag customTag in RfidReader.VirtualMode.CustomTags)
      {
        if (customTag.TagId == tag)
        {
          VirtualRfidTag vTag = customTag as VirtualRfidTag;
          if (vTag != null && vTag.Locked)
            continue;

          customTag.Identity = epcToWrite;
          customTag.TagId = epcToWrite.BinaryString;
        }
      }
    }

    public override void WriteEpcUiiWithBank(string currentEpc, ObjectIdentity epcToWrite, RfidTag.USER_BANK userMemToWrite, int timeout)
    {
        throw new NotImplementedException();
    }

    public override void WriteEPCUIIforTID(string curEPC, RfidTag.TID_BANK forTID, ObjectIdentity epcToWrite, int timeout, bool lock_tid)
    {
      if (!_fConnected) throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
      // Unlike WriteEPCUII, a call that changes no tag ends in RfidException, including when
      // virtual mode is off or the matching tag is locked.
      if (forTID == null) throw new ArgumentException(SR.Invalid_TID_string, "forTID");
      if (!epcToWrite.IsValid) throw new ArgumentException("Invalid epcToWrite.");

      if (RfidReader.VirtualMode.Enabled)
      {
        foreach (RfidTag customTag in RfidReader.VirtualMode.CustomTags)
        {
          if (
             customTag.TagId == curEPC
             && customTag.Cfg6kvPcQt != null
             && customTag.Cfg6kvPcQt.BinaryString == forTID.BinaryString
          )
          {
            VirtualRfidTag vTag = customTag as VirtualRfidTag;

            if (vTag != null && vTag.Locked)
              continue;

            customTag.Identity = epcToWrite;
            customTag.TagId = epcToWrite.BinaryString;

            // Only VirtualRfidTag instances carry a lock; once locked, both write methods skip the
            // tag.
            if (vTag != null)
              vTag.Locked = lock_tid;

            // Stops at the first tag written.
            return;
          }
        }
      }
      throw new RfidException(string.Format(SR.Write_wait, curEPC));
    }

    public override void EnableAntenna(int antennaId)
    {
      if (!_fConnected)
        throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // antennaId is the antenna Id. Ids start at 1, so Id 1 maps to the first entry.
      _readerCapabilities.Antennas[antennaId - 1].IsEnabled = true;
    }

    public override void DisableAntenna(int antennaId)
    {
      if (!_fConnected) 
        throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // Same Id-minus-one mapping as EnableAntenna; only Ids 1 and 2 exist.
      _readerCapabilities.Antennas[antennaId - 1].IsEnabled = false;
    }

    public override decimal SetTransmitPower(int antennaId, int powerIdx)
    {
      if (!_fConnected) 
        throw new InvalidOperationException(SR.RFID_reader_is_not_connected);

      // The stored power is the index times 1.4; index 10 stores and returns 14.0.
      _readerCapabilities.Antennas[antennaId - 1].TransmitPower = powerIdx * 1.4M;
      return _readerCapabilities.Antennas[antennaId - 1].TransmitPower;
    }
    
    protected override void DisconnectImpl()
    {
      // Only the flag is cleared. Transmit power is kept, and the next connect resets the enabled
      // and connected states.
      _fConnected = false;
    }

    public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting dataForWriting, int timeout)
    {
      // Always throws, whatever filter or data is given.
      throw new NotImplementedException("Virtual reader can't LowLevel write");
    }
    #endregion Base class implementation

    /// <summary>
    /// Backing field for Timeout, which stores and returns any value as given.
    /// </summary>
    int _timeout;

    #region Methods and overrides for compatibility with HAL

    public override int Timeout
    {
      get
      {
        return _timeout;
      }
      set
      {
        _timeout = value;
      }
    }

    #endregion /Methods and overrides for compatibility with HAL
  }
}
