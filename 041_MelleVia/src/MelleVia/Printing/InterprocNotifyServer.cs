/*
 * A background thread repeatedly creates a named pipe, waits for one client, reads its serialized
 * message, passes it to OnNotifyMessage and writes the handler's result back. Each connection gets
 * a fresh pipe instance, so clients are served one at a time. The client calls the same
 * GetPipeName, so both sides agree on the name when run under one account.
 */
using System;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Security.Principal;

namespace MelleVia.Printing
{
	public class InterprocNotifyServer : IDisposable
	{
		private const string PIPE_NAME = "22BCA6AC-0471-4623-AFC9-99BD9CCB9120";

		public static string GetPipeName()
		{
			StringBuilder sb = new StringBuilder();
			string name = WindowsIdentity.GetCurrent().Name;
			foreach (char ch in name)
			{
				if (char.IsLetterOrDigit(ch)) sb.Append(ch);
			}
			sb.Append(PIPE_NAME);
			return sb.ToString();
		}

		Thread _thread;
		public InterprocNotifyServer()
		{
			_thread = new Thread(_threadProc);
			// A background thread does not keep the process alive on exit.
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Dispose()
		{
			if(_thread != null)
			{
				_thread.Abort();
				_thread.Join(5000);
				_thread = null;
			}
		}

		void _processConnection(NamedPipeServerStream pipeServer)
		{
			StreamString ss = new StreamString(pipeServer);
			string request = ss.ReadString(2000);
			NotifyInterprocMessage message = NotifyInterprocMessage.Deserialize(request);
			// If the request deserializes to null or no handler is subscribed yet, no reply is
			// written.
			if (message != null && OnNotifyMessage != null)
			{
				var response = OnNotifyMessage(message);
				string responseString = response.Serialize();
				ss.WriteString(responseString);
			}
		}

		public delegate NotifyInterprocMessage NotifyMessageHandler(NotifyInterprocMessage message);

		public event NotifyMessageHandler OnNotifyMessage;

		void _threadProc()
		{
			try
			{
				while (true)
				{
					try
					{
						using (var pipeServer = new NamedPipeServerStream(GetPipeName(), PipeDirection.InOut))
						{
							AppLog.Write("OnNotifyMessage waiting for incoming error message...");
							pipeServer.WaitForConnection();
							AppLog.Write("OnNotifyMessage incoming message recieved. Begin processing.");
							_processConnection(pipeServer);
							AppLog.Write("OnNotifyMessage message processed");
							Thread.Sleep(100);
						}
					}
					catch (Exception ex)
					{
						AppLog.Write("InterprocNotifyServer._processConnection", ex);
						// The pause keeps a repeatedly failing pipe from spinning the loop.
						Thread.Sleep(200);
					}
				}
			}
			catch (Exception ex)
			{
				AppLog.Write("InterprocNotifyServer._threadProc", ex);
			}
		}
	}
}
