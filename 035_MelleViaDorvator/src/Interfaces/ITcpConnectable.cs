/*
 * Optional TCP link, given an IP as text and a port; the reader checks for it before connecting.
 */
namespace MelleVia.Dorvator.Interfaces
{
	internal interface ITcpConnectable
	{
        bool TcpConnect(string ip, uint port);

        void TcpDisconnect();
	}
}
