/*
 * Holds the process-wide list of cash registers in a static collection and connects it to the data
 * layer. The static constructor registers this assembly, gets a reader for the singleton key and
 * loads saved data under the collection's writer lock. Update repeats that load; Persist raises
 * VersionChanged and then writes the data back. When the lock is not obtained, the load still runs
 * after the failure is logged.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.CashRegistersBook")]
    [Guid("FE539843-261F-4AC0-A25E-2EF281690D77")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Singleton)]
	[EntityBind("Alnotor.Warehouse.CashRegistersBook")]
	[Summary("Справочник ККМ, зарегистрированных в системе", "")]
	[LocalizedName("CashRegistersBook", "")]
	public class CashRegistersBook
	{
		/// <summary>
		/// Set once in the static constructor. Persist and Update depend on it, and any first
		/// access to the class runs that constructor before they can be called.
		/// </summary>
		[NonSerialized]
		public static ISerializationReader dataReader;

		private static CashRegisterCollection cashRegisters = new CashRegisterCollection();
		[LocalizedName("CashRegisters", "")]
		[Summary("Коллекция ККМ, доступных для печати.", "")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.CashRegisterCollection()")]
		public static CashRegisterCollection CashRegisters
		{
			get { return cashRegisters; }
		}

        public static System.Collections.Generic.IEnumerable<string> GetAdvancedFilesToLoad()
        {
            // The dictionary acts as a set: a file requested by several registers appears only
            // once, in no guaranteed order.
            System.Collections.Generic.Dictionary<string, bool> foundFiles = new System.Collections.Generic.Dictionary<string, bool>();

            if (CashRegisters == null)
                return foundFiles.Keys;

            foreach (CashRegister cashRegister in CashRegisters)
            {
                foreach (string file in cashRegister.GetAdvancedFilesToLoad())
                {
                    foundFiles[file] = true;
                }
            }
            return foundFiles.Keys;
        }


        public static event EventHandler VersionChanged;

        private static string version = "";
        public static string Version 
        {
            get { return version; }
            set { version = value; }
        }


		static CashRegistersBook()
		{
			if (!Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Contains(typeof(CashRegistersBook).Assembly))
				Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Add(typeof(CashRegistersBook).Assembly);

			dataReader = Alnotor.DataCollection.DataAccess.SerializationContext.GetReader("Alnotor.Warehouse.CashRegistersBook");

            bool lockHelded = false;

            try
            {
				// The catch below treats an ApplicationException from this call as a lock timeout.
				// lockHelded becomes true only after the lock is held, so finally releases only a
				// lock that was actually taken.
				CashRegistersBook.cashRegisters.Locker.AcquireWriterLock(Lock.Timeout);
                lockHelded = true;

				dataReader.ReadSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
			}
            catch (System.ApplicationException ex)
			{
				Alnotor.Log.Write("CashRegistersBook(): AcquireWriterLock timeout", ex);

				// The fallback reads the data without holding the writer lock.
				dataReader.ReadSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
			}
            finally
            {
                if (lockHelded)
                    CashRegistersBook.cashRegisters.Locker.ReleaseWriterLock();
            }

        }

		internal CashRegistersBook()
		{
		}

		#region Persisting methods
		/// <summary>
		/// VersionChanged fires before the write, with a null sender, so handlers run before the
		/// data is saved.
		/// </summary>
		public static void Persist()
		{
			if (VersionChanged != null)
				VersionChanged(null, new EventArgs());

			dataReader.WriteSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
		}
        
		public static void Update()
		{
            bool lockHelded = false;
            try
            {
                CashRegistersBook.cashRegisters.Locker.AcquireWriterLock(Lock.Timeout);
                lockHelded = true;

				dataReader.ReadSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
            }
            catch (System.ApplicationException ex)
            {
				Alnotor.Log.Write("CashRegistersBook.Update: AcquireWriterLock timeout", ex);

				dataReader.ReadSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
            }
            finally
            {
                if (lockHelded)
                    CashRegistersBook.cashRegisters.Locker.ReleaseWriterLock();
            }
		}

        /// <summary>
        /// Assigns a fresh GUID string, so each call yields a different version. It does not raise
        /// VersionChanged; only Persist does that.
        /// </summary>
        public static void UpdateVersion()
        {
            CashRegistersBook.version = System.Guid.NewGuid().ToString();
        }
		#endregion
	}		
}
