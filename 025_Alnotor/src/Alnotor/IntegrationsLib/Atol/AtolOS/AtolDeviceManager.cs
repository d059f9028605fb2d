/*
 * Reads the device serial number from a system settings service over Android binder IPC.
 * GetDeviceSerialAsync binds to the service and awaits the binder that the connection delivers.
 * CallQueryMethod then sends a query transaction that carries a callback binder, and the serial
 * arrives later through that callback's task. Once binding has succeeded, the service is unbound
 * in every outcome, but only after the callback result has been awaited.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.OS;

using Alnotor.Warehouse.Compact.Core.DeviceDependency;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
	/// <summary>
	/// ATOL AIDL service wrapper for accessing device settings manager.
	/// </summary>
	public class AtolDeviceManager
	{
		// Binding constants
		private const string PACKAGE_NAME = "ru.atol.os.settings";
		private const string SERVICE_ACTION = "ru.atol.os.settings.action.SETTINGS_SERVICE_ACTION";

		// AIDL interface constants
		private const string ISETUP_MANAGER_DESCRIPTOR = "ru.atol.os.settings.api.ISetupManager";

		// Transaction codes
		private const int TRANSACTION_QUERY = 2;

		// Query IDs returning bundle with result
		private const int QUERY_DEVICE_INFO = 0;

		private readonly Context _context;

		public AtolDeviceManager(Context context)
		{
			_context = context ?? throw new ArgumentNullException(nameof(context));
		}

		public async Task<string> GetDeviceSerialAsync()
		{
			IBinder serviceBinder = null;
			ServiceConnection connection = null;
			AtolSharpServiceConnection sharpServiceConnection = null;
			// Records whether BindService succeeded, so the finally block unbinds only a
			// connection that was actually bound.
			var bound = false;

			try
			{
				var intent = new Intent(SERVICE_ACTION);
				intent.SetPackage(PACKAGE_NAME);

				sharpServiceConnection = new AtolSharpServiceConnection();
				connection = new ServiceConnection(sharpServiceConnection);
				bound = _context.BindService(intent, connection, Bind.AutoCreate);
				if (!bound)
				{
					throw new Exception("Failed to bind to ATOL service");
				}

				serviceBinder = await sharpServiceConnection.BinderTask.ConfigureAwait(false);

				var callback = new GenericAidlResultCallback<string>("ru.atol.os.settings.api.IBundleResultCallback", 1,2, DeviceInfoReader.ReadSerialFromBundleParcel);
				CallQueryMethod(serviceBinder, callback, QUERY_DEVICE_INFO, null);

				// The finally block runs only after this await, so the binding lasts until the
				// callback delivers its result or fails.
				return await callback.ResultTask.ConfigureAwait(false);
			}
			finally
			{
				if (bound && connection != null)
				{
					try
					{
						_context.UnbindService(connection);
					}
					catch (Exception ex)
					{
						Log.Write(ex);
					}
				}
			}
		}

		private void CallQueryMethod(IBinder serviceBinder, IBinder callback, int queryId, Bundle args)
		{
			var data = Parcel.Obtain();
			var reply = Parcel.Obtain();

			try
			{
				// The layout follows the AIDL parcel encoding: interface token, callback binder,
				// query id, then a 1 or 0 presence flag before the optional bundle.
				data.WriteInterfaceToken(ISETUP_MANAGER_DESCRIPTOR);
				data.WriteStrongBinder(callback);
				data.WriteInt(queryId);

				if (args != null)
				{
					data.WriteInt(1);
					args.WriteToParcel(data, 0);
				}
				else
				{
					data.WriteInt(0);
				}

				if (!serviceBinder.Transact(TRANSACTION_QUERY, data, reply, 0))
				{
					throw new Exception("Failed to transact with ATOL service");
				}

				// Rethrows any exception the remote side wrote into the reply, so a service-side
				// failure surfaces here.
				reply.ReadException();
			}
			finally
			{
				reply.Recycle();
				data.Recycle();
			}
		}
	}
}
