/*
 * Sends one serialized NotifyInterprocMessage over a local named pipe to the server under the same
 * account and returns the deserialized reply.
 */
using System.IO.Pipes;
using System.Security.Principal;

namespace MelleVia.Printing
{
	public class InterprocNotifyClient
	{

		public NotifyInterprocMessage Execute(NotifyInterprocMessage message, int timeout = 10000)
		{
			using (var pipeClient = new NamedPipeClientStream(
				 ".", InterprocNotifyServer.GetPipeName(),
				 PipeDirection.InOut, PipeOptions.None, 
				TokenImpersonationLevel.Impersonation))
			{
				// Waits up to timeout milliseconds for the server, otherwise Connect throws a
				// TimeoutException.
				pipeClient.Connect(timeout);
				string request = message.Serialize();
				StreamString ss = new StreamString(pipeClient);
				ss.WriteString(request);
				// The reply wait uses a fixed 2000, separate from timeout.
				string response = ss.ReadString(2000);
				var message_recieved = NotifyInterprocMessage.Deserialize(response);
				return message_recieved;
			}
		}
	}
}
