/*
 * Keeps unsent messages in an in-memory queue, mirrored by one XML file per message, named from
 * the message id, in PathConfiguration.OutboxPath. Update loads those files into the queue and
 * subscribes to MainApp.OnlineChanged. That handler starts a thread that calls Send whenever the
 * app goes online. Send delivers queued messages in order until the first failure. A failed
 * SendInternal adds the message to the queue and writes its file, and a successful queued send
 * removes both. Access to the queue is serialized by locking _outbox.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alnotor.Compact.Common;
using Alnotor.Warehouse.Compact;

using lr = Alnotor.LR;

namespace Alnotor.Warehouse
{
	public static class MessageOutbox
	{
		static MessageCollection _outbox = new MessageCollection();

		public static MessageCollection Outbox
		{
			get
			{
				return _outbox;
			}
		}

		/// <summary>
		/// Set while DataStorageService.SendMessage runs. Send polls it every 100 ms before taking
		/// the lock. The flag itself is not locked.
		/// </summary>
		private static bool _fIsInSendState = false;

		public static void Update()
		{
			try
			{
				var directoryInfo = new DirectoryInfo(PathConfiguration.OutboxPath);
				if (!directoryInfo.Exists)
				{
					directoryInfo.Create();
				}
				foreach (System.IO.FileInfo file in directoryInfo.GetFiles("*.xml"))
				{
					// Each file has its own try block, so one unreadable file is logged and
					// skipped while the rest still load.
					try
					{
						var msg = MessageCenter.Serializer.DeserializeFile(file.FullName) as Message;
						if (msg == null)
						{
							continue;
						}
						lock (_outbox)
						{
							// A message already queued is not added a second time.
							if (_outbox.FindById(msg.Id) == null)
							{
								_outbox.Add(msg);
							}
						}
					}
					catch (Exception x)
					{
						Log.Write(string.Format(lr.Get("Couldn't load message {0}"), file.Name), x);
                        // файл неправильный - видимо сохранился криво. При следующем переподключении может все заработает.
                        continue;
					}
				}
                // Unsubscribing before subscribing means repeated Update calls leave exactly one
                // handler attached.
                MainApp.OnlineChanged -= MainApp_OnlineChanged;
				MainApp.OnlineChanged += MainApp_OnlineChanged;
			}
			catch (Exception x)
			{
				Log.Write(x, Log.LogType.Fatal);
			}
		}

		static void MainApp_OnlineChanged(object sender, EventArgs e)
		{
			if (!MainApp.Online)
				return;

			// Delivery runs on a new thread so that whoever raises OnlineChanged is not blocked
			// while messages are sent.
			new Thread(() => 
			{
				try
				{
					MessageOutbox.Send();
				}
				catch (Exception x)
				{
					Log.Write("OnlineChanged Error sending messages", x);
				}
			}).Start();            
		}

		public static void Persist(Message message)
		{
			var directoryInfo = new DirectoryInfo(PathConfiguration.OutboxPath);
			if (!directoryInfo.Exists)
			{
				directoryInfo.Create();
			}
			try
			{
				string filename = message.Id + ".xml";
				filename = System.IO.Path.Combine(directoryInfo.FullName, filename);
				MessageCenter.Serializer.Serialize(message, filename);
			}
			catch (Exception x)
			{
				Log.Write(string.Format(lr.Get("MessageOutbox: Couldn't save message {0}"), message.Id), x);
			}
		}

		/// <summary>
		/// The head message stays first until it is sent. The loop returns at the first failure, so
		/// queue order is kept. oldId is captured so that, if the Id differs after sending,
		/// RemoveInternal deletes the file under both names.
		/// </summary>
		public static void Send()
		{
            while (_fIsInSendState)
            {
                System.Threading.Thread.Sleep(100);
            }
            lock (_outbox)
            {
                while (_outbox.Count > 0)
                {
                    Message msg = _outbox[0];
					string oldId = msg.Id;
					if (SendInternal(msg))
					{
						RemoveInternal(msg, oldId);
					}
					else
					{
						return;
					}
				}
			}
		}

        /// <summary>
        /// The send runs on a new thread, and the method returns true at once whatever the outcome.
        /// A failed send ends up in the queue through SendInternal.
        /// </summary>
        public static bool Send(Message message)
		{
			new Thread(() => { SendInternal(message); }).Start();
			return true;
		}

        /// <summary>
        /// A null message, or having no current user, returns false without queuing. With
        /// FolderBasedExchange the method returns true without sending, so a queued message is then
        /// removed. On an exception, an empty Id gets a new GUID. A message already queued under
        /// that id is neither added again nor written again.
        /// </summary>
        static bool SendInternal(Message message)
		{
			if (message == null || MainApp.CurrentUser == null)
				return false;
			try
			{
                if (MainApp.FolderBasedExchange)
                    return true;

                _fIsInSendState = true;

				MainApp.DataStorageService.SendMessage(message);
					
				return true;
			}
			catch (Exception x)
			{
				Log.Write("MessageCenter::Send failed", x);

				lock (_outbox)
				{
					if (string.IsNullOrEmpty(message.Id))
					{
						message.Id = Guid.NewGuid().ToString();
					}
					if (_outbox.FindById(message.Id) != null)
					{
						return false;
					}
					_outbox.Add(message);
				}
				// Written outside the lock, so the file may appear after the message is already
				// visible in the queue.
				Persist(message);
				return false;
			}
            finally
            {
                _fIsInSendState = false;
            }
		}

		public static void Remove(Message message)
		{
			lock (_outbox)
			{
				RemoveInternal(message, null);
			}
		}

		/// <summary>
		/// Callers hold the lock on _outbox. Errors while deleting files are only logged, and the
		/// message stays removed from the queue.
		/// </summary>
		private static void RemoveInternal(Message message, string oldId)
		{
			try
			{
				_outbox.Remove(message);
				var directoryInfo = new DirectoryInfo(PathConfiguration.OutboxPath);
				string filename = "";

				if (!string.IsNullOrEmpty(oldId) && (oldId != message.Id))
				{
					filename = oldId + ".xml";
					filename = Path.Combine(directoryInfo.FullName, filename);
					if (File.Exists(filename))
						File.Delete(filename);
				}

				filename = message.Id + ".xml";
				filename = Path.Combine(directoryInfo.FullName, filename);
				if (File.Exists(filename))
				{
					File.Delete(filename);
				}
			}
			catch (Exception x)
			{
				Log.Write("MessageCenter::Delete file faild", x);
			}
		}
	}
}
