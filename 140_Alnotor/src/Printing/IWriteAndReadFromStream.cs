// Written from its callers (ModelSelector, 140's Android BluetoothStream); in no part.
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Alnotor.Printing
{
	/// <summary>
	/// A printer stream that answers a command: ModelSelector asks the printer its model through it.
	/// </summary>
	public interface IWriteAndReadFromStream
	{
		bool WriteAndReadResponse(byte[] command, out string response);
	}

	/// <summary>
	/// A network printer's stream as IWriteAndReadFromStream: the command is sent, then the reply read as BluetoothStream
	/// reads it (waits up to about 300 ms for the first bytes, then reads what is available; true for a non-empty ASCII reply).
	/// </summary>
	public class NetworkStreamWriteAndReadResponse : IWriteAndReadFromStream
	{
		NetworkStream stream;

		public NetworkStreamWriteAndReadResponse(NetworkStream stream)
		{
			this.stream = stream;
		}

		public bool WriteAndReadResponse(byte[] command, out string response)
		{
			stream.Write(command, 0, command.Length);
			stream.Flush();
			var strBuilder = new StringBuilder();
			byte[] buf = new byte[4096];
			response = null;
			for (int tryingCount = 1; !stream.DataAvailable && tryingCount < 7; tryingCount++)
				Thread.Sleep(50);
			while (stream.DataAvailable)
			{
				int length = stream.Read(buf, 0, buf.Length);
				if (length <= 0)
					break;
				strBuilder.Append(Encoding.ASCII.GetString(buf, 0, length));
			}
			response = strBuilder.ToString().Trim();
			return response.Length > 0;
		}
	}
}
