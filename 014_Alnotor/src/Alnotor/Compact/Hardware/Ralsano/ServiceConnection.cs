/*
 * Forwards Android binding callbacks to the owning scanner, which sets _scannerI on connect and
 * clears it on disconnect under its lock.
 */
using Android.Content;
using Android.OS;
using Java.Lang;

namespace Alnotor.Compact.Hardware.Ralsano
{
	public class ServiceConnection : Object, IServiceConnection
	{
		private readonly RalsaNoScanner _scanner;

		public ServiceConnection(RalsaNoScanner scanner)
		{
			this._scanner = scanner;
		}

		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			this._scanner._onServiceConnected(name, service);
		}

		public void OnServiceDisconnected(ComponentName name)
		{
			this._scanner._OnServiceDisconnected(name);
		}
	}
}
