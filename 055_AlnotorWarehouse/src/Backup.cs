/*
 * Copies warehouse documents to a backup folder as a serialized XML file, plus a copy of any
 * matching .track file, either on demand through BackupDocument or on a timer through
 * BackupInterval. Initialize must run first: it supplies the documents folder, the fallback backup
 * folder and the serializer, and it starts the interval clock. The three settings are read again
 * from application configuration on each access, so changing them needs no restart. All state is
 * static and is shared by every caller.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Выполняет сохранение документов накладных в бэкап-папку, в соответствии с внутренними критериями.
    /// </summary>
    public class Backup
    {            
        #region private fields       
        /// <summary>
        /// Fallback interval in milliseconds, used when the intervalDocumentBackups setting is
        /// missing or is not an integer.
        /// </summary>
        private const int DEFAULT_BACKUP_INTERVAL = 1800000; // 30 минут

        private static string _strDocumentsPath;
        private static string _strDocumentsBackupPath;
        private static Alnotor.DataCollection.Xml.XmlSerializer _serializer;

        /// <summary>
        /// Time of the last interval run. Initialize sets it to now, so the first scheduled backup
        /// comes one full interval after startup.
        /// </summary>
        private static DateTime _dtLastBackup;
        #endregion

        #region methods

        /// <summary>
        /// Инициализация.
        /// </summary>
        public static void Initialize(string docPath, string docBackupPath, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            _strDocumentsPath = docPath;
            _strDocumentsBackupPath = docBackupPath;
            _serializer = serializer;
            _dtLastBackup = DateTime.Now;
        }                

        /// <summary>
        /// Backups stay off unless the enableDocumentBackups setting parses as true. A missing,
        /// unparseable or unreadable setting gives false.
        /// </summary>
        private static bool EnableDocumentBackups
        {
            get
            {
                try
                {
                    bool bEnableBackups;
                    if (bool.TryParse(ConfigurationManager.AppSettings["enableDocumentBackups"], out bEnableBackups))
                        return bEnableBackups;
                }
                catch 
                { }
                return false;
            }
        }

        /// <summary>
        /// A parsed value of zero or less lets every BackupInterval call run a backup.
        /// </summary>
        public static int IntervalDocumentsBackup
        {
            get
            {
                try
                {
                    int nInterv;
                    if (int.TryParse(ConfigurationManager.AppSettings["intervalDocumentBackups"], out nInterv))
                        return nInterv;
                }
                catch
                { }
                return DEFAULT_BACKUP_INTERVAL;
            }
        }

        /// <summary>
        /// A non-empty folderDocumentBackups setting overrides the path passed to Initialize.
        /// </summary>
        private static string FolderDocumentsBackup
        {
            get
            {
                try
                {
                    string strFolder = ConfigurationManager.AppSettings["folderDocumentBackups"];
                    if (!string.IsNullOrEmpty(strFolder))
                        return strFolder;
                }
                catch
                { }
                return _strDocumentsBackupPath;
            }
        }

        /// <summary>
        /// Backup по расписанию.
        /// </summary>
        public static void BackupInterval()
        {
            DateTime dt = DateTime.Now;
            // With the default 1800000 ms, a call 10 minutes after the last run returns here,
            // while a call 31 minutes after it goes on.
            if ((dt - _dtLastBackup).TotalMilliseconds < IntervalDocumentsBackup)
                return;
            // The clock moves before the loop, so it resets even when backups are disabled and
            // BackupDocument returns at once.
            _dtLastBackup = dt;

            foreach (Document doc in DocumentStorage.Documents)
            {
                object lck = DocumentStorage.GetDocumentLock(doc.Id);
                // Documents that have no lock object are skipped.
                if (lck == null)
                    continue;
                // bLocked records whether the 2-second wait actually took the lock, so the finally
                // block releases only a lock this thread holds.
                bool bLocked = false;
                try
                {
                    // пытаемся дождаться разлочки документа
                    bLocked = Monitor.TryEnter(lck, 2000);
                    // если выполнить лок не удалось - то просто пропускаем этот документ для бэкапа
                    if (bLocked)
                        BackupDocument(doc, "interval");
                }
                finally
                {
                    // анлок
                    if (bLocked)
                        Monitor.Exit(lck); 
                }
            }
        }

        /// <summary>
        /// Сохранение бэкапа документа.
        /// </summary>
        public static void BackupDocument(Document document, string backupType)
        {
            if (!EnableDocumentBackups)
                return;

            // One timestamp is taken so that the XML and track copies from one call share a name
            // stem, e.g. doc_42_<dd.MM.yyyy_HH.mm.ss>_interval.xml and the matching .track.
            DateTime now = DateTime.Now;
            // копия *.xml - документа
            try
            {
                // Creates the backup folder on first use. A failure anywhere in this block is
                // logged and skips only the XML copy, not the track copy.
                if (!Directory.Exists(FolderDocumentsBackup))
                    Directory.CreateDirectory(FolderDocumentsBackup);
                string xml = _serializer.Serialize(document);

                // Names have one-second resolution. A second XML backup of the same document and
                // type within the same second replaces the first, because the writer overwrites.
                string filename = string.Format("doc_{0}_{1}_{2}.xml", document.Id, now.ToString("dd.MM.yyyy_HH.mm.ss"), backupType);
                SaveXmlContent(Path.Combine(FolderDocumentsBackup, filename), xml);
            }
            catch (Exception ex)
            {
                Log.Write("Backup doc", ex);
            }

            // копия *.track - файла
            try
            {
                string name = string.Format("doc_{0}.track", document.Id);
                name = Path.Combine(_strDocumentsPath, name);
                if (File.Exists(name))
                {
                    string nameBackup = string.Format("doc_{0}_{1}_{2}.track", document.Id, now.ToString("dd.MM.yyyy_HH.mm.ss"), backupType);
                    nameBackup = Path.Combine(FolderDocumentsBackup, nameBackup);
                    // File.Copy without overwrite throws if the target name already exists. That
                    // case is logged below and the track copy is skipped.
                    File.Copy(name, nameBackup);
                }
            }
            catch(Exception ex)
            {
                Log.Write("Backup track", ex);
            }
        }

        #endregion

        private static void SaveXmlContent(string filename, string content)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8))
                {
                    sw.Write(content);
                }
            }
            catch (Exception ex)
            {
                Log.Write("SaveXmlContent", ex);
                // Rethrows so that BackupDocument's handler also sees the failure.
                throw;
            }
        }               


    }
}
