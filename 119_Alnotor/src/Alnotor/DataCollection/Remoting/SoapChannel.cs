/*
 * Channel whose accepted connections become SoapSession instances, which buffer a request until
 * its closing envelope tag arrives.
 */
using System.Net.Sockets;

namespace Alnotor.DataCollection.Remoting
{
	public class SoapChannel : Channel
	{
		public SoapChannel(string name, int port) : base(name, port)
		{
		}

		protected override Session CreateSession(Socket acceptSocket)
		{
			return new SoapSession(this, acceptSocket);
		}
	}
}
