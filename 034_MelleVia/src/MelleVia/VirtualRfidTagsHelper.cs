/*
 * Feeds emulated RFID tag reads from a semicolon-separated file in the settings folder.
 * UpdateVirtualRfidTags loads the file into a queue at Start and again whenever the watcher
 * reports a change. A caller then polls GetRfidTagsForSending, which releases each tag once its
 * delays have passed and keeps repeating tags in the queue. The queue, the started flag and the
 * lock are static, so all instances share them, while the watcher and the reading time belong to
 * each instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MelleVia
{
    public class VirtualRfidTagsHelper
    {
        private const string RFID_TAGS_FILE_NAME = "emulatorTags.csv";
        /// <summary>
        /// Watches only this file name inside the settings path, the same folder and name that
        /// rfidTagsPath combines.
        /// </summary>
        private readonly FileSystemWatcher fileWatcher = new FileSystemWatcher(RFIDSettings.GetSettingsPath(), RFID_TAGS_FILE_NAME);
        private readonly string rfidTagsPath;
        /// <summary>
        /// Moment the last load finished; each tag's SendingDelay counts from here, so a reload
        /// restarts every initial delay.
        /// </summary>
        private DateTime rfidTagsFileReadingEndTime;

        private static readonly object locker = new object();
        /// <summary>
        /// Static, so a second Start on any instance throws until Stop is called.
        /// </summary>
        private static bool isStarted;
        private static Queue<VirtualRfidTag> virtualRfidTags = new Queue<VirtualRfidTag>();

        public VirtualRfidTagsHelper()
        {
            rfidTagsPath = Path.Combine(RFIDSettings.GetSettingsPath(), RFID_TAGS_FILE_NAME);
        }

        public string RfidTagsPath
        {
            get { return rfidTagsPath; }
        }


        public bool IsEmptyRfidTagsFile
        {
            get
            {
                if (!File.Exists(RfidTagsPath))
                    return true;

                // FileShare.ReadWrite lets the check open the file while another program still has
                // it open for writing.
                using (FileStream fileStream = File.Open(RfidTagsPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return fileStream.Length == 0;
            }
        }

        public void Start()
        {
            if (isStarted)
                throw new InvalidOperationException("The VirtualRfidTagsSender already started");

            isStarted = true;
            // The file is loaded before the watcher is enabled, so the queue is filled even if no
            // change event ever fires.
            UpdateVirtualRfidTags();

            fileWatcher.Changed += OnFileWatcherChanged;
            fileWatcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            fileWatcher.Changed -= OnFileWatcherChanged;
            fileWatcher.EnableRaisingEvents = false;

            isStarted = false;
        }

        public List<RfidTag> GetRfidTagsForSending()
        {
            lock (locker)
            {
                var rfidTagsResult = new List<RfidTag>();
                var updatedRfidTagsQueue = new Queue<VirtualRfidTag>();

                while (virtualRfidTags.Count > 0)
                {
                    var virtualRfidTag = virtualRfidTags.Dequeue();

                    // A tag is due once SendingDelay has passed since the load and RepeatDelay
                    // since its last send; LastSendingTime starts at DateTime's default, so only
                    // the first condition holds back the first send. With SendingDelay 5 s and
                    // RepeatDelay 2 s, the first send comes 5 s after the load, then one per poll
                    // at least 2 s apart.
                    if (DateTime.Now >= rfidTagsFileReadingEndTime.Add(virtualRfidTag.SendingDelay) &&
                        DateTime.Now >= virtualRfidTag.LastSendingTime.Add(virtualRfidTag.RepeatDelay))
                    {
                        rfidTagsResult.Add(virtualRfidTag.RfidTag);
                        // VirtualRfidTag is a struct, so this changes only the local copy;
                        // re-enqueueing that copy is what keeps the new time.
                        virtualRfidTag.LastSendingTime = DateTime.Now;

                        // A zero RepeatDelay makes the tag one-shot: it is sent once and then
                        // dropped.
                        if (virtualRfidTag.RepeatDelay != TimeSpan.Zero)
                            updatedRfidTagsQueue.Enqueue(virtualRfidTag);
                    }
                    else
                        updatedRfidTagsQueue.Enqueue(virtualRfidTag);
                }

                // Tags not yet due and repeating tags keep their original order in the new queue.
                virtualRfidTags = updatedRfidTagsQueue;
                return rfidTagsResult;
            }
        }

        private void OnFileWatcherChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Shares the lock with GetRfidTagsForSending, so a poll never sees a half-loaded
                // queue.
                lock (locker)
                {
                    UpdateVirtualRfidTags();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private void UpdateVirtualRfidTags()
        {
            // An empty or missing file leaves the current queue and reading time unchanged.
            if (IsEmptyRfidTagsFile)
                return;

            try
            {
                virtualRfidTags.Clear();

                using (FileStream fileStream = File.Open(RfidTagsPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
                {
                    streamReader.ReadLine(); // skip header

                    while (true)
                    {
                        string lineText = streamReader.ReadLine();

                        if (lineText == null)
                            break;

                        // Columns are antenna, EPC, TID, sending delay and repeat delay, separated
                        // by ';'.
                        string[] lineTextItems = CsvParser.ParseLine(lineText, ';').Cast<string>().ToArray();

                        // An empty antenna column means antenna 0.
                        ushort antenna = string.IsNullOrEmpty(lineTextItems[0]) ? (ushort)0 : ushort.Parse(lineTextItems[0]);
                        string epc = lineTextItems[1];
                        string tid = lineTextItems[2];

                        TimeSpan sendingDelay;
                        // A missing or unparseable delay leaves TimeSpan.Zero, so the tag is sent
                        // without initial wait or, for the repeat delay, only once.
                        TimeSpan.TryParse(lineTextItems[3], out sendingDelay);

                        TimeSpan repeatDelay;
                        TimeSpan.TryParse(lineTextItems[4], out repeatDelay);

                        var rfidTag = new RfidTag(null, 0, 0, epc, antenna);
                        rfidTag.ReaderUrl = "virtual";
                        rfidTag.TID = string.IsNullOrEmpty(tid) ? null : RfidTag.TID_BANK.Decode(tid);
                        rfidTag.FirstTimeSeen = DateTime.Now;

                        var virtualRfidTag = new VirtualRfidTag
                        {
                            RfidTag = rfidTag,
                            SendingDelay = sendingDelay,
                            RepeatDelay = repeatDelay
                        };
                        virtualRfidTags.Enqueue(virtualRfidTag);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            // Set even after a logged read error, so tags loaded before the error are timed from
            // here.
            rfidTagsFileReadingEndTime = DateTime.Now;
        }

        public struct VirtualRfidTag
        {
            public RfidTag RfidTag { get; set; }
            public TimeSpan SendingDelay { get; set; }
            public TimeSpan RepeatDelay { get; set; }
            public DateTime LastSendingTime { get; set; }
        }
    }
}
