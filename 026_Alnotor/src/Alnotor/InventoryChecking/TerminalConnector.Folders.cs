/*
 * Locates the client application folder on a connected device, reads that folder's config to find
 * the documents folder, and starts or restarts the client process there. It also keeps local data
 * under the common application-data directory: timestamped XML backups of documents, plus
 * encrypted registry values for the last run date and the exchange count. LoadFieldsTable fills
 * the field lookup tables that GetColumnName reads. MergeProductBooks and MergePacks fold a new
 * product catalog into an existing one. The public GetTerminalDocumentsFolder connects when needed
 * and, outside server mode, closes the connection again before returning.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Alnotor.Licensing;
using Alnotor.DataCollection.Xml;
using System.Threading;
using Environment = System.Environment;

namespace Alnotor.InventoryChecking
{
    public partial class TerminalConnector : BusinessObject
    {
        #region Подключение к терминалу

        /// <summary>
        /// Получение директории МобильныхСМАРТов на терминале
        /// </summary>
        private string GetRemoteAppPath(ITerminal terminal)
        {
            // Dispatches on the runtime device type. Any other device type yields an empty string,
            // which the public caller treats as "no application folder".
            if (terminal is Terminal)
                return GetRemoteAppPath(terminal as Terminal);
            if (terminal is AndroidDevice)
                return GetRemoteAppPath(terminal as AndroidDevice);
            return "";
        }

        /// <summary>
        /// Android devices report the folder themselves, so no registry or folder probing is done
        /// for them.
        /// </summary>
        private string GetRemoteAppPath(AndroidDevice device)
        {
            return device.GetZalvaVikPath();
        }

        /// <summary>
        /// Sources are tried in order: ProgDir, then InstallDir under the first registry key; the
        /// same two values under the second key; eight fixed folders; then each line of a text file
        /// next to the assembly. The first existing directory wins. Failures are swallowed or
        /// logged, so the method returns an empty string instead of throwing.
        /// </summary>
        private string GetRemoteAppPath(Terminal rapi)
        {
            string remoteAppPath = "";
            try
            {
                object key = null;
                try
                {
                    key = rapi.OpenRegistryLMSubKey("SOFTWARE\\Apps\\MC Sync");
                    if (key != null)
                    {
                        try
                        {
                            // A value that is not a string becomes null through the as-cast, and
                            // the IsNullOrEmpty check below then falls back to InstallDir.
                            remoteAppPath = rapi.GetRegistryKeyValue(key, "ProgDir", "") as string;
                        }
                        catch
                        {
                        }

                        if (String.IsNullOrEmpty(remoteAppPath))
                        {
                            try
                            {
                                remoteAppPath = rapi.GetRegistryKeyValue(key, "InstallDir", "") as string;
                            }
                            catch
                            {
                            }
                        }

                        // A registry path whose directory no longer exists on the device is
                        // discarded, so the next source is tried instead of returning a dead path.
                        if (remoteAppPath == null || !rapi.DeviceDirectoryExists(remoteAppPath))
                            remoteAppPath = "";
                    }
                }
                catch
                {
                }

                // The second key is read only when the first produced no existing directory. It
                // uses the same ProgDir-then-InstallDir order.
                if (remoteAppPath == "")
                {
                    try
                    {
                        key = rapi.OpenRegistryLMSubKey("SOFTWARE\\Apps\\Alnotor ZalvaVik");
                        if (key != null)
                        {
                            try
                            {
                                remoteAppPath = rapi.GetRegistryKeyValue(key, "ProgDir", "") as string;
                            }
                            catch
                            {
                            }

                            if (String.IsNullOrEmpty(remoteAppPath))
                            {
                                try
                                {
                                    remoteAppPath = rapi.GetRegistryKeyValue(key, "InstallDir", "") as string;
                                }
                                catch
                                {
                                }
                            }

                            if (remoteAppPath == null || !rapi.DeviceDirectoryExists(remoteAppPath))
                                remoteAppPath = "";
                        }
                    }
                    catch
                    {
                    }
                }
                if (String.IsNullOrEmpty(remoteAppPath))
                {
                    // Three roots are probed in a fixed order, plus Program Files; under each root
                    // the plain folder name is tried before the prefixed one.
                    if (terminal.DeviceDirectoryExists("\\Application\\ZalvaVik"))
                        remoteAppPath = @"\Application\ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\Application\\Alnotor ZalvaVik"))
                        remoteAppPath = @"\Application\Alnotor ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\FlashDisk\\ZalvaVik"))
                        remoteAppPath = @"\FlashDisk\ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\FlashDisk\\Alnotor ZalvaVik"))
                        remoteAppPath = @"\FlashDisk\Alnotor ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\Flash Disk\\ZalvaVik"))
                        remoteAppPath = @"\Flash Disk\ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\Flash Disk\\Alnotor ZalvaVik"))
                        remoteAppPath = @"\Flash Disk\Alnotor ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\Program Files\\ZalvaVik"))
                        remoteAppPath = @"\Program Files\ZalvaVik";
                    else if (terminal.DeviceDirectoryExists("\\Program Files\\Alnotor ZalvaVik"))
                        remoteAppPath = @"\Program Files\Alnotor ZalvaVik";
                    else
                    {
                        // This is the last resort, reached only when no registry value and no
                        // fixed folder matched. Without the text file the result stays empty.
                        string dir = GetAssemblyDir();
                        if (!String.IsNullOrEmpty(dir))
                        {
                            string cfgFileName = Path.Combine(dir, "AdditionalClientPathes.txt");
                            if (File.Exists(cfgFileName))
                            {
                                try
                                {
                                    using (StreamReader rd = new StreamReader(cfgFileName))
                                    {
                                        string curPath = null;
                                        // Lines are checked in file order and passed unchanged to
                                        // the existence check; the first one that exists on the
                                        // device is used.
                                        while ((curPath = rd.ReadLine()) != null)
                                        {
                                            if (terminal.DeviceDirectoryExists(curPath))
                                            {
                                                remoteAppPath = curPath;
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A read error is logged and leaves the path empty rather than
                                    // aborting the lookup.
                                    Log.Write("Ошибка при чтении файла: " + cfgFileName, ex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка определения пути к ZalvaVik на ТСД", ex);
            }
            return remoteAppPath;
        }

        /// <summary>
        /// Copies the config from the device into the local temp folder, overwriting any earlier
        /// copy, and reads the documentsPath appSetting. A missing node or an empty value falls
        /// back to appPath\Documents; for example, appPath "\Flash Disk\App" gives "\Flash
        /// Disk\App\Documents". Throws KnownException when the config file is absent.
        /// </summary>
        private string GetTerminalDocumentsFolder(string appPath)
        {
            string cfgPath = Path.Combine(appPath, "ZalvaVik.exe.config");
            if (!terminal.DeviceFileExists(cfgPath))
                throw new KnownException("Файл настроек не найден на терминале по пути: " + cfgPath);

            string localTempCfg = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
            terminal.CopyFileFromDevice(localTempCfg, cfgPath, true);

            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the device file are not fetched
            // during Load.
            doc.XmlResolver = null;
            doc.Load(localTempCfg);

            string result;
            XmlNode docsPathNode = doc.SelectSingleNode("configuration/appSettings/add[@key='documentsPath']");
            if (docsPathNode == null)
            {
                result = Path.Combine(appPath, "Documents");
            }
            else
            {
                XmlAttribute attr = docsPathNode.Attributes["value"];
                if (attr == null || String.IsNullOrEmpty(attr.Value))
                    result = Path.Combine(appPath, "Documents");
                else
                    result = attr.Value;
            }

            // The folder is created whenever this existence check returns false, so the returned
            // path is expected to exist on the device.
            if (!terminal.DeviceFileExists(result))
                terminal.CreateDeviceDirectory(result);
            return result;
        }

        /// <summary>
        /// In exchange-folder or server mode, returns an empty string without touching the device.
        /// Any error is stored through SetLastError and also yields an empty string, so callers
        /// must check the last error to tell failure from "not found".
        /// </summary>
        public string GetTerminalDocumentsFolder()
        {
            try
            {
                if (UseExchangeFolder || workWithServer)
                    return ""; // в обмене через папку ничего не делаем

                ResetLastError();

                if (terminal == null || !terminal.Connected)
                    Connect();

                // An undetected application folder yields an empty string rather than an error.
                string appPath = GetRemoteAppPath(terminal);
                if (string.IsNullOrEmpty(appPath))
                    return "";
                return GetTerminalDocumentsFolder(appPath);
            }
            catch (Exception ex)
            {
                // The connection is dropped on failure so the next call starts with a fresh
                // Connect.
                CloseTerminalConnection();
                SetLastError("Ошибка получения папки документов на терминале. ", ex);
                return "";
            }
            finally
            {
                // Outside server mode the connection opened for this call is released when it
                // finishes, so each call reconnects.
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        #endregion

        /// <summary>
        /// Tries the native registry view first, then the Wow6432Node view. Returns an empty string
        /// when neither key exists, and null when the key has no string Path value.
        /// </summary>
        private static string GetEasyWarehouseDesignerDir()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Alnotor Soft\Driver 1C InventoryChecking");
            if (key == null)
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Alnotor Soft\Driver 1C InventoryChecking");
            if (key == null) return "";

            return key.GetValue("Path") as string;
        }

        #region Папка лицензий

        /// <summary>
        /// Creates the folder under the common application-data directory when missing, so callers
        /// get an existing path unless creation throws.
        /// </summary>
        static string GetDriverAppDataFolder()
        {
            Environment.SpecialFolder dataDir = Environment.SpecialFolder.CommonApplicationData;

            string appData = Path.Combine(Environment.GetFolderPath(dataDir), @"Alnotor\Driver1C InventoryChecking");
            if (!Directory.Exists(appData))
                Directory.CreateDirectory(appData);

            return appData;
        }

        /// <summary>
        /// Same as GetDriverAppDataFolder, but for the license subfolder, which is created along
        /// with any missing parents.
        /// </summary>
        static string GetDriverAppDataLicenseFolder()
        {
            Environment.SpecialFolder dataDir = Environment.SpecialFolder.CommonApplicationData;

            string appData = Path.Combine(Environment.GetFolderPath(dataDir), @"Alnotor\Driver1C InventoryChecking\Лицензии терминалов");
            if (!Directory.Exists(appData))
                Directory.CreateDirectory(appData);

            return appData;
        }

        /// <summary>
        /// Creation errors are ignored, so the returned path may not exist. A later write into it
        /// then fails inside the backup methods, which log the error.
        /// </summary>
        static string GetBackupDocumentsFolder()
        {
            string backupFolder = Path.Combine(GetDriverAppDataFolder(), "Backup");

            try
            {
                if (!Directory.Exists(backupFolder))
                    Directory.CreateDirectory(backupFolder);
            }
            catch { }
            return backupFolder;
        }

        private void SaveBackupForServer(Document document)
        {
            if (document == null) return;
            // The name is the document Id plus a timestamp to the second, e.g. Id 42 gives
            // doc_42_ddMMyyHHmmss.xml. Two backups of one document within the same second
            // overwrite each other. GetBackupDocumentsFolder runs outside the try, so a failure
            // there reaches the caller.
            string fileName = Path.Combine(GetBackupDocumentsFolder(), String.Format("doc_{0}_{1}.xml", document.Id, DateTime.Now.ToString("ddMMyyHHmmss")));
            try
            {
                // Serialization errors are logged and not rethrown, so a failed backup never stops
                // the exchange.
                Serializer.Serialize(document, fileName);
            }
            catch (Exception ex)
            {
                Log.Write("Сохранение бэкапа", ex);
            }
        }

        private void SaveBackupForTerminal(Document document)
        {
            try
            {
                if (document == null) return;

                // The time is captured once so the document and its description file get the same
                // suffix and can be paired.
                DateTime dt = DateTime.Now;
                string fileName = Path.Combine(GetBackupDocumentsFolder(), String.Format("{0}{1}{2}.xml", document.DocumentTypeName, document.Id, dt.ToString("ddMMyyHHmmss")));
                // The description file uses the same name with a "d_" prefix.
                string documentDescriptionFileName = Path.Combine(GetBackupDocumentsFolder(), String.Format("d_{0}{1}{2}.xml", document.DocumentTypeName, document.Id, dt.ToString("ddMMyyHHmmss")));

                // Сохраняем документ
                Serializer.Serialize(document, fileName);
                // Сохраняем документ-описание
                DocumentDescription documentDescription = new DocumentDescription(document);
                Serializer.Serialize(documentDescription, documentDescriptionFileName);
            }
            catch (Exception ex)
            {
                Log.Write("Сохранение бэкапа", ex);
            }
        }

        /// <summary>
        /// Throws LicensingException when the value is missing. ParseExact with the invariant
        /// culture accepts only the dd.MM.yyyy form written by SetLastRunningDate and throws
        /// FormatException for anything else.
        /// </summary>
        private static DateTime GetLastRunningDate()
        {
            string requestNumberStr = LicenseManager.ReadEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C InventoryChecking", "LastRunningDate");
            if (String.IsNullOrEmpty(requestNumberStr))
                throw new LicensingException("Не найдены данные в реестре: дата последнего запуска. Требуется переустановка.");

            return DateTime.ParseExact(requestNumberStr, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void SetLastRunningDate(DateTime dateTime)
        {
            string encoded = dateTime.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
            LicenseManager.WriteEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C InventoryChecking", "LastRunningDate", encoded);
        }

        /// <summary>
        /// A missing value raises LicensingException, and a non-numeric value makes int.Parse throw
        /// FormatException.
        /// </summary>
        private static int GetExchangesCount()
        {
            string encoded = LicenseManager.ReadEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C InventoryChecking", "ExchangesCount");
            if (String.IsNullOrEmpty(encoded))
                throw new LicensingException("Не найдены данные в реестре: количество выполненных обменов данными. Требуется переустановка.");

            return int.Parse(encoded);
        }

        private static void SetExchangesCount(int count)
        {
            LicenseManager.WriteEncryptedInfo(@"HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\Driver 1C InventoryChecking", "ExchangesCount", count.ToString());
        }
                
        #endregion

        /// <summary>
        /// For each UploadTable child, maps the lower-cased name to its value, the value to its
        /// position, and an optional lower-cased alias to the value, and stores the name in fields.
        /// For example, name "Qty", value "Count", alias "Amount" at position 2 gives
        /// "qty"→"Count", "Count"→2, "amount"→"Count" and fields[2]="Qty". The three tables are
        /// replaced first, so earlier contents are gone even if loading fails.
        /// </summary>
        private void LoadFieldsTable()
        {
            uploadTableFieldToName = new Hashtable();
            fieldNameToIndex = new Hashtable();
            aliasToFieldName = new Hashtable();

            XmlDocument doc = new XmlDocument();
            Stream fieldsFile = Assembly.GetAssembly(typeof(TerminalConnector)).GetManifestResourceStream("Alnotor.InventoryChecking.TerminalConnector.Fields.xml");
            // A missing resource stream is reported before the try, so it is not wrapped as a
            // field-loading error.
            if (fieldsFile == null)
                throw new KnownException("Не найден ресурс 'Alnotor.InventoryChecking.TerminalConnector.Fields.xml'");
            try
            {
                doc.Load(fieldsFile);
                XmlElement uploadTable = doc.DocumentElement["UploadTable"];
                if (uploadTable != null)
                {
                    int i = 0;
                    fields = new string[uploadTable.ChildNodes.Count];
                    // Each child must be an element with name and value attributes; otherwise an
                    // exception is thrown and rewrapped below as a KnownException.
                    foreach (XmlElement column in uploadTable.ChildNodes)
                    {
                        string name = column.Attributes["name"].Value;
                        string val = column.Attributes["value"].Value;
                        uploadTableFieldToName[name.ToLower()] = val;
                        // If two columns share a value, the later position overwrites the earlier
                        // one.
                        fieldNameToIndex[val] = i;
                        XmlAttribute alias = column.Attributes["alias"];
                        if (alias != null)
                            aliasToFieldName[alias.Value.ToLower()] = val;
                        fields[i] = name;
                        i++;
                    }
                }
            }
            catch (Exception x)
            {
                throw new KnownException("Ошибка при загрузке данных о полях.", x);
            }
        }

        /// <summary>
        /// Выдать связный заголовок колонки, учитывая кэш заголовков из фалы
        /// </summary>
        private string GetColumnName(object column)
        {
            // The caption is used only when it is a known upload-table field name. Otherwise the
            // column's own name is used. The caption is lower-cased for the lookup, matching the
            // table keys.
            string name = (string)InvokeExternalMethod(column, "Заголовок");
            if (name == null || name == String.Empty || !uploadTableFieldToName.ContainsKey(name.ToLower()))
                name = (string)InvokeExternalMethod(column, "Имя");
            return name;
        }

        /// <summary>
        /// Null-aware equality: two nulls are equal and one null is not. Name, Marking and Barcode
        /// must match, then every field of pack1 must exist in pack2 with an equal value. Fields
        /// present only in pack2 are not checked, so the result can differ when the arguments are
        /// swapped.
        /// </summary>
        private bool PackingEquals(Packing pack1, Packing pack2)
        {
            if (pack1 == null && pack2 != null) return false;
            if (pack1 != null && pack2 == null) return false;
            if (pack1 == null && pack2 == null) return true;

            if (pack1.Name != pack2.Name ||
                pack1.Marking != pack2.Marking ||
                pack1.Barcode != pack2.Barcode)
            {
                return false;
            }

            foreach (FieldValue field in pack1.Fields)
            {
                if (!pack2.Fields.ContainsField(field.FieldName))
                    return false;

                object instance1 = pack1.Fields[field.FieldName];
                object instance2 = pack2.Fields[field.FieldName];
                if (instance1 == null && instance2 == null) continue;
                else if (instance1 != null)
                {
                    // Equals is called on the non-null side. A null in pack1 against a value in
                    // pack2 falls to the else branch and returns false.
                    if (!instance1.Equals(instance2)) return false;
                }
                else return false;
            }

            return true;
        }

        private void RunClient(string clientDir)
        {
            RunClient(clientDir, false);
        }

        /// <summary>
        /// Acts only on a Terminal; other device types return silently. If a client process is
        /// already running, the method returns without launching when restart is false. When
        /// restart is true, each matching process is killed before a new one starts.
        /// </summary>
        private void RunClient(string clientDir, bool restart)
        {
            Terminal remoteTerminal = terminal as Terminal;
            if (remoteTerminal == null) return;

            ProcessInfo[] procs = remoteTerminal.GetProcessInfo();
            if (procs != null)
            {
                foreach (ProcessInfo proc in procs)
                {
                    if (proc.ExeFile == "WHClient.exe" || proc.ExeFile == "ZalvaVik.exe")
                    {
                        if (restart)
                        {
                            remoteTerminal.KillProcess(proc.ProcessId);
                            // The pause gives the device time to end the process before the new
                            // instance is launched.
                            Thread.Sleep(1500);
                        }
                        else return;
                    }
                }
            }
            try
            {
                string currentFile = null;

                // The first WHClient.exe or ZalvaVik.exe found in clientDir is launched. If
                // neither is present, the method returns without an error.
                string[] files = remoteTerminal.EnumFiles(clientDir, "*.exe");

                foreach (string s in files)
                {
                    string file = Path.GetFileName(s);
                    if (file == "WHClient.exe" || file == "ZalvaVik.exe")
                    {
                        currentFile = file;
                        break;
                    }
                }

                if (currentFile == null) return;

                remoteTerminal.RunProcess(Path.Combine(clientDir, currentFile), "");
            }
            catch (Exception ex)
            {
                // Enumeration and launch errors reach the caller wrapped in KnownException. Errors
                // from the process check above are not wrapped.
                throw new KnownException("Ошибка при запуске приложения на терминале. ", ex);
            }
        }

        /// <summary>
        /// Reads the list size with РазмерСписка and each item with ПолучитьЗначение using 1-based
        /// indexes (i + 1). A non-string item is stored as null. On failure the array may be left
        /// partly filled; the error is recorded and false is returned.
        /// </summary>
        public bool SetUploadTableColumns(string DeviceID, [MarshalAs(UnmanagedType.IDispatch)] Object UploadTableColumnsList)
        {
            ResetLastError();
            try
            {
                int count = Convert.ToInt32(InvokeExternalMethod(UploadTableColumnsList, "РазмерСписка"));
                uploadTableColumns = new string[count];
                for (int i = 0; i < count; i++)
                {
                    string val = InvokeExternalMethod(UploadTableColumnsList, "ПолучитьЗначение", i + 1) as string;
                    uploadTableColumns[i] = val;
                }
            }
            catch (Exception ex)
            {
                SetLastError("Ошибка при получении списка колонок. ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches each new pack to an existing one by Id and adds it when there is no match. When
        /// both packs have barcodes, new '|'-separated barcodes not already present are appended,
        /// e.g. "111|222" plus "222|333" gives "111|222|333", and the existing pack's other data is
        /// kept. If either barcode is empty, the existing pack is replaced by the new one.
        /// </summary>
        private void MergePacks(Product prevProd, Product product)
        {
            foreach (Packing pack in product.Packings)
            {
                Packing prevPack = prevProd.Packings.FindById(pack.Id, true);
                if (prevPack == null)
                    prevProd.Packings.Add(pack);
                else
                {
                    if (!string.IsNullOrEmpty(prevPack.Barcode))
                    {
                        // The existing list is split once, before any appends, and each new
                        // barcode is compared against this snapshot.
                        string[] barcodes = prevPack.Barcode.Split('|');
                        
                        if (!string.IsNullOrEmpty(pack.Barcode))
                        {
                            string[] currBarcodes = pack.Barcode.Split('|');
                            foreach (string currBarcode in currBarcodes)
                            {
                                bool found = false;
                                foreach (string barcode in barcodes)
                                {
                                    if (barcode == currBarcode)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                    prevPack.Barcode = prevPack.Barcode + "|" + currBarcode;
                            }
                        }
                        else
                        {
                            prevProd.Packings.Remove(prevPack);
                            prevProd.Packings.Add(pack);
                        }
                    }
                    else
                    {
                        prevProd.Packings.Remove(prevPack);
                        prevProd.Packings.Add(pack);
                    }
                }
            }
        }

        /// <summary>
        /// Modifies and returns prevProducts. Products are matched by Id when useGoodsCode is set,
        /// otherwise by name, using only the first name match. A match either has its packs merged
        /// or is replaced by the new product; unmatched products are added.
        /// </summary>
        private ProductCollection MergeProductBooks(ProductCollection prevProducts, ProductCollection newProducts, bool useGoodsCode, bool mergePacks)
        {
            foreach (Product product in newProducts)
            {
                if (useGoodsCode)
                {
                    Product prevProd = prevProducts.FindById(product.Id);
                    if (prevProd == null)
                        prevProducts.Add(product);
                    else
                    {
                        if (mergePacks)
                            MergePacks(prevProd, product);
                        else
                        {
                            prevProducts.Remove(prevProd);
                            prevProducts.Add(product);
                        }
                    }
                }
                else
                {
                    ProductCollection prevProds = prevProducts.FindByName(product.Name);
                    if (prevProds.Count == 0)
                        prevProducts.Add(product);
                    else
                    {
                        Product prevProd = prevProds[0];
                        if (mergePacks)
                            MergePacks(prevProd, product);
                        else
                        {
                            prevProducts.Remove(prevProd);
                            prevProducts.Add(product);
                        }
                    }
                }
            }
            return prevProducts;
        }

        /// <summary>
        /// Removes empty segments from a '|'-separated list, e.g. "|123||456|" becomes "123|456"
        /// and "||" becomes "". The argument must not be null, since Split is called on it
        /// directly.
        /// </summary>
        private string PrepareBarcode(string barcode)
        {
            string[] arr = barcode.Split(new char[] { '|' });
            bool allEmpty = true;
            string result = "";
            for (int i = 0; i < arr.Length; i++)
            {
                string item = arr[i];
                if (item == String.Empty) continue;
                allEmpty = false;
                if (!String.IsNullOrEmpty(result))
                    result += "|";
                result += item;
            }
            if (allEmpty) barcode = "";
            else barcode = result;
            return barcode;
        }
    }
}
