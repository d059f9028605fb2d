/*
 * Holds the printer list and the printer mappings as process-wide static state, loaded from and
 * saved to a serialization store under a single key. The static constructor registers the assembly
 * with the serialization context, gets the reader for that key and loads the type's static data.
 * Update reloads that data, and Persist stamps a new version and then writes it. All three try to
 * hold the writer lock of the printers collection while reading or writing.
 */
using System;
using Alnotor;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Threading;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Место хранения справочника принтеров, зарегистрированных в системе
    /// </summary>
    [EntityType(EntityTypeCode.DocumentsInformation)]
    [EntityBind("Alnotor.Warehouse.PrintersBook")]
    [Summary("Справочник принтеров, зарегистрированных в системе")]
    [Guid("48ea48e0-7d61-4c8e-a7cc-c0f1cad9c416")]
    [ProgId("Alnotor.Warehouse.PrintersBook")]
    [LocalizedName("PrintersBook")]
    public class PrintersBook
    {
        /// <summary>
        /// Reader shared by every load and save call. It is obtained only in the static
        /// constructor, and the runtime runs that constructor before any static member is used, so
        /// Persist and Update always find it set.
        /// </summary>
        [NonSerialized]
        static ISerializationReader dataReader;

        static PrinterCollection printers = new PrinterCollection();
		/// <summary>
		/// Starts empty. UpdateVersion replaces it with a new GUID string, and Persist calls
		/// UpdateVersion before each write, so every saved copy carries a different value.
		/// </summary>
		static string version = "";

		static PrinterMappingCollection printerMappings = new PrinterMappingCollection();

        static PrintersBook()
        {
			// The assembly is added only when it is absent, so the registered set holds it once.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(PrintersBook).Assembly))
			{
				SerializationContext.RegisteredAssemblies.Add(typeof(PrintersBook).Assembly);
			}
            dataReader = SerializationContext.GetReader("Alnotor.Warehouse.PrintersBook");

            // The flag records whether the lock was actually taken, so the finally block releases
            // only a lock this code holds. A timeout in AcquireWriterLock leaves it false.
            bool readerLocked = false;
            try
            {
                printers.Locker.AcquireWriterLock(Lock.Timeout);
                readerLocked = true;
                dataReader.ReadSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            catch (ApplicationException E)
            {
                //произошел тайм-аут
                Log.Write("PrintersBook(): AcquireWriterLock timeout", E);
                // On an ApplicationException from either step, the load is tried once more. If the
                // lock was never obtained, this second read runs without it.
                dataReader.ReadSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            finally
            {
                if (readerLocked)
                    printers.Locker.ReleaseWriterLock();
            }
        }

        internal PrintersBook()
        {
        }

        /// <summary>
        /// Сохранение объекта в постоянном хранилище
        /// </summary>
        public static void Persist()
        {
            // The new version is set in memory before the lock and the write, so it goes into the
            // saved data. It stays changed even if the write then throws.
            UpdateVersion();
            bool writeLocked = false;
            try
            {
                printers.Locker.AcquireWriterLock(Lock.Timeout);
                writeLocked = true;
                dataReader.WriteSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            catch (ApplicationException E)
            {
                //произошел тайм-аут
                Log.Write("PrintersBook.Persist: AcquireWriterLock timeout", E);
                dataReader.WriteSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            finally
            {
                if (writeLocked)
                    printers.Locker.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Обновить состояние принтера из репозитория
        /// </summary>
        public static void Update()
        {
            // Same pattern as the static constructor: reload under the writer lock, log and retry
            // once on an ApplicationException, and release the lock only if it was taken.
            bool writeLocked = false;
            try
            {
                printers.Locker.AcquireWriterLock(Lock.Timeout);
                writeLocked = true;
			    dataReader.ReadSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            catch (ApplicationException E)
            {
                //произошел тайм-аут
                Log.Write("PrintersBook.Update: AcquireWriterLock timeout", E);
                dataReader.ReadSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
            }
            finally
            {
                if (writeLocked)
                    printers.Locker.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Информация о доступных для печати принтерах
        /// </summary>
        [LocalizedName("Printers")]
        [Summary("Коллекция принтеров, доступных для печати.")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.PrinterCollection()")]
		public static PrinterCollection Printers
        {
            get
            {
                // Always the same static instance, so its Locker is the lock that the load and
                // save methods use.
                return printers;
            }
        }

        /// <summary>
        /// Информация о привязках принтеров к определенным условиям
        /// </summary>
        [LocalizedName("PrinterMappings")]
        [Summary("Коллекция привязок принтеров к определенным условиям.")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.PrinterMappingCollection()")]
		public static PrinterMappingCollection PrinterMappings
        {
            get
            {
                return printerMappings;
            }
        }

		/// <summary>
		/// The public setter lets any caller replace the value, and nothing here checks its format.
		/// Persist overwrites it before every save.
		/// </summary>
		public static string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}

		public static void UpdateVersion()
		{
			version = Guid.NewGuid().ToString();
		}
    }
}
