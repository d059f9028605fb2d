/*
 * Keeps the last buffered SUZPoolStatus on disk so it can be recovered after a server or disk
 * failure, using static state shared by every caller. NewId sets the documents folder. KeepBuffer
 * stores a non-empty list and writes it as a zip named after its product group and id. Enter
 * records the failure, sets the emergency level from free disk space and writes the buffer again,
 * preferring the emergency folder; after that, CheckAndThrow rejects operations.
 * LoadRecoveredItems reads a saved zip back, and CleanBuffer deletes the files once they are no
 * longer needed.
 */
using System.IO;
using System;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
    public class EmergencyState
    {
        private static object syncRoot = new object();

        /// <summary>
        /// Product group name for each block id, used as the file name prefix; an id never stored
        /// here gets no prefix.
        /// </summary>
        private static Dictionary<string, string> groupsByID = new Dictionary<string, string>();

        /// <summary>
        /// Files returned by LoadRecoveredItems, kept until CleanBuffer deletes them; files that
        /// fail to delete stay listed for the next call.
        /// </summary>
        private static List<string> recoveredFiles = new List<string>();

        /// <summary>
        /// Nothing in this class sets it back to No; Clear resets only lastBlockID.
        /// </summary>
        private static EmergencyLevel level;

        private static Exception lastException;

        private static string theDrive;

        private static string lastBlockID;

        /// <summary>
        /// The last list passed to KeepBuffer. Enter writes this same list, so it saves whatever
        /// was buffered last, whatever id it is given.
        /// </summary>
        private static General.SUZPoolStatus savedList;

        /// <summary>
        /// Set by NewId and used when no folder is passed to getFileName, so KeepBuffer and
        /// CleanBuffer rely on NewId having run first.
        /// </summary>
        private static string documentsPath;

        /// <summary>
        /// The folder arguments default to those carried by the exception, which must then be
        /// non-null. Example: 512 bytes free gives Critical, so messages also go to the event log,
        /// while 10 MB free gives Error.
        /// </summary>
        public static void Enter(EmergencyStateException exception, string anID,
                                string folder = null, string emergencyFolder = null)
        {
            lastException = exception;
            if (folder == null)
            {
                folder = exception.MainFolder;
            }

            if (emergencyFolder == null)
            {
                emergencyFolder = exception.EmergencyFolder;
            }

            var drive = new DriveInfo(Path.GetPathRoot(folder));
            long stat = drive.AvailableFreeSpace;
            if (stat < 1000)
            {
                level = EmergencyLevel.Critical;
            }
            else
            {
                level = EmergencyLevel.Error;
            }

            LogWrite("Критическая ситуация на диске " + drive + ". Доступно " + stat + " байт.", Log.LogType.Error);

            // Logged before TrySaveLastBlocks overwrites lastBlockID, so this reports the previous
            // block id rather than anID.
            if (!String.IsNullOrEmpty(lastBlockID))
            {
                LogWrite(string.Format(LR.Get("BlockID последнего полученного блока {0}"), 
                        lastBlockID), Log.LogType.Error);
            }

            TrySaveLastBlocks(anID, folder, emergencyFolder);
        }

        /// <summary>
        /// The emergency folder is used when it exists or can be created; otherwise baseFolder is
        /// used. Only an IOException from creating the folder is ignored.
        /// </summary>
        private static void TrySaveLastBlocks(string fileID, string baseFolder, string emergencyFolder = null)
        {
            string folder = baseFolder;
            if (!String.IsNullOrEmpty(emergencyFolder)) 
            {
                if (!Directory.Exists(emergencyFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(emergencyFolder);
                    }
                    catch(IOException)
                    {
                        // failed, as expected
                    }
                }

                if (Directory.Exists(emergencyFolder))
                {
                    folder = emergencyFolder;
                }
            }

            // Set before saving because saveListToZipFile names the zip entry after lastBlockID.
            lastBlockID = fileID;
            saveListToZipFile(getFileName(fileID, folder));
        }

        /// <summary>
        /// Example: id "abc" stored with group "milk" gives "milksavedblockabc.zip". An unknown id
        /// gives "savedblockabc.zip", which deletOldFiles removes on the next LoadRecoveredItems.
        /// </summary>
        private static string getFileName(string fileID, string folder = null)
        {
            if (folder == null)
            {
                folder = documentsPath;
            }

            string groupName = "";
            if (groupsByID.ContainsKey(fileID))
            {
                groupName = groupsByID[fileID];
            }

            return Path.Combine(folder, String.Format("{1}savedblock{0}.zip", fileID, groupName));
        }

        private static void saveListToZipFile(string strZipFileName)
        {
            try
            {
                // Any existing zip for the same id is replaced, not updated. Failures are logged
                // and not thrown, so a failed save does not interrupt Enter or KeepBuffer.
                if (System.IO.File.Exists(strZipFileName))
                    System.IO.File.Delete(strZipFileName);
                using (ZipFile z = ZipFile.Create(strZipFileName))
                {
                    z.BeginUpdate();
                    // The single entry holds the JSON text of savedList. StringMemoryDataSource
                    // encodes it as ASCII, so non-ASCII characters become '?'.
                    z.Add(new StringMemoryDataSource(SerializeList()), String.Format("savedblock-{0}.csv", lastBlockID));
                    z.CommitUpdate();
                }
            }
            catch (Exception ex)
            {
                LogWrite(LR.Get("Ошибка при записи последнего полученного блока в лог-файл. Блок ID " + lastBlockID), Log.LogType.Error);
                LogWrite(ex.Message, Log.LogType.Error);
            }
        }

        private static string SerializeList()
        {
            return RESTInvokeHelper.Instance.SerializeToString<General.SUZPoolStatus>(savedList);
        }

        public static void Clear()
        {
            lastBlockID = null;
        }

        private static void LogWrite(String text, Log.LogType loglevel = Log.LogType.Error)
        {
            // At Critical level the disk may not accept log writes, so the text also goes to the
            // Windows event log under source "ZALVAVIK".
            if (level == EmergencyLevel.Critical)
            {
                try
                {
                    EventLog.WriteEntry("ZALVAVIK", text);
                }
                catch (Exception)
                {
                }
            }
            Log.Write(text, loglevel);
        }

        /// <summary>
        /// Throws for any level other than No, so once Enter has run, every later call throws.
        /// </summary>
        public static void CheckAndThrow() 
        {
            if (level != EmergencyLevel.No)
            {
                throw new Exception(LR.Get("Серевер находится в аварийном состоянии. Дисковые операции затруднены или невозможны. Срочно обратитесь к администратору сервера."));
            }
        }

        internal static void KeepBuffer(General.SUZPoolStatus list, string esID,
                        ISMP.ISMPModel.ProductGroup productGroup)
        {
            lock (syncRoot)
            {
                // A null or empty list leaves the previous buffer and its file untouched.
                if (list == null || list.EmittedCodes == null || list.EmittedCodes.Count == 0)
                {
                    // unbuffer request
                    return;
                }

                // The group is recorded before saving so that getFileName can prefix the file
                // name. The file goes to documentsPath, not to the emergency folder.
                groupsByID[esID] = productGroup.ToString();
                savedList = list;
                TrySaveLastBlocks(esID, documentsPath);
            }
        }

        /// <summary>
        /// The block file is looked up in documentsPath only. Recovered files are removed from the
        /// list in a second pass because a List cannot change while it is being enumerated.
        /// </summary>
        public static void CleanBuffer(string emergencyStateId)
        {
            deleteFile(getFileName(emergencyStateId));
            List<string> deletedRecoveredFiles = new List<string>();
            foreach(var file in recoveredFiles)
            {
                if (deleteFile(file))
                { 
                    deletedRecoveredFiles.Add(file);
                }
            }

            foreach(var file in deletedRecoveredFiles)
            {
                recoveredFiles.Remove(file);
            }
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so true also covers files that were
        /// already gone.
        /// </summary>
        private static bool deleteFile(string filename)
        {
            try
            {
                System.IO.File.Delete(filename);
                return true;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(string.Format("Unable to delete saved blocks file {0} :{1} {2}",
                                                filename, ex.GetType(), ex.Message));
            }

            return false;
        }

        /// <summary>
        /// Besides returning a new GUID string, records basePath as the documents folder used by
        /// later KeepBuffer and CleanBuffer calls.
        /// </summary>
        public static string NewId(string basePath)
        {
            documentsPath = basePath;
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The parameter hides the static documentsPath and does not change it. Ungrouped files are
        /// deleted first. The first file matching productGroup + "savedblock" whose first file
        /// entry parses is returned and remembered for CleanBuffer. A file that fails to open or
        /// parse is deleted, so it is not tried again. Returns null when no file qualifies.
        /// </summary>
        public static General.SUZPoolStatus LoadRecoveredItems(string documentsPath, string productGroup)
        {
            deletOldFiles(documentsPath);

            foreach (var file in Directory.EnumerateFiles(documentsPath, productGroup + "savedblock*.*"))
            {
                try
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipFile zFile = new ZipFile(file))
                    {
                        foreach (ZipEntry zEntry in zFile)
                        {
                            if (zEntry.IsFile)
                            {
                                using (StreamReader reader = new StreamReader(zFile.GetInputStream(zEntry)))
                                {
                                    string foo = reader.ReadToEnd();
                                    var restSea = RESTInvokeHelper.Instance.DeserializeFromString<General.SUZPoolStatus>(foo);
                                    recoveredFiles.Add(file);
                                    return restSea;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // delete on recover
                    try
                    {
                        System.IO.File.Delete(file);
                    }
                    catch (Exception)
                    {
                        Alnotor.Log.Write(string.Format("Unable to delete saved blocks file {0} :{1} {2}", 
                                                        file, ex.GetType(), ex.Message));
                    }
                }
            }

            return null;
        }

        private static void deletOldFiles(string documentsPath)
        {
            // Matches names that start with "savedblock", that is, files written with no group
            // prefix.
            foreach (var file in Directory.EnumerateFiles(documentsPath, "savedblock*.*"))
            {
                try
                {
                    System.IO.File.Delete(file);
                }
                catch (Exception ex)
                {
                    Log.Write(string.Format("Unable to delete old format saved blocks file {0} :{1} {2}",
                                                    file, ex.GetType(), ex.Message));
                }
            }
        }
    }

    /// <summary>
    /// GetSource returns a new MemoryStream over the same array on each call, so the zip library
    /// can read the data when CommitUpdate runs.
    /// </summary>
    internal class MemoryDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource
    {
        private readonly byte[] data_;

        public MemoryDataSource(byte[] data)
        {
            this.data_ = data;
        }

        public System.IO.Stream GetSource()
        {
            return new System.IO.MemoryStream(data_);
        }
    }

    internal class StringMemoryDataSource : MemoryDataSource
    {
        public StringMemoryDataSource(String data) 
            : base(System.Text.Encoding.ASCII.GetBytes(data)) 
        {
        }
    }

    /// <summary>
    /// Carries the folders that Enter falls back to. The two-argument constructor leaves
    /// EmergencyFolder null, so Enter then saves to MainFolder unless it is given an emergency
    /// folder.
    /// </summary>
    public class EmergencyStateException : Exception
    {
        public String MainFolder;

        public String EmergencyFolder;

        public EmergencyStateException(Exception exx, string folder) : base(
                LR.Get("Аварийное состояние сервера или базы данных"), exx)
        {
            this.MainFolder = folder;
        }

        public EmergencyStateException(Exception exx, string folder, string emergencyFolder) 
            : base(LR.Get("Аварийное состояние сервера или базы данных"), exx)
        {
            this.MainFolder = folder;
            this.EmergencyFolder = emergencyFolder;
        }
    }

    /// <summary>
    /// When the message looks like a JSON error object, it is parsed into ErrorInfo. Example:
    /// {"error_target":"x","error_message":"Bad","error_code":42} gives the Message "Bad (код
    /// ошибки = 42)". Other text keeps the plain message and an empty ErrorInfo.
    /// </summary>
    public class MarcyroniaException : Exception
    {
        /// <summary>
        /// Starts as an empty object, so ErrorInfo is non-null even when parsing is skipped or
        /// fails.
        /// </summary>
        private MarcyroniaErrorInfo _errorInfo = new MarcyroniaErrorInfo();

        public MarcyroniaException()
            : base()
        { }

        public MarcyroniaException(string message)
            : base(message)
        {
            FillErrorInfo(message);
        }

        public MarcyroniaException(string message, Exception inner)
            : base(message, inner)
        {
            FillErrorInfo(message);
        }

        public override string Message
        {
            get
            {
                if (_errorInfo != null && !string.IsNullOrEmpty(_errorInfo.ErrorMessage))
                    return _errorInfo.ErrorMessage + " (код ошибки = " + _errorInfo.ErrorCode + ")";

                return base.Message;
            }
        }

        public MarcyroniaErrorInfo ErrorInfo {
            get { return _errorInfo; }
        }

        private void FillErrorInfo(string message)
        {
            if (IsPosibleJson(message))
            {
                try
                {
                    _errorInfo = RESTInvokeHelper.Instance.DeserializeFromString<MarcyroniaErrorInfo>(message);
                }
                catch { }
            }
        }

        /// <summary>
        /// A quick check before parsing: the text must start with '{', end with '}' with no
        /// trimming, and contain "error_target".
        /// </summary>
        private bool IsPosibleJson(string message)
        {
            return !string.IsNullOrEmpty(message)
                && message[0] == '{'
                && message[message.Length - 1] == '}'
                && message.IndexOf("error_target") >= 0;
        }
    }

    /// <summary>
    /// The members map the snake_case keys of the error JSON; a missing error_code leaves ErrorCode
    /// at 0.
    /// </summary>
    public class MarcyroniaErrorInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_type")]
        public string ErrorType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_class")]
        public string ErrorClass { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_target")]
        public string ErrorTarget { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_value")]
        public string ErrorValue { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_message")]
        public string ErrorMessage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_code")]
        public long ErrorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "error_details")]
        public string ErrorDetails { get; set; }
    }


}
