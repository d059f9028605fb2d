extern alias barcoding;
using Android.Content;
using Android.OS;
using barcoding::Com.Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Plugins
{
	/// <summary>
	/// The connection to a scanner plug-in's service (in no part; written from its callers, PluginBarcodeMobileComputer
	/// and its keyboard strategy subclass): the bound service's binder, through which the client calls the plug-in's
	/// scanner over 004's AIDL interface IRemoteBarcodeDeviceInterface (the service in another process: its proxy,
	/// Binder.Transact), which 004's RemoteBarcodeDeviceService serves.
	/// </summary>
	public class PluginBarcodeScannerConnection : Java.Lang.Object, IPluginConnection
	{
		private IRemoteBarcodeDeviceInterface _device;

		public bool IsConnected
		{
			get { return _device != null; }
		}

		/// <summary>The plug-in's scanner and device; null until the service is connected.</summary>
		public IRemoteBarcodeDeviceInterface Device
		{
			get { return _device; }
		}

		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			Log.Write("PluginBarcodeScannerConnection.OnServiceConnected", Log.LogType.Info);
			_device = IRemoteBarcodeDeviceInterfaceStub.AsInterface(service);
		}

		public void OnServiceDisconnected(ComponentName name)
		{
			Log.Write("PluginBarcodeScannerConnection.OnServiceDisconnected", Log.LogType.Info);
			_device = null;
		}
	}
}
