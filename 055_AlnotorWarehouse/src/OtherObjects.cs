using System;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Singleton entity whose data lives in static members; the serialization framework reads and
	/// writes it by the name "Alnotor.Warehouse.PalletsBook", so that string must match in every
	/// read and write call.
	/// </summary>
	[EntityBind("Alnotor.Warehouse.PalletsBook")]
	[Summary("Справочник паллет", "")]
	[Guid("3226356e-a73d-4564-ab71-cca27404c4fa")]
	[ProgId("Alnotor.Warehouse.PalletsBook")]
	[LocalizedName("PalletsBook", "")]
	[EntityType(EntityTypeCode.Singleton)]
	public class PalletsBook
	{
		[NonSerialized]
		private static Alnotor.DataCollection.DataAccess.ISerializationReader dataReader;

		/// <summary>
		/// Runs once per AppDomain before first use. The assembly is registered before the reader
		/// is requested, so the framework can resolve the types it reads.
		/// </summary>
		static PalletsBook() 
		{
			// Register assembiles for serialization framework
			if (!Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Contains(typeof(PalletsBook).Assembly))
				Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Add(typeof(PalletsBook).Assembly);
			// Get singleton's reader
			dataReader = Alnotor.DataCollection.DataAccess.SerializationContext.GetReader("Alnotor.Warehouse.PalletsBook");
			// If the lock times out, the data is still read without it, because an unread book
			// would leave Pallets as an empty collection.
			try 
			{
				// Try to acquire writer lock. Lock guards data from parasite access while reading it
				pallets.Locker.AcquireWriterLock(Lock.Timeout);
				// Read singleton data (PalletsBook.Pallets property)
				dataReader.ReadSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			catch (System.ApplicationException exception) 
			{
				Alnotor.Log.Write("PalletsBook(): AcquireWriterLock timeout", exception);
				// Read singleton data even if failed to lock it, otherwise static PalletsBook.Pallets property will be empty
				dataReader.ReadSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			finally
			{
				// Release lock when reading is complete
				if (pallets.Locker.IsWriterLockHeld)
					pallets.Locker.ReleaseWriterLock();
			}
		}

        public PalletsBook() {}

		/// <summary>
		/// Takes a new version before writing, so readers comparing Version see a change even if
		/// the write fell back to running without the lock.
		/// </summary>
		public static void Persist()
		{
			UpdateVersion();
			// The flag records whether this call holds the lock; ReleaseWriterLock without holding
			// it would throw from finally.
			bool lockAcquired = false;
			try
			{
				pallets.Locker.AcquireWriterLock(Lock.Timeout);
				lockAcquired = true;
				// Save singleton data
				dataReader.WriteSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			catch (System.ApplicationException exception)
			{
				Alnotor.Log.Write("PalletsBook.Persist: AcquireWriterLock timeout", exception);
				// Try to save even if failed to lock it
				dataReader.WriteSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			finally
			{
				if (lockAcquired) 
					pallets.Locker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Reloads Pallets from storage, replacing in-memory changes that were not persisted.
		/// </summary>
		public static void Update()
		{
			bool lockAcquired = false;
			PalletCollection lockedPallets = pallets;
			try
			{
				lockedPallets.Locker.AcquireWriterLock(Lock.Timeout);
				lockAcquired = true;
				// Get singleton data from storage
				dataReader.ReadSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			catch (System.ApplicationException exception)
			{
				Alnotor.Log.Write("PalletsBook.Update: AcquireWriterLock timeout", exception);
				// Try to read even if failed to lock it
				dataReader.ReadSingletonData("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
			}
			finally
			{
				if (lockAcquired) 
					lockedPallets.Locker.ReleaseWriterLock();
			}
		}

		[LocalizedName("Pallets", "")]
		[Summary("Коллекция паллет.", "")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.PalletCollection()")]
		public static PalletCollection Pallets { get { return pallets; } set { pallets = value; } }
		/// <summary>
		/// The lock used by every read and write lives on this instance. Assigning a new collection
		/// through the setter (as reading may do) changes which lock later callers take.
		/// </summary>
		private static PalletCollection pallets = new PalletCollection();

		public static string Version { get { return version; } set { version = value; } }
		/// <summary>
		/// Empty until the first UpdateVersion call; each call makes a fresh GUID string, so values
		/// are only compared for equality, never ordered.
		/// </summary>
		private static String version = "";

		public static void UpdateVersion() { version = Guid.NewGuid().ToString(); }
	}

    /// <summary>
    /// Instance counterpart of PalletsBook with its own collection and version, independent of the
    /// static singleton.
    /// </summary>
    public class PalletsBookObject
    {
        private PalletCollection pallets = new PalletCollection();


        public PalletCollection Pallets { get { return pallets; } }

        public string Version { get; set; }

        public void UpdateVersion()
        {
            Version = Guid.NewGuid().ToString();
        }

    }
}
