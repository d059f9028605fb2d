/*
 * Emulates an RFID reader by replaying tags listed in a semicolon-separated CSV file in the
 * settings folder. Start loads the file into a shared static queue, starts a polling thread, and
 * watches the file so that edits reload the queue under a lock. About every 100 ms the thread
 * drains the queue and raises one read event with the tags whose delays have passed. Tags that are
 * still waiting, or that are set to repeat, go back into the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelleVia
{
	public class VirtualRfidTagsSender
	{
		/// <summary>
		/// As a struct, a new LastSendingTime lasts only because the changed copy is put back into
		/// the queue.
		/// </summary>
		public struct VirtualRfidTag
		{
			public RfidTag RfidTag { get; set; }

			/// <summary>
			/// Time to wait after the file was last read before this tag is first sent.
			/// </summary>
			public TimeSpan SendingDelay { get; set; }

			/// <summary>
			/// Zero means the tag is sent once and then dropped.
			/// </summary>
			public TimeSpan RepeatDelay { get; set; }

			public DateTime LastSendingTime { get; set; }
		}

		private const string RFID_TAGS_FILE_NAME = "emulatorTags.csv";

		private readonly FileSystemWatcher fileWatcher = new FileSystemWatcher(RFIDSettings.GetSettingsPath(), RFID_TAGS_FILE_NAME);

		private readonly string rfidTagsPath;
		private readonly Action<RfidReadEventArgs> raiseTagRead;

		private static readonly object locker = new object();

		private DateTime rfidTagsFileReadingEndTime;

		private Thread virtualRfidTagsSenderThread;

		/// <summary>
		/// Static, so once any instance has started, Start on every instance throws until Stop
		/// runs.
		/// </summary>
		private static bool isStarted;

		private static Queue<VirtualRfidTag> virtualRfidTags = new Queue<VirtualRfidTag>();

		public VirtualRfidTagsSender(Action<RfidReadEventArgs> raiseTagRead)
		{
			this.raiseTagRead = raiseTagRead;
			rfidTagsPath = Path.Combine(RFIDSettings.GetSettingsPath(), RFID_TAGS_FILE_NAME);
		}

		public string RfidTagsPath => rfidTagsPath;

		public bool IsEmptyRfidTagsFile
		{
			get
			{
				if (!File.Exists(RfidTagsPath))
				{
					return true;
				}
				using (FileStream fileStream = File.Open(RfidTagsPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					// FileShare.ReadWrite lets the file be read while another program has it open
					// for writing.
					return fileStream.Length == 0L;
				}
			}
		}

		public void Start()
		{
			if (isStarted)
			{
				throw new InvalidOperationException("The VirtualRfidTagsSender already started");
			}
			isStarted = true;
			UpdateVirtualRfidTags();
			virtualRfidTagsSenderThread = new Thread(RfidTagsSender);
			virtualRfidTagsSenderThread.Start();
			fileWatcher.Changed += OnFileWatcherChanged;
			fileWatcher.EnableRaisingEvents = true;
		}

		public void Stop()
		{
			fileWatcher.Changed -= OnFileWatcherChanged;
			fileWatcher.EnableRaisingEvents = false;
			isStarted = false;
			// Join can wait up to one 100 ms sleep while the loop sees the cleared flag.
			virtualRfidTagsSenderThread?.Join();
			virtualRfidTagsSenderThread = null;
		}

		private void RfidTagsSender()
		{
			while (isStarted)
			{
				RfidTag[] rfidTags = GetRfidTagsForSending().ToArray();
				if (rfidTags.Length != 0)
				{
					raiseTagRead(new RfidReadEventArgs(rfidTags));
				}
				Thread.Sleep(100);
			}
		}

		private void OnFileWatcherChanged(object sender, FileSystemEventArgs e)
		{
			try
			{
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
			// An empty or missing file keeps the previous queue and reading time.
			if (IsEmptyRfidTagsFile)
			{
				return;
			}
			try
			{
				virtualRfidTags.Clear();
				using (FileStream stream = File.Open(RfidTagsPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
					{
						// Skips the header row.
						streamReader.ReadLine();
						while (true)
						{
							string text = streamReader.ReadLine();
							if (text == null)
							{
								break;
							}
							string[] array = CsvParser.ParseLine(text, ';', 0).ToArray().Cast<string>()
								.ToArray();
							ushort additionalDataSize = (ushort)(string.IsNullOrEmpty(array[0]) ? 0 : ushort.Parse(array[0]));
							string epc = array[1];
							string encodedTID = array[2];
							TimeSpan result;
							// A value that fails to parse stays TimeSpan.Zero.
							TimeSpan.TryParse(array[3], out result);
							TimeSpan.TryParse(array[4], out var result2);
							RfidTag rfidTag = new RfidTag((RfidReader)null, 0, 0, epc, additionalDataSize);
							rfidTag.TID = (string.IsNullOrEmpty(encodedTID) ? null : RfidTag.TID_BANK.Decode(encodedTID));
							VirtualRfidTag item = new VirtualRfidTag
							{
								RfidTag = rfidTag,
								SendingDelay = result,
								RepeatDelay = result2
							};
							virtualRfidTags.Enqueue(item);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			// Every SendingDelay counts from this moment, even after a failed read.
			rfidTagsFileReadingEndTime = DateTime.Now;
		}

		private List<RfidTag> GetRfidTagsForSending()
		{
			lock (locker)
			{
				List<RfidTag> list = new List<RfidTag>();
				Queue<VirtualRfidTag> queue = new Queue<VirtualRfidTag>();
				while (virtualRfidTags.Count > 0)
				{
					VirtualRfidTag virtualRfidTag = virtualRfidTags.Dequeue();
					// Example: the file is read at 10:00:00 with SendingDelay 5 s and RepeatDelay
					// 2 s. LastSendingTime starts at DateTime.MinValue, so the tag is first sent
					// at the first poll at or after 10:00:05, then again 2 s or more after each
					// send.
					if (DateTime.Now >= rfidTagsFileReadingEndTime.Add(virtualRfidTag.SendingDelay) && DateTime.Now >= virtualRfidTag.LastSendingTime.Add(virtualRfidTag.RepeatDelay))
					{
						list.Add(virtualRfidTag.RfidTag);
						virtualRfidTag.LastSendingTime = DateTime.Now;
						if (virtualRfidTag.RepeatDelay != TimeSpan.Zero)
						{
							queue.Enqueue(virtualRfidTag);
						}
					}
					else
					{
						queue.Enqueue(virtualRfidTag);
					}
				}
				// Replaces the drained queue with the tags that are kept.
				virtualRfidTags = queue;
				return list;
			}
		}
	}
}
