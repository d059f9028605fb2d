/*
 * Optional serial-port link, used by DorvatorRfidInteropReader only when the API implements it.
 */
namespace MelleVia.Dorvator.Interfaces
{
	internal interface IComConnectable
	{
        bool ComConnect(int comName);

        bool ComDisconnect();
	}
}
