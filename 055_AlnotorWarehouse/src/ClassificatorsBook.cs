/*
 * Process-wide store of classifiers and classifier types, kept in static fields and loaded through
 * a serialization reader in the static constructor. Update re-reads the stored data, and Persist
 * writes it back after stamping a new version. Each read or write runs under the classificators
 * collection's writer lock. The instance constructor is private, so all access goes through the
 * static members.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[Guid("94636739-d664-4215-aa46-08a11fcec5ee")]
	[ProgId("Alnotor.Warehouse.ClassificatorsBook")]
	
	[EntityBind("Alnotor.Warehouse.ClassificatorsBook")]
	[EntityType(EntityTypeCode.Book)]
	[LocalizedName("ClassificatorsBook", "")]
	[Summary("Справочник классификаторов", "")]
	public class ClassificatorsBook
	{
		
		// Private fields
		
		[NonSerialized]
		private static ISerializationReader dataReader;
		
		/// <summary>
		/// The same instance lives for the whole process, and its Locker is the one lock taken here
		/// around each read or write of the whole book, types and version included.
		/// </summary>
		private static ClassificatorCollection classificators = new ClassificatorCollection();
		
		private static ClassificatorTypeCollection types = new ClassificatorTypeCollection();

		private static string version = "";
		
		// Svalka methods
		
		static ClassificatorsBook()
		{
			// Register current assembly to load entities from
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ClassificatorsBook).Assembly))
			{
				// The Contains check keeps this assembly in the registered list only once.
				SerializationContext.RegisteredAssemblies.Add(typeof(ClassificatorsBook).Assembly);
			}
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ClassificatorsBook");
			// An ApplicationException is treated as a writer-lock timeout: it is logged and the
			// read runs without the lock. Any other exception releases the lock and is rethrown.
			try
			{
				classificators.Locker.AcquireWriterLock(Lock.Timeout);
				dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
				classificators.Locker.ReleaseWriterLock();
			}
			catch (ApplicationException ex)
			{
				Log.Write("ClassificatorsBook(): AcquireWriterLock timeout", ex);
				dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
			}
			catch (Exception)
			{
				classificators.Locker.ReleaseWriterLock();
				throw;
			}
		}
		
		private ClassificatorsBook()
		{}
		
		public static void Persist()
		{
			// Runs before the write so the stored data carries the new version string.
			UpdateVersion();

			try
			{
				classificators.Locker.AcquireWriterLock(Lock.Timeout);
				dataReader.WriteSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
				classificators.Locker.ReleaseWriterLock();
			}
			catch (ApplicationException ex)
			{
				Log.Write("ClassificatorsBook.Persist: AcquireWriterLock timeout", ex);
				dataReader.WriteSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
			}
			catch (Exception)
			{
				classificators.Locker.ReleaseWriterLock();
				throw;
			}
		}
		
		public static void Update()
		{
			try
			{
				classificators.Locker.AcquireWriterLock(Lock.Timeout);
				dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
				classificators.Locker.ReleaseWriterLock();
			}
			catch (ApplicationException ex)
			{
				Log.Write("ClassificatorsBook.Update: AcquireWriterLock timeout", ex);
				dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
			}
			catch (Exception)
			{
				classificators.Locker.ReleaseWriterLock();
				throw;
			}
		}

		// Public properties
		
		/// <summary>
		/// Коллекция классификаторов.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorCollection()")]
		[LocalizedName("Classificators", "")]
		[Summary("Коллекция классификаторов.", "")]
		public static ClassificatorCollection Classificators
		{
			get {  return classificators; }
		}
		
		/// <summary>
		/// Коллекция типов классификаторов.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorTypeCollection()")]
		[LocalizedName("Types", "")]
		[Summary("Коллекция типов классификаторов.", "")]
		public static ClassificatorTypeCollection Types
		{
			get {  return types; }
		}

		public static string Version
		{
			get { return ClassificatorsBook.version; }
			set { ClassificatorsBook.version = value; }
		}

		public static void UpdateVersion()
		{
			// A new GUID string on every call, so each Persist stamps a version that differs from
			// all earlier ones.
			ClassificatorsBook.version = Guid.NewGuid().ToString();
		}
	}
}
