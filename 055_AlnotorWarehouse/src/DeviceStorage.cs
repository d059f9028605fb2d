/*
 * Keeps the process-wide list of registered terminals in a static DeviceInfoCollection and mirrors
 * it to a singleton file through the reader obtained in the static constructor, which also loads
 * the file once via Update. Register, Unregister, ChangeDeviceName and IsRegistered take the
 * collection's writer lock; Persist and Update take it as well, and Persist is also called while a
 * caller already holds it. Register saves only when more than a minute has passed since lastSave,
 * while Unregister and ChangeDeviceName save at once. MakeCombinedDeviceInfos works on clones
 * merged with licensing data, so the stored objects stay untouched.
 */
using System;
using System.IO;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Хранилище информации о зарегистрированных терминалах
	/// </summary>
	[EntityType(EntityTypeCode.Singleton)]
	[EntityBind("Alnotor.Warehouse.DeviceStorage")]
	[Summary("Справочник зарегистрированных терминалов", "")]
	[Guid("3ffba790-a928-49c6-81b1-4e6119b75a75")]
	[ProgId("Alnotor.Warehouse.DeviceStorage")]
	[LocalizedName("DeviceStorage", LocalizedNameAttribute.LanguageCodes.Russian)]
	[LocalizedName("DeviceStorage", LocalizedNameAttribute.LanguageCodes.Neutral)]
	public class DeviceStorage
	{
		#region Members

		/// <summary>
		/// This is the reader for the singleton file named "Alnotor.Warehouse.DeviceStorage"; every
		/// load and save of stored data in this class goes through it.
		/// </summary>
		[NonSerialized] private static ISerializationReader dataReader;


        private static DeviceInfoCollection devices;
		/// <summary>
		/// Holds the time of the last successful save or load; Register compares against it to
		/// limit how often the file is written.
		/// </summary>
		private static DateTime lastSave = DateTime.MinValue;
		
		#endregion
		
		#region Constructors & Initialiers

		static DeviceStorage()
		{
			// The collection must exist before Update runs, because Update locks on
			// devices.Locker.
			devices = new DeviceInfoCollection();

		    // The assembly is added only when it is absent, so a repeated registration is avoided.
		    if (!SerializationContext.RegisteredAssemblies.Contains(typeof(DeviceStorage).Assembly))
		        SerializationContext.RegisteredAssemblies.Add(typeof (DeviceStorage).Assembly);
			
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.DeviceStorage");

			Update();
		}

		private DeviceStorage()
		{
		}
		
		#endregion


		/// <summary>
		/// Сохранить изменения на диск
		/// </summary>
		public static void Persist()
		{
			bool lockTaken = false;
			string tempUploadFileName = null;
			try
			{
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;

				// A fresh GUID name keeps the temporary singleton file apart from the real one
				// until writing is complete.
				string tempUploadFile = Guid.NewGuid().ToString();
				dataReader.WriteSingletonData(tempUploadFile, typeof (DeviceStorage));

				XmlSerializationReader xmlReader = dataReader as XmlSerializationReader;
				tempUploadFileName = xmlReader.GetSingletonFilePath(tempUploadFile);
				string targetFileName = xmlReader.GetSingletonFilePath("Alnotor.Warehouse.DeviceStorage");

				// The target is deleted first because File.Move throws when the destination
				// exists; between the delete and the move, no file exists under the real name.
				if (File.Exists(targetFileName))
				{
					File.Delete(targetFileName);
				}
				File.Move(tempUploadFileName, targetFileName);

				// This is reached only after the move has succeeded; the fallback path in the
				// catch does not update lastSave.
				lastSave = DateTime.Now;
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.Persist: AcquireWriterLock timeout", ex);

				// When the lock times out, the write waits for the lock once more and then the data
				// is written straight to the real file.
				if (!lockTaken)
				{
					devices.Locker.AcquireWriterLock(Lock.Timeout);
					lockTaken = true;
				}
				dataReader.WriteSingletonData("Alnotor.Warehouse.DeviceStorage", typeof (DeviceStorage));
			}
			finally
			{
				// After a successful move the temporary file no longer exists. This cleanup
				// matters only when something failed before the move, and the temporary file is
				// kept when the target file is already gone.
				if (!string.IsNullOrEmpty(tempUploadFileName))
				{
					if (File.Exists(tempUploadFileName) && File.Exists(dataReader.GetSingletonFilePath("Alnotor.Warehouse.DeviceStorage")))
					{
						try
						{
							File.Delete(tempUploadFileName);
						}
						catch
						{
						}
					}
				}
				// Releases only this method's own acquisition, leaving any lock held by a caller
				// such as Register in place.
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Перезагрузить данные
		/// </summary>
		public static void Update()
		{
			bool lockTaken = false;
			try
			{
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;
				
				// After the file is read, lastSave is set, so a Register call within a minute of
				// loading does not rewrite the file.
				dataReader.ReadSingletonData(
					"Alnotor.Warehouse.DeviceStorage", typeof(DeviceStorage));
					
				lastSave = DateTime.Now;
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.Update: AcquireWriterLock timeout", ex);

				if (!lockTaken)
				{
					devices.Locker.AcquireWriterLock(Lock.Timeout);
					lockTaken = true;
				}
				// An exception thrown here escapes the method, because the general catch below
				// handles only exceptions from the try block.
				dataReader.ReadSingletonData(
				"Alnotor.Warehouse.DeviceStorage", typeof(DeviceStorage));
			}
            catch(Exception ex)
            {
				// Any other load failure passes the stored file to
				// DocumentStorage.BackupBrokenFiles with the tag "broken" and then deletes it. A
				// failed delete is ignored, and the failure is logged as a warning instead of
				// being rethrown.
				string backupFile = dataReader.GetSingletonFilePath("Alnotor.Warehouse.DeviceStorage");
            
				//Сначал сделаем backup файла
				if(File.Exists(backupFile))
					DocumentStorage.BackupBrokenFiles(backupFile, "broken");

				try
				{
					File.Delete(backupFile);
				}
				catch
				{ }

                Log.Write(string.Format("Can not update DeviceStorage. Backup - '{0}'", backupFile), ex, Log.LogType.Warn);
            }
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Коллекция объектов DeviceInfo.
		/// </summary>
		[LocalizedName("Devices", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("Devices", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Коллекция зарегистрированных терминалов.", "")]
		[DefaultValue("code: new Alnotor.Warehouse.DeviceInfoCollection()")]
		public static DeviceInfoCollection Devices
		{
			get { return devices; }
		}

		/// <summary>
		/// Зарегистрировать/обновить информацию о терминале в РБД
		/// </summary>
		public static void Register(DeviceInfo di)
		{
			// Entries without a DeviceId are ignored, because the collection is keyed by it.
			if (string.IsNullOrEmpty(di.DeviceId))
				return;

			bool lockTaken = false;
			try
			{
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;

				DeviceInfo oldDi = devices.FindByDeviceId(di.DeviceId);
				if (oldDi != null)
				{
					// locking is false because the writer lock is already held here.
					UpdateExistingDeviceInfo(oldDi, di, false);
				}
				else
					devices.Add(di);

				// For example, 50 seconds after lastSave gives 0.83 minutes and nothing is
				// written, while 65 seconds gives 1.08 and Persist runs. Changes made in between
				// stay only in memory until a later call saves them.
				if((DateTime.Now - lastSave).TotalMinutes > 1)
					Persist();
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.Register: AcquireWriterLock timeout", ex);
			}
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		public static void Unregister(string deviceId)
		{
			// An empty id does nothing. Persist runs only when an entry was actually removed.
			if (string.IsNullOrEmpty(deviceId))
				return;

			bool lockTaken = false;
			try
			{
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;

				DeviceInfo oldDi = devices.FindByDeviceId(deviceId);
				if (oldDi != null)
				{
					devices.Remove(oldDi);
					Persist();
				}
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.Unregister: AcquireWriterLock timeout", ex);
			}
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Обновить информацию о терминале
		/// </summary>
		/// <param name="oldDi">Существующая информация о терминале</param>
		/// <param name="di">Новая информация о терминале</param>
		private static void UpdateExistingDeviceInfo(DeviceInfo oldDi, DeviceInfo di, bool locking = true)
		{
			bool lockTaken = false;
			try
			{
				// Gaps in the new object are filled before it takes the old one's place, so the
				// new values win and the old ones only fill blanks.
				UpdateExistingDeviceInfoParams(oldDi, di);
				if (locking)
				{
					devices.Locker.AcquireWriterLock(Lock.Timeout);
					lockTaken = true;
				}

				int idx = devices.IndexOf(oldDi);
				if (idx < 0)
				{
					// idx is negative when oldDi is no longer in the collection, and di is then
					// appended.
					devices.Add(di);
				}
				else
				{
					// Removing oldDi first keeps the collection from ever holding two entries with
					// the same DeviceId, which OnInsert rejects; inserting at idx keeps the
					// original position.
					devices.Remove(oldDi);
					devices.Insert(idx, di);
				}
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.UpdateExistingDeviceInfo: AcquireWriterLock timeout", ex);
			}
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Обновить переименованные дополнительные поля DeviceInfo.
		/// </summary>
		/// <param name="oldDi">DeviceInfo для обновления.</param>
		/// <param name="di">Источник.</param>
		private static void UpdateExistingDeviceInfoParams(DeviceInfo oldDi, DeviceInfo di)
		{
			// DeviceName and Pincode are carried over only when the new value is null or empty and
			// the old one is not.
			if (string.IsNullOrEmpty(di.DeviceName) && !string.IsNullOrEmpty(oldDi.DeviceName))
				di.DeviceName = oldDi.DeviceName;

			if (string.IsNullOrEmpty(di.Pincode) && !string.IsNullOrEmpty(oldDi.Pincode))
				di.Pincode = oldDi.Pincode;

			// Only the old non-null entries are added, and only for keys the new object lacks. For
			// example, old {a:1, b:2} and new {b:3} yield new {b:3, a:1}.
			foreach(FieldValue fv in oldDi.Fields)
			{
				if (fv.Value != null && !di.Fields.Contains(fv.FieldName))
					di.SetField(fv.FieldName, fv.Value);
			}
		}

		public static bool IsRegistered(string deviceId)
		{
			bool lockTaken = false;
			try
			{
				// There is no catch here, so a lock timeout exception reaches the caller, unlike
				// in Register or Unregister.
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;

				if (devices.FindByDeviceId(deviceId) == null)
					return false;
				return true;
			}
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

		public static void ChangeDeviceName(string deviceId, string name)
		{
			bool lockTaken = false;
			try
			{
				devices.Locker.AcquireWriterLock(Lock.Timeout);
				lockTaken = true;

				DeviceInfo oldDi = devices.FindByDeviceId(deviceId);
				if (oldDi != null)
				{
					// The "user_" prefix makes the setter accept the name even over an existing
					// custom name and records it as the custom name; for example, name "Dock1"
					// makes DeviceName return "Dock1". The change is saved right away.
					oldDi.DeviceName = "user_" + name;
					Persist();
				}
			}
			catch (ApplicationException ex)
			{
				Log.Write("DeviceStorage.ChangeDeviceName: AcquireWriterLock timeout", ex);
			}
			finally
			{
				if (lockTaken)
					devices.Locker.ReleaseWriterLock();
			}
		}

        public static DeviceInfoCollection MakeCombinedDeviceInfos()
        {
            DeviceInfoCollection combined = new DeviceInfoCollection();

            // The reader lock is held only while cloning, so the licensing lookup below runs
            // without holding it.
            devices.Locker.AcquireReaderLock(Lock.Timeout);
            try
            {
                foreach (DeviceInfo di in DeviceStorage.Devices)
                {
                    var newDi = di.Clone();
                    //Нужно установить признак того, что устройство не лицензировано и в случае,
                    //если оно не указано, как лицензированное в менеджере лицензий - максимально
                    //ограничить работу терминалов
                    newDi.SetField("autoExchange", false);
                    // Every stored device enters the result with autoExchange false; only the
                    // licensing data merged below can change that.
                    combined.Add(newDi);
                }
            }
            finally
            {
                devices.Locker.ReleaseReaderLock();
            }

            DeviceInfoCollection deviceInfos = null;
            try
            {
                // When the licensing lookup fails, the clones are returned as they are, without
                // any "licensed" field.
                deviceInfos = Licensing.LicenseManager.GetAllLicensingInfo(new string[]{ Main.AppInstance.Folders.LicenseFolder, Main.AppInstance.Folders.PlatformLicenseDir },
                    Main.AppInstance.AppName, Main.AppInstance);
            }
            catch (Exception ex)
            {
                Log.Write("Получение списка устройств и лицензионных данных", ex);                
                return combined;
            }

            foreach (DeviceInfo di in deviceInfos)
            {
                // Matching ignores checksum characters in the id, so one licensing entry can match
                // several stored devices, and each of them receives the merge.
                DeviceInfoCollection foundDis = combined.FindByDeviceIdChecksumInsensitive(di.DeviceId);
                if (foundDis.Count == 0)
                {
					// A licensed device unknown to storage is added as the licensing object itself
					// and then flagged from its own status.
					combined.Add(di);
                    SetDeviceInfoFields(di, di);
				}
                else
                {
                    //Если нашелся хоть один DeviceId, то сливаем две DeviceInfo с таким DeviceId
                    foreach (DeviceInfo foundDi in foundDis)
                    {
                        foreach (FieldValue fv in di.Fields)
                        {
                            // Licensing values overwrite same-named fields on the clone, including
                            // autoExchange when the licensing data carries it.
                            foundDi.SetField(fv.FieldName, fv.Value);
                        }
                        SetDeviceInfoFields(di, foundDi);
                    }
                }
            }

            return combined;
        }

        /// <summary>
        /// Установить дополнительные поля для DeviceInfo
        /// </summary>
        private static void SetDeviceInfoFields(DeviceInfo di, DeviceInfo foundDi)
        {
			// A missing status becomes "", which counts as licensed. Only a status beginning with
			// "err" marks the device unlicensed and forces autoExchange off; for example,
			// "errExpired" gives licensed false and autoExchange false.
			string status = di.GetField("status") == null ? "" : di.GetField("status") as string;
            if (!status.StartsWith("err"))
            {
                foundDi.SetField("licensed", true);
            }
            else
            {
                foundDi.SetField("licensed", false);
                foundDi.SetField("autoExchange", false);
            }
        }
	}
}
