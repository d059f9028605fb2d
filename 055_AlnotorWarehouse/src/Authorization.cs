/*
 * Keeps the application's user and group lists as static state, filled from the "Authorization"
 * serialization reader when the type is first used and again on each Update, and written back by
 * Persist. Update takes a fresh AuthorizationComparer snapshot after reading. Persist asks that
 * comparer whether the data changed, gives Version a new GUID only if it did, writes the data and
 * raises OnPersist, and restores the previous version if any of this throws. BackupAuthorization
 * zips the stored authorization XML into the backup folder, and AuthorizationAccessObject exposes
 * the same two collections through one lazily created instance.
 */
using System;
using System.IO;
using Alnotor.DataCollection;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.DataCollection.Xml;
using Alnotor.Collections;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.SingletonObject)]
	[Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.Authorization")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Authorization
	{
		/// <summary>
		/// Created by Update, so Persist depends on Update having run at least once; the static
		/// constructor ensures that.
		/// </summary>
		private static AuthorizationComparer authComparer = null;
		private static string version = null;
		static UserCollection users;
		static UserGroupCollection groups;
		[NonSerialized]
		static ISerializationReader dataReader;
		public static event EventHandler OnPersist;

		static Authorization()
		{
			users = new UserCollection();
			groups = new UserGroupCollection();
			Update();
		}

		public static string Version
		{
			get 
			{
				// An empty version is replaced by a new GUID that is kept, so repeated reads
				// return the same value until Persist or the setter changes it.
				if(string.IsNullOrEmpty(version))
					version = Guid.NewGuid().ToString();
				return version;
			}
			set { version = value; }
		}

		/// <summary>
		/// Массив пользователей, имеющих доступ к  системе
		/// </summary>
		public static UserCollection Users
		{
			get { return Authorization.users; }
		}

		/// <summary>
		/// Массив групп пользователей системы, которые 
		/// определяют права доступа пользователей.
		/// </summary>
		public static UserGroupCollection Groups
		{
			get { return Authorization.groups; }
		}

		/// <summary>
		/// Created on first use; XML readers also get the warehouse model registered once. The
		/// reader is also the lock object for Update and Persist.
		/// </summary>
		static ISerializationReader DataReader
		{
			get
			{
				if (dataReader == null)
				{
					dataReader = SerializationContext.GetReader("Authorization");
					XmlSerializationReader xmlReader = dataReader as XmlSerializationReader;
					if (xmlReader != null)
					{
						WarehouseModel.FillSerializer(xmlReader.SerializationService);
					}
				}
				return dataReader;
			}
		}

		/// <summary>
		/// Обновляет содержимое данного справочника 
		/// данными из специального файла.
		/// </summary>
		public static void Update()
		{
			// Taking the lock through the property also creates the reader, so the field used next
			// is not null.
			lock (DataReader)
			{
				dataReader.ReadSingletonData("Alnotor.Warehouse.Authorization", typeof(Authorization));
				// Snapshot of the data just read, so the next Persist changes the version only for
				// edits made after this load.
				authComparer = new AuthorizationComparer();
			}
		}

		/// <summary>
		/// Заносит текущий статус данного справочника в 
		/// специальный файл на диске.
		/// </summary>
		public static void Persist()
		{
			lock (DataReader)
			{
				string oldVersion = version;
				try
				{
					// Compare also refreshes its own snapshot when it reports a difference.
					if (!authComparer.Compare())
						version = Guid.NewGuid().ToString();
					dataReader.WriteSingletonData("Alnotor.Warehouse.Authorization", typeof(Authorization));

					if (OnPersist != null)
					{
						OnPersist(null, EventArgs.Empty);
					}
				}
				catch
				{
					// Restores the version if the write or an OnPersist handler throws, then
					// rethrows.
					version = oldVersion;
					throw;
				}
			}
		}

		/// <summary>
		/// Does nothing when backups are off or the authorization file is absent. Any failure while
		/// zipping is logged and not rethrown.
		/// </summary>
		public static void BackupAuthorization(bool backups)
		{
			if (!backups)
				return;

			if (!File.Exists(PathConfiguration.AuthorizationPath))
				return;

			DateTime now = DateTime.Now;
			try
			{
				if (!Directory.Exists(PathConfiguration.DocumentBackupsPath))
					Directory.CreateDirectory(PathConfiguration.DocumentBackupsPath);

				String newFile = Path.Combine(PathConfiguration.DocumentBackupsPath, "Authorization_(" + now.ToString("yyyyMMdd_HH.mm.ss") + ").zip");

				FastZip fz = new FastZip();
				fz.CompressionLevel = ModelOptions.CompressionLevel;
				// Searches DocumentsPath recursively and keeps only files whose name matches the
				// filter, so each archive holds just the authorization XML.
				fz.CreateZip(newFile, PathConfiguration.DocumentsPath, true, "\\\\Alnotor.Warehouse.Authorization.xml");
			}
			catch (Exception exc)
			{
				Alnotor.Log.Write("Backup authorization", exc);
			}
		}
	}
	
	[Alnotor.Intellisense(true)]
	public class AuthorizationAccessObject
	{
		private AuthorizationAccessObject() { }

		static AuthorizationAccessObject obj;

		public static AuthorizationAccessObject GetObject()
		{
			if (obj == null)
				obj = new AuthorizationAccessObject();
			return obj;
		}

		[Alnotor.Intellisense(true)]
		public Alnotor.Warehouse.UserCollection Users
		{
			get { return Authorization.Users; }
		}

		[Alnotor.Intellisense(true)]
		public Alnotor.Warehouse.UserGroupCollection Groups
		{
			get { return Authorization.Groups; }
		}
	}
}
