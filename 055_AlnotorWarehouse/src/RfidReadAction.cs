/*
 * Reads RFID tags through readers shared by all instances. Begin takes the reader URI from the
 * "ReaderUri" session variable, and on first use for that URI it connects and starts a reader. It
 * then blocks until the reader's event handler has queued a tag, and stores that tag in session
 * "ScannedTag". Readers live in a static dictionary keyed by URI, and their tags in static queues
 * keyed by reader object, so a reader and its unread tags outlive one action run. Any failure
 * after the URI check logs the error, puts its message in "errormessage", tears the reader down
 * and goes to ErrorDirection.
 */
using System;

namespace Alnotor.Warehouse
{
    using System.Collections.Concurrent;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
	using Alnotor.DataCollection;
	using Alnotor.Execution;
	using MelleVia;

    /// <summary>
    /// Действие, выполняющее строку информации по радиометке.
    /// </summary>
    [Guid("9BA9C319-41F9-4920-BF6D-72A202D5D34A"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.RfidAction")]
    public partial class RfidReadAction : VisualAction, ISynchronousAction
    {
        /// <summary>
        /// Static and shared across instances and threads: one connected reader per URI until
        /// Disconnect removes it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IRfidReader> readers;
        /// <summary>
        /// Buffered tags per reader, filled by OnSuccessfulTagsReading and drained by
        /// GetNextRfidTag.
        /// </summary>
        private static readonly ConcurrentDictionary<object, ConcurrentQueue<RfidTag>> tagQueues = new ConcurrentDictionary<object, ConcurrentQueue<RfidTag>>();
        private string welcomeText = @"RFID: {RFID.StateString}{RFID.ErrorText: <red size=""10"">" + "\n\rОшибка: (0)</red>}";
        private string rfidCommand = "READ STRING(1:2,14)";
        private string powerValue = "";//%
        private string scannedTag = "{ScannedTag}";
        private string scannedTagsVariableName = "{ScannedTags}";
        private string onTagScanned = "";
        private string errorDirection = "";
        private bool useRepetitiveTagReads = false;
        private string listBoxItems = "{ScannedTags}";
        private ItemsColumnCollection columns = new ItemsColumnCollection();
        private string selectedItem = "{ScannedTag}";
        private bool playSuccessSounds = true;
        private bool playFailSounds = true;

        /// <summary>
        /// Session key whose value, when present, is applied as the reader's transmit power on
        /// every Begin.
        /// </summary>
        private const string TRANSMIT_POWER = "TransmitPower";

        static RfidReadAction()
        {
            readers = new ConcurrentDictionary<string, IRfidReader>();
            tags = new ConcurrentQueue<RfidTag>();
        }

        public RfidReadAction()
        {}

        public string WelcomeText
        {
            get { return this.welcomeText; }
            set { this.welcomeText = value; }
        }

        public string RfidCommand
        {
            get { return this.rfidCommand; }
            set { this.rfidCommand = value; }
        }

        public string PowerValue
        {
            get { return this.powerValue; }
            set { this.powerValue = value; }
        }

        public string ScannedTag
        {
            get { return this.scannedTag; }
            set { this.scannedTag = value; }
        }

        public string ScannedTags
        {
            get { return scannedTagsVariableName; }
            set { scannedTagsVariableName = value; }
        }

        public string OnTagScanned
        {
            get { return this.onTagScanned; }
            set { this.onTagScanned = value; }
        }

        public string ErrorDirection
        {
            get { return this.errorDirection; }
            set { this.errorDirection = value; }
        }

        public bool CleanTagsBeforeNewReading { get; set; }
        
        public bool UseRepetitiveTagReads
        {
            get { return useRepetitiveTagReads; }
            set { useRepetitiveTagReads = value; }
        }

        public string ListBoxItems
        {
            get { return listBoxItems; }
            set { listBoxItems = value; }
        }

        public ItemsColumnCollection Columns
        {
            get { return columns; }
        }

        public string SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }
        
        public bool PlaySuccessSounds
        {
            get { return this.playSuccessSounds; }
            set { this.playSuccessSounds = value; }
        }

        public bool PlayFailSounds
        {
            get { return this.playFailSounds; }
            set { this.playFailSounds = value; }
        }

        public RfidTriggerMode TriggerMode { get; set; }
        public RfidReadMode Mode { get; set; }
        public int MaxTagsPerReading { get; set; }
        public string BeforeUpdateDirection { get; set; }

        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            // A missing or non-string value throws here, outside the try, so the exception
            // propagates instead of taking ErrorDirection.
            var currentReaderURI = session["ReaderUri"] as string;
            if(currentReaderURI == null)
            {
                throw new ArgumentNullException("ReaderUri can`t be null");
            }
            try
            {
                this.InitializeReader(currentReaderURI, session);
                // Blocks the calling thread until a tag arrives or the connection is reported
                // lost.
                session["ScannedTag"] = this.GetNextRfidTag(readers[currentReaderURI]);
            }
            catch (Exception exception)
            {
                Log.Write(currentReaderURI, exception, Log.LogType.Error);
                session["errormessage"] = exception.Message;
                Disconnect(currentReaderURI);
                return new ActionResult(this.ErrorDirection, ApplicationState.Normal);
            }
            return new ActionResult(this.NextDirection, ApplicationState.Normal);
        }
        private void InitializeReader(string readerUri, ActionSession session)
        {
            // Only the first call for a URI creates, connects and starts the reader, so the
            // RfidCommand and read parameters of later instances using the same URI are not
            // applied. The reader is stored before Connect so that, if connecting or starting
            // fails, Begin's Disconnect can still find and remove it.
            if(!readers.ContainsKey(readerUri))
            {
                var reader = new ServerRfidReader();
                readers[readerUri] = reader;
                reader.Connect(readerUri);
                // Attached before StartReading so that tags reported once reading starts reach the
                // queue.
                reader.SuccessfulTagsReading += this.OnSuccessfulTagsReading;

                reader.StartReading(MelleVia.RfidCommand.Parse(this.RfidCommand) as RfidReadCommand, this.GetStartReadingMethodParameters(session));
            }
            if(session.Contains(TRANSMIT_POWER))
            {
                // Convert.ToInt32 throws for a non-numeric value, and Begin turns that into the
                // error route and a disconnect.
                readers[readerUri].TransmitPower = Convert.ToInt32(session[TRANSMIT_POWER]);
            }
        }

        private Dictionary<string, object> GetStartReadingMethodParameters(ActionSession session)
        {
            // Only keys present in the session are passed. With neither key set, the dictionary is
            // empty.
            var startReadingMethodParameters = new Dictionary<string, object>();
            if(session.Contains("ReadTime"))
            {
                startReadingMethodParameters["ReadTime"] = session["ReadTime"];
            }
            if(session.Contains("TimeToIgnoreReadTags"))
            {
                startReadingMethodParameters["TimeToIgnoreReadTags"] = session["TimeToIgnoreReadTags"];
            }
            return startReadingMethodParameters;
        }

        private RfidTag GetNextRfidTag(IRfidReader reader)
        {
            // Polls every 8 ms with no timeout. Tags come out in arrival order, one per call.
            while (true)
            {
                RfidTag tag;
                tagQueues.GetOrAdd(reader, r => new ConcurrentQueue<RfidTag>()).TryDequeue(out tag);
                if (tag != null)
                {
                    return tag;
                }
                if (reader.IsConnectionLost)
                {
                    // The flag is cleared before throwing, so each loss is reported once.
                    reader.IsConnectionLost = false;
                    throw new Exception("The reader: " + reader.URI + " has lost connection.");
                }
                System.Threading.Thread.Sleep(8);
            }
        }

        private void OnSuccessfulTagsReading(object sender, RfidSuccessEventArgs args)
        {
            // Keyed by sender, so GetNextRfidTag sees these tags only when sender is the same
            // reader object it polls.
            var readerTags = tagQueues.GetOrAdd(sender, r => new ConcurrentQueue<RfidTag>());
            foreach (RfidTag tag in args.Tags)
            {
                readerTags.Enqueue(tag);
            }
        }

        private void Disconnect(string readerUri)
        {
            // Removes the reader, detaches the handler, closes the connection and drops unread
            // tags, so the next Begin for this URI starts a fresh reader.
            if(readers.ContainsKey(readerUri))
            {
                IRfidReader reader;
                readers.TryRemove(readerUri, out reader);
                reader.SuccessfulTagsReading -= this.OnSuccessfulTagsReading;
                reader.Disconnect();
                ConcurrentQueue<RfidTag> removedTags;
                tagQueues.TryRemove(reader, out removedTags);
            }
        }

    }
}
