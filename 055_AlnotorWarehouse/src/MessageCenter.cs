/*
 * Keeps a static in-memory list of active user messages, saves it as the "Messages" singleton
 * file, and writes each message change to its own XML archive file. The static constructor creates
 * the list, registers the assembly, loads stored messages through Update and then builds the
 * archive serializer. Each AddNewMessage overload first purges stale messages with Clear, then
 * stores the message, queues an archive write and saves at once. Delivery, reading and fetching
 * update per-user lists on each message, then save at most once a minute through Persist(false).
 * Clear, Persist and Update take the list's writer lock themselves; the public API methods do not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alnotor.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Unknown)]
    [EntityBind("Alnotor.Warehouse.MessageCenter")]
    [Summary("Справочник активных сообщений", "")]
    public partial class MessageCenter
    {
        #region Persistance management

        /// <summary>
        /// Time of the last save. MinValue ensures the first throttled Persist always writes.
        /// </summary>
        private static DateTime lastPersistDate = DateTime.MinValue;
        /// <summary>
        /// Reader and writer for singleton data, created once in the static constructor. Both
        /// loading in Update and saving in Persist go through it.
        /// </summary>
        private static readonly ISerializationReader dataReader;

        /// <summary>
        /// Order matters here. ActiveMessages must exist before Update, because Update locks it.
        /// The serializer is assigned afterwards, so it is not available while the stored messages
        /// are being loaded.
        /// </summary>
        static MessageCenter()
        {
            ActiveMessages = new MessageInfoCollection();
            // The assembly is added only when it is absent, so repeated registration does not
            // create a duplicate entry.
            if (!SerializationContext.RegisteredAssemblies.Contains(typeof(MessageCenter).Assembly))
                SerializationContext.RegisteredAssemblies.Add(typeof(MessageCenter).Assembly);
            // The name "Messages" is also the singleton id that Update reads and the target file
            // that Persist replaces.
            dataReader = SerializationContext.GetReader("Messages");
            Update();

            serializer = new XmlSerializer();
            serializer.TypeProvider.AddAssembly(typeof(MessageCenter).Assembly);
        }

        /// <summary>
        /// Private constructor, so no instances are made; every member is static.
        /// </summary>
        private MessageCenter() { }

        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.MessageInfoCollection()")]
        [LocalizedName("ActiveMessages", "")]
        [Summary("Коллекция активных сообщений.", "")]
        public static MessageInfoCollection ActiveMessages { get; }

        /// <summary>
        /// With anyway false, the call returns when less than a minute has passed since the last
        /// save. For example, a save at 10:00:30 followed by a call at 10:01:10 gives 0.67 minutes,
        /// so nothing is written. The check is repeated after the lock is taken, because another
        /// thread may have saved while this one was waiting.
        /// </summary>
        public static void Persist(bool anyway = true)
        {
            if(!anyway)
            {
                if ((DateTime.Now - lastPersistDate).TotalMinutes < 1.0)
                    return;
            }

            bool isLockAquired = false;
            try
            {
                ActiveMessages.Locker.AcquireWriterLock(Lock.Timeout);
                isLockAquired = true;
                if (!anyway)
                {
                    if ((DateTime.Now - lastPersistDate).TotalMinutes < 1.0)
                        return;
                }
                lastPersistDate = DateTime.Now;

                // The data is first written under a fresh GUID name and only then moved onto the
                // "Messages" path. The stored file is therefore replaced only after the new file
                // exists.
                string newid = Guid.NewGuid().ToString();
                dataReader.WriteSingletonData(newid, typeof(MessageCenter));

                XmlSerializationReader r = dataReader as XmlSerializationReader;
                string fileName = r.GetSingletonFilePath(newid);
                string dirName = r.GetSingletonFilePath("Messages");

                // File.Move throws when the destination already exists, so the old file is deleted
                // first.
                if (File.Exists(dirName))
                {
                    File.Delete(dirName);
                }
                File.Move(fileName, dirName);
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException is treated as a lock timeout and only logged. Any other
                // exception, such as an IOException from the file move, leaves Persist after the
                // finally block releases the lock.
                Log.Write("Messages Persist: AcquireWriterLock timeout", ex);
            }
            finally
            {
                // The flag ensures release happens only when the acquire succeeded, so a timed-out
                // call never releases a lock it does not hold.
                if (isLockAquired)
                    ActiveMessages.Locker.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Reloads the "Messages" singleton while holding the writer lock. Every exception is
        /// logged and not rethrown, so the static constructor finishes even when the file is
        /// missing or unreadable.
        /// </summary>
        public static void Update()
        {
            bool isLockAquired = false;

            try
            {
                ActiveMessages.Locker.AcquireWriterLock(Lock.Timeout);
                isLockAquired = true;

                dataReader.ReadSingletonData("Messages", typeof(MessageCenter));
            }
            catch (ApplicationException ex)
            {
                // This specific catch has to come before the general Exception catch below;
                // otherwise it would never be reached.
                Log.Write("MessageCenter(): AcquireWriterLock timeout", ex);
            }
            catch (Exception caught)
            {
                Log.Write("Не удалось загрузить файл с сообщениями для пользователей", caught);
            }
            finally
            {
                if (isLockAquired)
                    ActiveMessages.Locker.ReleaseWriterLock();
            }
        }
        #endregion Persistance management

        #region API for external components

        /// <summary>
        /// TimeSpan.MaxValue is the "never expires" value; Clear and GetMessagesForUser both test
        /// for it before adding Ttl to a date.
        /// </summary>
        public static void AddNewMessage(string text, string sender, string appointment, bool isError)
        {
            AddNewMessage(text, sender, appointment, isError, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Copies a Message into a new MessageInfo. It keeps msg.Id when one is set and otherwise
        /// keeps the Id the new MessageInfo already has. A message whose Id is already listed is
        /// not added again, but it is still archived and saved.
        /// </summary>
        public static MessageInfo AddNewMessage(Message msg, string sender, string appointment, bool isError, TimeSpan ttl)
        {
            Clear();

            MessageInfo mi = new MessageInfo();
            if (!String.IsNullOrEmpty( msg.Id ) )
                mi.Id = msg.Id;
            mi.Text = msg.Text;
            mi.Sender = sender;
            mi.Appointment = appointment;
            mi.IsError = isError;
            mi.Ttl = ttl;
            mi.Added = DateTime.Now;
            foreach (FieldValue fv in msg.Fields)
            {
                mi.Fields.Add(fv);
            }

            if (ActiveMessages != null && ActiveMessages.FindById(mi.Id) == null)
                ActiveMessages.Add(mi);

            SaveOneMessageHistory(mi);
            Persist();

            return mi;
        }

        /// <summary>
        /// Changes the given object: a missing Id becomes a new GUID and an unset Added becomes
        /// now. As in the other overloads, a duplicate Id is not added but is still archived, and
        /// the list is saved immediately.
        /// </summary>
        public static MessageInfo AddNewMessage( MessageInfo mi )
        {
            Clear();
            if (string.IsNullOrEmpty(mi.Id))
                mi.Id = Guid.NewGuid().ToString();
            if (mi.Added == DateTime.MinValue)
                mi.Added = DateTime.Now;
            if (ActiveMessages != null && ActiveMessages.FindById(mi.Id) == null)
                ActiveMessages.Add(mi);

            SaveOneMessageHistory(mi);
            Persist();

            return mi;
        }

        /// <summary>
        /// Unlike the other overloads, this one adds the message without checking for an existing
        /// Id.
        /// </summary>
        public static MessageInfo AddNewMessage(string text, string sender, string appointment, bool isError, TimeSpan ttl)
        {
            Clear();

            MessageInfo mi = new MessageInfo();
            mi.Text = text;
            mi.Sender = sender;
            mi.Appointment = appointment;
            mi.IsError = isError;
            mi.Ttl = ttl;
            mi.Added = DateTime.Now;
            ActiveMessages.Add(mi);

            SaveOneMessageHistory(mi);
            Persist();

            return mi;
        }

        /// <summary>
        /// Records userId in DeliveredTo for each listed message. Unknown ids are logged and
        /// skipped, and a user who is already recorded is not added twice. The list is saved,
        /// subject to the one-minute limit, only if some message changed.
        /// </summary>
        public static void MessagesDelivered(string userId, string[] messageIds)
        {
            bool NeedPersist = false;

            foreach (string id in messageIds)
            {
                MessageInfo mi = ActiveMessages.FindById(id);
                if (mi == null)
                {
                    Log.Write(string.Format("Доставлено сообщение {0}, которого уже нет в списке сообщений", id));
                    continue;
                }

                if (mi.DeliveredTo.IndexOf(userId) == -1)
                {
                    mi.DeliveredTo.Add(userId);
                    NeedPersist = true;
                    SaveOneMessageHistory( mi );
                }
            }

            if (NeedPersist)
                Persist(false);
        }

        /// <summary>
        /// A repeat read by the same user changes nothing. Once AllReaded reports true, the message
        /// is taken out of the active list before the throttled save.
        /// </summary>
        public static void MessageReaded(string userId, string messageId)
        {
            MessageInfo mi = ActiveMessages.FindById(messageId);
            if (mi == null)
            {
                Log.Write(string.Format("Прочитано сообщение {0}, которого уже нет в списке сообщений", messageId));
                return;
            }

            if (mi.ReadedBy.IndexOf(userId) == -1)
            {
                mi.ReadedBy.Add(userId);
                SaveOneMessageHistory( mi );

                if (mi.AllReaded())
                    ActiveMessages.Remove(mi);

                Persist(false);
            }
        }

        /// <summary>
        /// Counts the user's messages across appointments without skipping expired ones, so the
        /// result can be higher than what GetMessagesForUser returns. Any exception gives 1 instead
        /// of propagating.
        /// </summary>
        public static int GetMessagesCount(string userId)
        {
            try
            {
                MessageInfoCollection userMessages = ActiveMessages.FindByAllAppointments(userId);
                return userMessages.Count;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Метод возвращает коллекцию новых сообщений пользователя и обновляет статус доставки
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static MessageCollection GetMessagesForUser(string userId)
        {
            MessageInfoCollection userMessages = ActiveMessages.FindByAllAppointments(userId);

            if (userMessages.Count == 0)
                return new MessageCollection();

            bool NeedPersist = false;
            MessageCollection result = new MessageCollection();

            foreach (MessageInfo mi in userMessages)
            {
                // The MaxValue test comes first because adding TimeSpan.MaxValue to a DateTime
                // would throw ArgumentOutOfRangeException. For example, a message added at 12:00
                // with a 30-minute Ttl is skipped at 12:31.
                if (mi.Ttl != TimeSpan.MaxValue)
                {
                    if (DateTime.Now > (mi.Added + mi.Ttl))
                    {
                        continue;
                    }
                }

                // Messages already delivered to the user are not returned again. A message that
                // was sent but not yet confirmed is returned on every call until MessagesDelivered
                // records it. SendedTo and the archive are updated only on the first send.
                if (mi.DeliveredTo.IndexOf(userId) == -1)
                {
                    if (mi.SendedTo.IndexOf(userId) == -1)
                    {
                        mi.SendedTo.Add(userId);
                        NeedPersist = true;
                        SaveOneMessageHistory( mi ); 
                    }

                    result.Add(mi.GetMessage());
                }
            }

            if (NeedPersist)
                Persist(false);

            return result;
        }

        #endregion API for external components

        #region Private
        /// <summary>
        /// Removes stale messages while holding the writer lock. Matches are gathered in a separate
        /// list first, because removing items during the foreach over ActiveMessages would break
        /// the enumeration.
        /// </summary>
        private static void Clear()
        {
            MessageInfoCollection forRemoving = new MessageInfoCollection();
            DateTime now = DateTime.Now;
            // Список MessageCollection очищается по следующим условиям:
            // 1. Если задан Ttl и настало время устаревания
            // 2. Если сообщение было доставлено и прошло 24 часа
            bool isLockAquired = false;
            try
            {
            ActiveMessages.Locker.AcquireWriterLock(Lock.Timeout);
            isLockAquired = true;
            foreach (MessageInfo mi in ActiveMessages)
            {
                if (mi.Ttl != TimeSpan.MaxValue)
                {
                    if (now > (mi.Added + mi.Ttl))
                    {
                        forRemoving.Add(mi);
                        continue;
                    }
                }

                TimeSpan Passed = DateTime.Now - mi.Added;
                // Rule 2 needs both conditions. For example, a message added 25 hours ago is
                // removed only if AllDelivered is true; one added 23 hours ago stays either way.
                if (Passed.TotalHours > 24 && mi.AllDelivered())
                    forRemoving.Add(mi);
            }

            foreach (MessageInfo mi in forRemoving)
                ActiveMessages.Remove(mi);
            }
            catch (ApplicationException ex)
            {
                Log.Write("MessageCenter Clear: AcquireWriterLock timeout", ex);
            }
            finally
            {
                if (isLockAquired)
                    ActiveMessages.Locker.ReleaseWriterLock();
            }
        }
    }
    #endregion

    #region Archivator
    /// <summary>
    /// Сохраняет каждое сообщение в иерархии папок с именами YYYY.MM.DD\HH.MM\HHMMSS_ID.xml;
    /// запись выполняется в пуле потоков, по одному сообщению за раз
    /// </summary>
    public partial class MessageCenter
    {
        private const int BACKUP_MINUTES_ROUND = 10;  // подпапка будет группировать сообщения раз в 10 минут

        /// <summary>
        /// Sets the archive root folder. Until it is set, each archive write logs a message and
        /// stores nothing.
        /// </summary>
        static public void Initialize(string path)
        {
            rootHistoryMessagesPath = path;
        }

        static private void SaveOneMessageHistory(MessageInfo mi)
        {
            // The write runs on a pool thread, so the caller does not wait for the disk. The
            // message object itself is captured, so the file holds its state at the time the work
            // item runs, which can include later changes.
            ThreadPool.QueueUserWorkItem(delegate(Object o)
            {
                try
                {
                    lock (backupLock)
                    {
                        if (string.IsNullOrEmpty(rootHistoryMessagesPath))
                        {
                            Log.Write("Не задана папка для хранения истории сообщений");
                            return;
                        }

                        DateTime added = mi.Added;

                        // Rounds the minute down to a multiple of ten. For example, a message
                        // added at 14:47:05 goes to the day folder's "14.40" subfolder as 144705_
                        // followed by GetFileName() and ".xml".
                        int minutesRound = (added.Minute - (added.Minute % BACKUP_MINUTES_ROUND));
                        string minutesFolder = string.Format(@"\{0:00}.{1:00}", added.Hour, minutesRound);
                        string folderPath = Path.Combine(rootHistoryMessagesPath, added.ToString("yyyy.MM.dd") + minutesFolder);

                        if (!Directory.Exists(folderPath))
                            Directory.CreateDirectory(folderPath);

                        string xmlFilename = Path.Combine(folderPath, string.Format("{0}_{1}.xml", mi.Added.ToString("HHmmss"), mi.GetFileName()));

                        serializer.Serialize(mi, xmlFilename);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, because an unhandled exception on a
                    // thread-pool thread would end the process.
                    Log.Write(string.Format("Не удалось сохранить в архив сообщение от {0} c id={1}", mi.Added.ToString("dd/MM/yyyy HH:mm:ss"), mi.Id), ex);
                }
            });
        }

        /// <summary>
        /// Assigned in the static constructor, after Update has run.
        /// </summary>
        static readonly XmlSerializer serializer = null;
        static readonly object backupLock = new object();
        /// <summary>
        /// Empty until Initialize is called, which makes archive writes skip and log.
        /// </summary>
        static private string rootHistoryMessagesPath = "";

    }
    #endregion
}
