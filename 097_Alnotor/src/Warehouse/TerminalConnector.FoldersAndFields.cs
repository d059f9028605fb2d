/*
 * Supports the terminal connector with local storage, device path lookup, licence counters and
 * upload-table helpers. RDP folder mappings are kept as an XML file in a machine-wide application
 * data folder, and backups go to its Backup subfolder, which is trimmed to the newest 100 files.
 * For a connected device it finds the client application folder, either from the Android device or
 * by probing registry keys and folders on the other terminal type, and then reads the documents
 * folder from the client's config file. Upload-table field lookups are built from an embedded XML
 * resource into hashtables that GetColumnName later reads, so LoadFieldsTable has to run before
 * any column name is resolved. The parameterless GetTerminalDocumentsFolder connects on demand and
 * closes the connection in its finally block unless the connector works with a server.
 */
#pragma warning disable 168
#pragma warning disable 219

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

using Alnotor.DataCollection.Xml;
using Alnotor.Licensing;

using ICSharpCode.SharpZipLib.Zip;

using Microsoft.Win32;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коннектор к терминалу сбора данных
    /// </summary>
    public partial class TerminalConnector : BusinessObject
    {
        /// <summary>
        /// Сохранение информации о списке RDP папок в конфигурации настроек
        /// </summary>
        /// <param name="exchangeConfigFolders"></param>
        private void SaveRDPFoldersConfig(Dictionary<string, string> exchangeConfigFolders)
        {
            // Builds a RDPFoldersConfig root holding a FoldersDic element with one Folder element
            // per dictionary entry; LoadRDPFoldersConfig reads back exactly this layout.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("RDPFoldersConfig");
            doc.AppendChild(root);

            XmlElement foldersDic = doc.CreateElement("FoldersDic");
            root.AppendChild(foldersDic);

            foreach (var exchangeConfigFolder in exchangeConfigFolders)
            {
                XmlElement elFolder = doc.CreateElement("Folder");
                foldersDic.AppendChild(elFolder);

                // The attribute names, including the all-lower-case configfolder, must match the
                // ones LoadRDPFoldersConfig reads, or saved entries will be skipped on load.
                elFolder.SetAttribute("exchFolder", exchangeConfigFolder.Key);
                elFolder.SetAttribute("configfolder", exchangeConfigFolder.Value);
            }

            // Up to six saves are tried: the first plus five retries 100 ms apart. If the sixth
            // fails, the error is logged and rethrown to the caller.
            byte attemptToSave = 0;
            while (true)
            {
                try
                {
                    doc.Save(Path.Combine(GetDriverAppDataFolder(), "rdpFoldersConfig.xml"));
                    break;
                }
                catch (Exception e)
                {
                    if (attemptToSave < 5)
                    {
                        attemptToSave++;
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        Log.Write("Не удалось сохранить файл настроек RDP папок rdpFoldersConfig.xml", e);
                        throw;
                    }
                }
            }

        }

        /// <summary>
        /// Загрузка информации о списке RDP папок из конфигурации настроек
        /// </summary>
        private Dictionary<string, string> LoadRDPFoldersConfig()
        {
            Dictionary<string, string> exchangeConfigFolders = new Dictionary<string, string>();

            string path = Path.Combine(GetDriverAppDataFolder(), "rdpFoldersConfig.xml");
            // A missing file is not an error and yields an empty mapping.
            if (!File.Exists(path)) return exchangeConfigFolders;

            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;

            // Same retry scheme as saving: six load attempts 100 ms apart, then log and rethrow.
            byte attemptToLoad = 0;
            while (true)
            {
                try
                {
                    doc.Load(Path.Combine(GetDriverAppDataFolder(), "rdpFoldersConfig.xml"));
                    break;
                }
                catch (Exception e)
                {
                    if (attemptToLoad < 5)
                    {
                        attemptToLoad++;
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        Log.Write("Не удалось загрузить файл настроек RDP папок rdpFoldersConfig.xml", e);
                        throw;
                    }
                }
            }

            // A file without the expected root or FoldersDic element also yields an empty mapping
            // rather than an error.
            var root = doc["RDPFoldersConfig"];
            if (root == null) return exchangeConfigFolders;

            var foldersDic = root["FoldersDic"];
            if (foldersDic == null) return exchangeConfigFolders;

            foreach (XmlElement elFolder in foldersDic.ChildNodes)
            {
                var exchangeConfigFolder = elFolder.GetAttribute("exchFolder");
                var configFolder = elFolder.GetAttribute("configfolder");

                // GetAttribute returns an empty string for an absent attribute, so entries missing
                // either side are dropped.
                if (
                    string.IsNullOrEmpty(exchangeConfigFolder) ||
                    string.IsNullOrEmpty(configFolder)
                ) {
                    continue;
                }

                // With duplicate exchFolder values, the last one in the file wins.
                exchangeConfigFolders[exchangeConfigFolder] = configFolder;
            }

            return exchangeConfigFolders;
        }

        /// <summary>
        /// Получить базовую папку для конфигурационного файла.
        /// </summary>
        /// <returns></returns>
        private string GetBaseConfigFolder()
        {

            // Creates the Documents subfolder of the driver data folder on first use, so callers
            // always get an existing path.
            string path = Path.Combine(GetDriverAppDataFolder(), "Documents");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            
            return path;
        }

        /// <summary>
        /// Папка, откуда запущен драйвер.
        /// </summary>
        /// <returns></returns>
        private string GetAssemblyDir()
        {
            // This directory is also where AdditionalClientPathes.txt is looked for during the
            // device path search.
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Поиск папки ZalvaVik на терминале
        /// </summary>
        /// <returns></returns>
        private string GetRemoteAppPath(ITerminal terminal)
        {
            // A terminal of any other type falls through both branches and gets an empty string
            // without an error.
            string result = "";

            if (terminal is Terminal)
            {
                result = this.GetRemoteAppPath(terminal as Terminal);
                if (result == null || result == string.Empty)
                    throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync (Центр устройств Windows Mobile). Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                
                // The folder found by the lookup is checked again here through the connector's
                // terminal field, and the call throws if the folder is gone.
                if (!this.terminal.DeviceDirectoryExists(result))
                    throw new KnownException(string.Format("Папка ZalvaVik на терминале по пути '{0}' не найдена.", result));
            }
            else if (terminal is AndroidDevice)
            {
                // For Android, only an empty or null path is rejected; the folder is not checked
                // for existence here.
                result = this.GetRemoteAppPath(terminal as AndroidDevice);
                if (result == null || result == string.Empty)
                    throw new KnownException("Не найдена папка ZalvaVik на Android устройстве. Проверьте, установлено ли приложение ZalvaVik на него.");
            }

            return result;
        }

        private string GetRemoteAppPath(AndroidDevice device)
        {
            return device.GetZalvaVikPath();
        }

        private string GetRemoteAppPath(Terminal rapi)
        {
            // Stays empty when every lookup step fails. Callers treat an empty result as "not
            // found".
            string result = "";

            try
            {
                // The lookup goes in this order: the MC Sync registry key, then the Alnotor
                // ZalvaVik key, then the fixed folder list, then the lines of
                // AdditionalClientPathes.txt. The first existing folder wins. Any failure in one
                // step only leaves the result empty for the next step.
                object reg = null;
                try
                {
                    reg = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\MC Sync");
                    if (reg != null)
                    {
                        try
                        {
                            result = rapi.GetRegistryKeyValue(reg, "ProgDir", "") as string;
                        }
                        catch
                        { }
                        // InstallDir is tried only when ProgDir gave nothing. A non-string
                        // registry value becomes null through the as cast and also counts as
                        // nothing.
                        if (string.IsNullOrEmpty(result))
                            try
                            {
                                result = rapi.GetRegistryKeyValue(reg, "InstallDir", "") as string;
                            }
                            catch
                            { }

                        // A registry path is kept only if that folder exists on the device.
                        // Otherwise the result is reset to an empty string, so the next step runs.
                        if (result == null || !rapi.DeviceDirectoryExists(result))
                            result = "";
                    }
                }
                catch
                { }

                if (result == "")
                {
                    try
                    {
                        reg = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                        if (reg != null)
                        {
                            try
                            {
                                result = rapi.GetRegistryKeyValue(reg, "ProgDir", "") as string;
                            }
                            catch
                            { }
                            if (string.IsNullOrEmpty(result))
                                try
                                {
                                    result = rapi.GetRegistryKeyValue(reg, "InstallDir", "") as string;
                                }
                                catch
                                { }

                            if (result == null || !rapi.DeviceDirectoryExists(result))
                                result = "";
                        }
                    }
                    catch
                    { }
                }

                if (string.IsNullOrEmpty(result))
                {
                    // The fixed candidates are probed in this order, and the first one that exists
                    // on the device is used.
                    if (rapi.DeviceDirectoryExists(@"\Application\ZalvaVik"))
                        result = @"\Application\ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\Application\Alnotor ZalvaVik"))
                        result = @"\Application\Alnotor ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\FlashDisk\ZalvaVik"))
                        result = @"\FlashDisk\ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\FlashDisk\Alnotor ZalvaVik"))
                        result = @"\FlashDisk\Alnotor ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\Flash Disk\ZalvaVik"))
                        result = @"\Flash Disk\ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\Flash Disk\Alnotor ZalvaVik"))
                        result = @"\Flash Disk\Alnotor ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\Program Files\ZalvaVik"))
                        result = @"\Program Files\ZalvaVik";
                    else if (rapi.DeviceDirectoryExists(@"\Program Files\Alnotor ZalvaVik"))
                        result = @"\Program Files\Alnotor ZalvaVik";
                    else
                    {
                        string assemblyDir = GetAssemblyDir();
                        if(!string.IsNullOrEmpty(assemblyDir))
                        {
                            // Each line of the text file is passed to the device check as it
                            // stands, without trimming, and the first existing folder ends the
                            // search.
                            string configFile = Path.Combine(assemblyDir, "AdditionalClientPathes.txt");
                            if (File.Exists(configFile))
                            {
                                try
                                {
                                    using (StreamReader reader = new StreamReader(configFile))
                                    {
                                        string line;
                                        while ((line = reader.ReadLine()) != null)
                                        {
                                            if (rapi.DeviceDirectoryExists(line))
                                            {
                                                result = line;
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A read error is logged and the result stays empty, so the
                                    // caller reports the folder as not found.
                                    Log.Write("Ошибка при чтении файла: " + configFile, e);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure outside the inner handlers is logged, and whatever path was set up
                // to that point is returned.
                Log.Write("Ошибка определения пути к ZalvaVik на ТСД", e);
            }

            return result;
        }

        /// <summary>
        /// Получаем папку с документами формата
        /// </summary>
        /// <param name="appPath"></param>
        /// <returns></returns>
        [ComVisible(false)]
        public string GetTerminalDocumentsFolder(string appPath)
        {
            // The client's config file is expected directly in the application folder. Its absence
            // stops the call with a KnownException.
            string file = Path.Combine(appPath, "ZalvaVik.exe.config");
            if (!this.terminal.DeviceFileExists(file))
                throw new KnownException("Файл настроек не найден на терминале по пути: " + file);
            // The file is copied to the local temp folder under a fixed name and parsed there,
            // since the XML loader reads local paths.
            string tempPath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
            this.terminal.CopyFileFromDevice(tempPath, file, true);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(tempPath);
            // Looks for an appSettings add entry with key documentsPath; its value attribute, when
            // present and non-empty, is taken as the documents folder as written.
            XmlNode node = doc.SelectSingleNode("configuration/appSettings/add[@key='documentsPath']");
            string port;
            if (node == null)
            {
                // Without that entry, the default is the Documents subfolder of the application
                // folder; for example, appPath "\Program Files\X" gives "\Program
                // Files\X\Documents".
                port = Path.Combine(appPath, "Documents");
            }
            else
            {
                XmlAttribute attribute = node.Attributes["value"];
                if (attribute == null || string.IsNullOrEmpty(attribute.Value))
                    port = Path.Combine(appPath, "Documents");
                else
                    port = attribute.Value;
            }

            //На терминале могла быть удалена папка с документами, воссоздадим ее 
            if (!this.terminal.DeviceDirectoryExists(port))
                this.terminal.CreateDeviceDirectory(port);

            return port;
        }

        /// <summary>
        /// Получить каталог обмена.
        /// </summary>
        /// <returns></returns>
        public string GetTerminalDocumentsFolder()
        {
            try
            {
                // In exchange-folder or server mode there is no device documents folder, and an
                // empty string is returned before any connection is made.
                if (UseExchangeFolder || workWithServer)
                    return "";
                ResetLastError();
                // Connects only when there is no terminal object or it is not connected.
                if (terminal == null || !terminal.Connected)
                    Connect();
                string appPath = GetRemoteAppPath(terminal);
                if (string.IsNullOrEmpty(appPath))
                    return "";
                return GetTerminalDocumentsFolder(appPath);
            }
            catch (Exception e)
            {
                // On any failure the connection is closed, the error is kept as the last error,
                // and an empty string is returned instead of throwing.
                CloseTerminalConnection();
                SetLastError("Ошибка получения папки документов на терминале. ", e);
                return "";
            }
            finally
            {
                // Runs after every path, including the early returns, so in non-server mode each
                // call leaves the terminal disconnected.
                if (!workWithServer) CloseTerminalConnection();
            }
        }


        private static string GetEasyWarehouseDesignerDir()
        {
            // Reads the Path value from a machine-wide registry key. A missing key gives an empty
            // string, while a missing or non-string value gives null through the as cast.
            RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Alnotor Soft\Driver 1C");
            if (reg == null)
                return "";
            String path = reg.GetValue("Path") as String;
            reg.Close();
            return path;
        }

        /// <summary>
        /// Папка для размещения данных драйвера 1с
        /// </summary>
        /// <returns></returns>
        private static string GetDriverAppDataFolder()
        {
            // Resolves a fixed subfolder of the machine-wide application data folder and creates
            // it if needed. RDP folder settings, documents and backups are all kept below it.
            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Driver1C");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Папка для размещения лицензий терминала
        /// </summary>
        /// <returns></returns>
        private static string GetDriverAppDataLicenseFolder()
        {
            // The same base path plus a licence subfolder, created on demand like its parent.
            string licenseFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Driver1C\Лицензии терминалов");
            if (!Directory.Exists(licenseFolder)) Directory.CreateDirectory(licenseFolder);
            return licenseFolder;
        }

        /// <summary>
        /// Получить папку с бэкапами документов к которым есть доступ пользователя.
        /// </summary>
        /// <returns></returns>
        static string GetBackupDocumentsFolder()
        {
            // Folder creation errors are swallowed, so the returned path may not exist;
            // RemoveOldBackups checks for that before listing.
            string path = Path.Combine(GetDriverAppDataFolder(), "Backup");
            try
            {
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }
            catch
            {
            }

            return path;
        }

        void SaveBackupForServer(Document document)
        {
            // A null document is ignored without writing a backup.
            if (document == null) return;

            // File name is doc_, the document Id, an underscore and a 12-digit
            // day-month-two-digit-year-hour-minute-second stamp, so two backups of one document
            // within the same second share a name.
            string backupFile = Path.Combine(GetBackupDocumentsFolder(),
                $@"doc_{document.Id}_{DateTime.Now.ToString("ddMMyyHHmmss")}.xml");

            try
            {
                Serializer.Serialize(document, backupFile);
            }
            catch (Exception e)
            {
                // Serialization failures are only logged, and cleanup below still runs.
                Log.Write("Сохранение бэкапа", e);
            }
            RemoveOldBackups();
        }

        /// <summary>
        /// Сохранить резервную копию в каталоге выгрузки
        /// </summary>
        /// <param name="document"></param>
        void SaveBackupForTerminal(Document document)
        {
            try
            {
                if (document == null) return;
                // One timestamp is taken for both files, so a backup and its description share the
                // same suffix; for example, type Order and Id 7 give Order7<stamp>.xml and
                // d_Order7<stamp>.xml.
                DateTime n = DateTime.Now;
                string backupFile = Path.Combine(GetBackupDocumentsFolder(),
                    $@"{document.DocumentTypeName}{document.Id}{n.ToString("ddMMyyHHmmss")}.xml");
                string description = Path.Combine(GetBackupDocumentsFolder(),
                    $@"d_{document.DocumentTypeName}{document.Id}{n.ToString("ddMMyyHHmmss")}.xml");

                Serializer.Serialize(document, backupFile);

                // The description is a separate serialized object built from the document and
                // stored next to the backup.
                var desc = new DocumentDescription(document);
                Serializer.Serialize(desc, description);

                RemoveOldBackups();
            }
            catch (Exception e)
            {
                // Errors from serializing or from trimming old backups are logged here and never
                // reach the caller.
                Log.Write("Сохранение бэкапа", e);
            }
        }

        /// <summary>
        /// Удаляет старые бэкапы
        /// </summary>
        void RemoveOldBackups()
        {
            string folder = GetBackupDocumentsFolder();

            if (!Directory.Exists(folder)) return;
            DirectoryInfo dirInfo = new DirectoryInfo(folder);
            // Every xml file in the folder counts toward the limit, including server backups and
            // d_ description files.
            FileInfo[] files = dirInfo.GetFiles("*.xml");
            if (files.Length <= 100) return;
            // Sorting by creation time puts the oldest first. With 130 files, indices 0 to 29 are
            // deleted, leaving the newest 100.
            Array.Sort(files, CompareFileInfos);
            for (int i = 0; i < files.Length - 100; i++)
            {
                try
                {
                    // A file that cannot be deleted is skipped and stays in the folder.
                    files[i].Delete();
                }
                catch { }
            }
        }

        /// <summary>
        /// Сравнивает информацию о файлах
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        static int CompareFileInfos(FileInfo one, FileInfo two)
        {
            // Orders files from oldest to newest creation time. Files with equal times may end up
            // in any order, because Array.Sort is not stable.
            return DateTime.Compare(one.CreationTime, two.CreationTime);
        }

        /// <summary>
        /// Дата последнего запуска, используется для защиты демо лицензии
        /// </summary>
        /// <returns></returns>
        private static DateTime GetLastRunningDate()
        {
            // The value is read in encrypted form through LicenseManager. Absence throws
            // LicensingException rather than assuming a default.
            string lastRun = LicenseManager.ReadEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C", "LastRunningDate");
            if (String.IsNullOrEmpty(lastRun))
                throw new LicensingException("Не найдены данные в реестре: дата последнего запуска. Требуется переустановка.");
            // Must match the dd.MM.yyyy invariant format written by SetLastRunningDate; any other
            // text makes ParseExact throw FormatException.
            return DateTime.ParseExact(lastRun, "dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Задает дату последнего запуска, используется для защиты демо лицензии
        /// </summary>
        private static void SetLastRunningDate(DateTime dateTime)
        {
            // Formatting with the invariant culture makes the stored text independent of the
            // machine's regional settings, so GetLastRunningDate can parse it back.
            string date = dateTime.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            LicenseManager.WriteEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C", "LastRunningDate", date);
        }

        /// <summary>
        /// Количество обменов, используется для защиты демо лицензии
        /// </summary>
        private static int GetExchangesCount()
        {
            // Stored as decimal text. A missing value throws LicensingException, and non-numeric
            // text makes int.Parse throw FormatException.
            string count = LicenseManager.ReadEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C", "ExchangesCount");
            if (String.IsNullOrEmpty(count))
                throw new LicensingException("Не найдены данные в реестре: количество выполненных обменов данными. Требуется переустановка.");
            return int.Parse(count);
        }

        /// <summary>
        /// Задает количество обменов, используется для защиты демо лицензии
        /// </summary>
        private static void SetExchangesCount(int count)
        {
            LicenseManager.WriteEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C", "ExchangesCount", count.ToString());
        }

        private void LoadFieldsTable()
        {
            // All three lookups are recreated on each call, so a reload drops earlier entries.
            uploadTableFieldToName = new Hashtable();
            fieldNameToIndex = new Hashtable();
            aliasToFieldName = new Hashtable();
            XmlDocument doc = new XmlDocument();
            
            // The field list comes from an XML file embedded in this assembly, not from disk.
            Stream stream = typeof (TerminalConnector).Assembly.GetManifestResourceStream("Alnotor.Warehouse.TerminalConnector.Fields.xml");
            if (stream == null) throw new KnownException("Не найден ресурс 'Alnotor.Warehouse.TerminalConnector.Fields.xml'");
            try
            {
                doc.Load(stream);
                // Without an UploadTable element, the hashtables stay empty and fields keeps its
                // previous array.
                XmlElement fieldsElement = doc.DocumentElement["UploadTable"];
                if (fieldsElement != null)
                {
                    int index = 0;
                    // The array is sized from all child nodes, so every child must be an element
                    // with name and value attributes; otherwise the cast or attribute access fails
                    // and is wrapped below.
                    fields = new string[fieldsElement.ChildNodes.Count];
                    foreach (XmlElement element in fieldsElement.ChildNodes)
                    {
                        String name = element.Attributes["name"].Value;
                        String value = element.Attributes["value"].Value;
                        // The name key is lower-cased, as is the alias key below, and
                        // GetColumnName relies on that when it lower-cases headers. The value maps
                        // back to its position; with duplicate values, the later index wins.
                        uploadTableFieldToName[name.ToLower()] = value;
                        fieldNameToIndex[value] = index;
                        XmlAttribute aliasAttribute = element.Attributes["alias"];
                        if(aliasAttribute != null) aliasToFieldName[aliasAttribute.Value.ToLower()] = value;
                        // fields keeps the names in their original case and file order, matching
                        // the indexes stored in fieldNameToIndex.
                        fields[index] = name;
                        index++;
                    }
                }
            }
            catch (Exception e)
            {
                throw new KnownException("Ошибка при загрузке данных о полях.", e);
            }
        }

        private string GetColumnName(object column)
        {
            string name = (string) InvokeExternalMethod(column, "Заголовок");
            // The header is used only when its lower-cased form is a key of uploadTableFieldToName,
            // whose keys were stored in lower case. Otherwise the column's Имя is returned.
            if (name == null || name == String.Empty || !uploadTableFieldToName.ContainsKey(name.ToLower()))
                name = (string) InvokeExternalMethod(column, "Имя");
            return name;
        }

        private bool PackingEquals(Packing pack1, Packing pack2)
        {
            // Two nulls are equal, and one null against a non-null is unequal.
            if (pack1 == null && pack2 != null) return false;
            if (pack1 != null && pack2 == null) return false;
            if (pack1 == null && pack2 == null) return true;
            if (pack1.Name != pack2.Name) return false;
            if (pack1.Marking != pack2.Marking) return false;
            if (pack1.Barcode != pack2.Barcode) return false;
            // Only pack1's fields drive the loop, so a field that exists only in pack2 is never
            // examined.
            foreach (FieldValue fieldValue1 in pack1.Fields)
            {
                if(!pack2.Fields.ContainsField(fieldValue1.FieldName)) return false;
                object value1 = pack1.Fields[fieldValue1.FieldName];
                object value2 = pack2.Fields[fieldValue1.FieldName];
                if (value1 == null && value2 == null) continue;
                if (value1 != null)
                {
                    // Values are compared with the first value's own Equals, so a boxed int 1
                    // against a boxed long 1 counts as different.
                    if (!value1.Equals(value2)) return false;
                }
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Запустить клиент на терминале
        /// </summary>
        [ComVisible(false)]
        public void RunClient(string clientDir)
        {
            // The public form never restarts: if the client is already running, nothing is done.
            RunClient(clientDir, false);
        }

        /// <summary>
        /// Запустить програму клиента на терминале
        /// </summary>
        /// <param name="clientDir">Каталог с программой клиента</param>
        /// <param name="restart">Перезапустить при наличии запущеной программы</param>
        private void RunClient(string clientDir, bool restart)
        {
            Terminal rapi = terminal as Terminal;
            // Only the Terminal type is handled. Any other terminal, including Android devices,
            // returns silently.
            if (rapi == null) return;
            ProcessInfo[] processes = rapi.GetProcessInfo();
            if (processes != null)
            {
                foreach (ProcessInfo processInfo in processes)
                {
                    // When restart is false, the first running client process ends the call. When
                    // it is true, each matching process is killed, with a 1.5 s pause after each.
                    if (processInfo.ExeFile == "WHClient.exe" || processInfo.ExeFile == "ZalvaVik.exe")
                    {
                        if (restart)
                        {
                            rapi.KillProcess(processInfo.ProcessId);
                            System.Threading.Thread.Sleep(1500); // подождём, чтобы убился процесс
                        }
                        else return;
                    }
                }
            }
            try
            {
                string exeFileName = null;
                // Process listing and killing above are not wrapped, while enumeration and launch
                // errors here become KnownException.
                string[] files = rapi.EnumFiles(clientDir, "*.exe");
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    // The first of WHClient.exe or ZalvaVik.exe in enumeration order is
                    // launched. If neither is present, nothing is run and no error is raised.
                    if (name == "WHClient.exe" || name == "ZalvaVik.exe")
                    {
                        exeFileName = name;
                        break;
                    }
                }
                if (exeFileName == null) return;
                // Launches the chosen executable from clientDir with an empty argument string.
                rapi.RunProcess(Path.Combine(clientDir, exeFileName), "");
            }
            catch (Exception e)
            {
                throw new KnownException("Ошибка при запуске приложения на терминале. ", e);
            }
        }

        /// <summary>
        /// Устанавливает список колонок для таблицы выгрузки
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <param name="UploadTableColumnsList"></param>
        /// <returns></returns>
        public bool SetUploadTableColumns(string DeviceID, [MarshalAs(UnmanagedType.IDispatch)]object UploadTableColumnsList)
        {
            ResetLastError();
            try
            {
                // The list object is queried by its method names. Its size sets the array length,
                // and a size of zero leaves an empty column list.
                int size = Convert.ToInt32(InvokeExternalMethod(UploadTableColumnsList, "РазмерСписка"));
                uploadTableColumns = new string[size];
                for (int i = 0; i < size; i++)
                {
                    // Items are fetched with 1-based indexes, i + 1. A non-string item is stored
                    // as null.
                    string v = InvokeExternalMethod(UploadTableColumnsList, "ПолучитьЗначение", (i + 1)) as string;
                    uploadTableColumns[i] = v;
                }
            }
            catch (Exception e)
            {
                // On failure the columns array may be partly filled, since it was replaced before
                // reading started; the error is kept and false is returned.
                SetLastError("Ошибка при получении списка колонок. ", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Подготавливает штриход для выгрузки
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        private string PrepareBarcode(string barcode)
        {
            // Splits on '|' and rejoins only the non-empty parts, so "|123||456|" gives parts "",
            // "123", "", "456", "" and returns "123|456".
            string[] containers = barcode.Split('|');
            bool onlyTrash = true;
            string containerList = "";
            for (int i = 0; i < containers.Length; i++)
            {
                string container = containers[i];
                if (container == string.Empty) continue;
                onlyTrash = false;
                if (!string.IsNullOrEmpty(containerList)) containerList += "|";
                containerList += container;
            }
            // Input made only of separators, such as "||", yields an empty string.
            if (onlyTrash) barcode = "";
            else barcode = containerList;
            return barcode;
        }
    }
}
