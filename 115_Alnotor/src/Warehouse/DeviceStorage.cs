/*
 * Holds a device collection for COM clients, registers its assembly with the serialization context
 * once, and obtains a reader keyed by its type name that Persist later writes this instance
 * through.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[EntityBind("Alnotor.Warehouse.DeviceStorage"), Guid("3ffba790-a928-49c6-81b1-4e6119b75a75"), ComVisible(true), ProgId("Alnotor.Warehouse.DeviceStorage")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DeviceStorage
	{

		/// <summary>
		/// Marked NonSerialized, so the reader is not saved as part of this object's data.
		/// </summary>
		[NonSerialized]
		private ISerializationReader dataReader;
		private DeviceInfoCollection devices = new DeviceInfoCollection();
		public DeviceStorage()
		{
			// The Contains check keeps the assembly from being registered twice when several
			// instances are created.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(DeviceStorage).Assembly)) SerializationContext.RegisteredAssemblies.Add(typeof(DeviceStorage).Assembly);

			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.DeviceStorage");

		}

		public void Persist()
		{
			// Uses the same key string as the constructor; relies on the constructor having set
			// dataReader.
			dataReader.WriteSingletonData("Alnotor.Warehouse.DeviceStorage", this);
		}

		/// <summary>
		/// Get-only, so callers change the returned collection rather than replacing it.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.DeviceInfoCollection()")]
		public DeviceInfoCollection Devices
		{
			get
			{
				return devices;
			}
		}
	}
}
