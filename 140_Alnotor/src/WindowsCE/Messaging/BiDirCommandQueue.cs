/*
 * Carries BiDirQueueCommonCommand objects between processes over a pair of point-to-point message
 * queues, one opened for reading and one for writing. Commands are sent as XML through a single
 * shared XmlSerializer. When data arrives on the read queue, the handler drains every waiting
 * message, deserializes each one and raises CommandRecieved. _lockDispose makes every queue access
 * in the handler and in Dispose run one at a time, so a queue is not read while it is being
 * closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Alnotor.WindowsCE.Messaging
{
	public class BiDirCommandQueue : IDisposable
	{
		public delegate void CommandRecievedEventHandler(BiDirQueueCommonCommand cmd);

		private P2PMessageQueue _msgRecvQueue;
		private P2PMessageQueue _msgSendQueue;

		private object _lockDispose = new object();

		/// <summary>
		/// Created on first use and shared by every instance, since all of them serialize the same
		/// type.
		/// </summary>
		static XmlSerializer _serializer;

		public BiDirCommandQueue(string recvQueueName, string sendQueueName, int maxMsgSize, int maxMsgCount)
		{
			_msgRecvQueue = new P2PMessageQueue(true, recvQueueName, maxMsgSize, maxMsgCount);
			_msgRecvQueue.DataOnQueueChanged += new EventHandler(_msgQueue_DataOnQueueChanged);

			_msgSendQueue = new P2PMessageQueue(false, sendQueueName, maxMsgSize, maxMsgCount);
		}

		~BiDirCommandQueue()
		{
			Dispose();
		}

		private static XmlSerializer Serializer
		{
			get
			{
				if (_serializer == null)
				{
					_serializer = new XmlSerializer(typeof (BiDirQueueCommonCommand));
				}
				return _serializer;
			}
		}

		public void SendCommand(BiDirQueueCommonCommand cmd)
		{
			using(MemoryStream ms = new MemoryStream())
			{
				Serializer.Serialize(ms, cmd);
				byte[] data = ms.ToArray();

				// Passes 5000 as the send timeout along with the serialized bytes.
				_msgSendQueue.Send(new Message(data, false), 5000);
			}
		}








		public event CommandRecievedEventHandler CommandRecieved;

		/// <summary>
		/// Messages are taken one at a time. The count check and the Receive call each run under
		/// the lock, while deserialization and the handler call run outside it, so Dispose is not
		/// blocked while a handler runs. If the queue was closed between steps, the loop ends. A
		/// message received while there are no subscribers is consumed and dropped. Any exception
		/// is logged and stops the drain until the next notification.
		/// </summary>
		private void _msgQueue_DataOnQueueChanged(object sender, EventArgs e)
		{
			try
			{
				while (true)
				{
					lock (_lockDispose)
					{
						if (_msgRecvQueue == null || _msgRecvQueue.MessagesInQueueNow <= 0)
						{
							break;
						}
					}

					Message msg = new Message();

					ReadWriteResult res = ReadWriteResult.OK;
					lock (_lockDispose)
					{
						if(_msgRecvQueue == null) return;
						res = _msgRecvQueue.Receive(msg, 100);
					}
					if(res == ReadWriteResult.OK)
					{
						if(CommandRecieved != null)
						{

							using(MemoryStream ms = new MemoryStream(msg.MessageBytes))
							{
								BiDirQueueCommonCommand cmd = (BiDirQueueCommonCommand)Serializer.Deserialize(ms);

								CommandRecieved.Invoke(cmd);
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				Alnotor.Log.Write("_msgQueue_DataOnQueueChanged", exc);
			}

		}
		#region IDisposable Members

		/// <summary>
		/// Closes both queues under the same lock the receive loop uses and sets them to null, so
		/// the loop stops at its next check. Later calls do nothing.
		/// </summary>
		public void Dispose()
		{
			try
			{
				lock(_lockDispose)
				{
					if(_msgRecvQueue != null)
					{
						_msgRecvQueue.Close();
						_msgRecvQueue = null;
					}
					if(_msgSendQueue != null)
					{
						_msgSendQueue.Close();
						_msgSendQueue = null;
					}
				}
			}
			catch(Exception exc)
			{
				Alnotor.Log.Write("BiDirCommandQueue.Dispose", exc);
			}
		}

		#endregion
	}

	/// <summary>
	/// "CheckMarkCommand" is the root element on the wire, so both ends must serialize this same
	/// type.
	/// </summary>
	[XmlRoot(ElementName = "CheckMarkCommand")]
	public class BiDirQueueCommonCommand
	{
		public BiDirQueueCommonCommand()
		{
		}

		public BiDirQueueCommonCommand(string strCommand) : this()
		{
			_command = strCommand;
		}

		private string _command;
		public string Command
		{
			get { return _command; }
			set { _command = value; }
		}

		private List<string> _parameters = new List<string>();

		public List<string> Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}
	}


}
