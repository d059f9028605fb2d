/*
 * Feeds label data to a printing component and a barcode component that are loaded at run time,
 * and manages files on a terminal that is connected on demand. Each label entry point first
 * converts its input into a list of field-name-to-value dictionaries, with one entry per copy to
 * print. It then hands that list to CallPrintUtilityObject, which calls PrintLabels on a single
 * shared instance created by GetPrintUtilityObject. That instance and the barcode objects come
 * from assemblies found by ResolveAssembly, which looks in the driver's own folder first. The
 * static assembly and instance fields are filled on first use and reused afterwards. The terminal
 * file methods connect when needed, record failures with SetLastError instead of throwing, and
 * close the connection after each call unless workWithServer is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Alnotor.Common;
using Alnotor.Warehouse;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace Alnotor.InventoryChecking
{
    public partial class TerminalConnector : BusinessObject
    {
        #region Печать

        /// <summary>
        /// метод печати этикеток.
        /// </summary>
        /// <param name="templateName">имя шаблона этикетки</param>
        /// <param name="InventoryTable">таблица с данными для печати этикеток</param>
        /// <param name="preview">true - только предпросмотр, не печатать</param>
        /// <returns>true если печать выполнилась успешно</returns>
        public bool PrintLabelsExt(string templateName, [MarshalAs(UnmanagedType.IDispatch)] object InventoryTable, bool preview)
        {
            try
            {
                // The external table is read through late-bound calls; the "v8" object model uses
                // a column collection and 0-based row access, while any other version value uses
                // row and column counts with 1-based cells.
                if (oneCVersion == "v8")
                {
                    // Any failure in these late-bound calls goes to the outer catch, so the method
                    // records the error and returns false without printing anything.
                    int countRecords = Convert.ToInt32(InvokeExternalMethod(InventoryTable, "Количество", new object[] { }));
                    object columns = InvokeExternalMethod(InventoryTable, "Колонки", new object[] { });
                    int countFields = Convert.ToInt32(InvokeExternalMethod(columns, "Количество", new object[] { }));
                    var records = new List<Dictionary<string, object>>(countRecords);
                    for (int j = 0; j < countRecords; j++)
                    {
                        object values = InvokeExternalMethod(InventoryTable, "Получить", new object[] { j });
                        var record = new Dictionary<string, object>(countFields);
                        for (int i = 0; i < countFields; i++)
                        {
                            // The column object and its name are fetched again for every row, so
                            // the cost is one extra pair of external calls per cell.
                            object column = InvokeExternalMethod(columns, "Получить", new object[] { i });
                            string fieldName = Convert.ToString(InvokeExternalMethod(column, "Имя", new object[] { }));
                            object fieldValue = InvokeExternalMethod(values, "Получить", new object[] { i });
                            // Dictionary.Add throws on a repeated column name, which ends the
                            // whole print through the outer catch.
                            record.Add(fieldName, fieldValue);
                        }
                        try
                        {
                            // The copy count is read as a member of the row object; if that member
                            // is absent or not numeric, the empty catch ignores it and the row is
                            // printed once.
                            int repeatRecords = Convert.ToInt32(InvokeExternalMethod(values, "ЧислоКопийЭтикеток", new object[] { }));
                            // This loop adds count minus one references and the Add after it adds
                            // the last, so a count of 3 gives three entries, while 0, 1 or a
                            // negative count gives one.
                            for (int repIdx = 0; repIdx < repeatRecords - 1; repIdx++)
                                records.Add(record);
                        }
                        catch { }
                        // The same dictionary instance is added for every copy, so all copies
                        // share one set of values.
                        records.Add(record);
                    }

                    return CallPrintUtilityObject("PrintLabels", new object[] { templateName, records, preview });
                }
                else
                {
                    // In this model rows and columns are counted directly and cells are addressed
                    // by row and column number, both starting at 1, hence the j + 1 and i + 1.
                    int countRecords = Convert.ToInt32(InvokeExternalMethod(InventoryTable, "КоличествоСтрок", new object[] { }));
                    int countFields = Convert.ToInt32(InvokeExternalMethod(InventoryTable, "КоличествоКолонок", new object[] { }));
                    var records = new List<Dictionary<string, object>>(countRecords);
                    for (int j = 0; j < countRecords; j++)
                    {
                        var record = new Dictionary<string, object>(countFields);
                        for (int i = 0; i < countFields; i++)
                        {
                            object fieldValue = InvokeExternalMethod(InventoryTable, "ПолучитьЗначение", new object[] { j + 1, i + 1 });
                            // The value returned for the column's parameters is converted to a
                            // string and used as the field name.
                            string fieldName = Convert.ToString(InvokeExternalMethod(InventoryTable, "ПолучитьПараметрыКолонки", new object[] { i + 1 }));
                            // The copy count is found while the record is still being filled. The
                            // extra references added here are the same dictionary that receives
                            // the remaining fields later, so every copy ends up complete.
                            if (fieldName == "ЧислоКопийЭтикеток")
                            {
                                try
                                {
                                    // A value that cannot be converted to an integer is ignored
                                    // and the row is printed once; a count of 4 adds three
                                    // references here plus one after the column loop.
                                    int repeatRecords = Convert.ToInt32(fieldValue);
                                    for (int repIdx = 0; repIdx < repeatRecords - 1; repIdx++)
                                        records.Add(record);
                                }
                                catch { }
                            }
                            record.Add(fieldName, fieldValue);
                        }
                        records.Add(record);
                    }

                    return CallPrintUtilityObject("PrintLabels", new object[] { templateName, records, preview });
                }
            }
            catch (Exception ex)
            {
                // The exception is stored rather than rethrown, so a caller only sees false and
                // has to read the stored error.
                SetLastError(ex);
                return false;
            }
        }

        /// <summary>
        /// метод печати этикеток.
        /// </summary>
        /// <param name="InventoryTable">таблица с данными для печати этикеток</param>
        /// <param name="preview">true - только предпросмотр, не печатать</param>
        /// <returns>true если печать выполнилась успешно</returns>
        public bool PrintLabelsFromRows(RowCollection InventoryTable, bool preview)
        {
            // Uses the InventoryLabelFileName template; all other behaviour is that of
            // PrintLabelsFromRowsExt.
            return PrintLabelsFromRowsExt(InventoryLabelFileName, InventoryTable, preview);
        }

        /// <summary>
        /// Prints labels from an in-process RowCollection, building the same list of per-copy
        /// dictionaries as PrintLabelsExt but reading fields directly instead of through late-bound
        /// calls.
        /// </summary>
        public bool PrintLabelsFromRowsExt(string templateName, RowCollection InventoryTable, bool preview)
        {
            try
            {
                int countRecords = InventoryTable.Count;
                // An empty collection counts as success, and the printing assembly is then never
                // loaded or called.
                if (countRecords == 0)
                    return true;
                else
                {
                    var records = new List<Dictionary<string, object>>(countRecords);
                    for (int j = 0; j < countRecords; j++)
                    {
                        Row row = InventoryTable[j];
                        int fieldsCount = row.Fields.Count;
                        var record = new Dictionary<string, object>(fieldsCount);
                        for (int i = 0; i < fieldsCount; i++)
                        {
                            object fieldValue = row.Fields[i].Value;
                            string fieldName = row.Fields[i].FieldName;
                            record.Add(fieldName, fieldValue);
                        }

                        //=========================== Изменение 1.3.2 =========================================//
                        //===== Проверяем - если в полях есть Количество копий еттикеток, копируем эти записи ======//                        
                        try
                        {
                            // The copy count is read by field name; if the field is missing or its
                            // conversion fails, the empty catch leaves the row printed once. A
                            // count of 2 adds one extra reference here, and the Add below adds the
                            // second.
                            int repeatRecords = Convert.ToInt32(row.Fields["ЧислоКопийЭтикеток"]);
                            for (int repIdx = 0; repIdx < repeatRecords - 1; repIdx++)
                                records.Add(record);
                        }
                        catch { }
                        //=====================================================================================//

                        records.Add(record);
                    }

                    // Each copy in the list is the same dictionary instance, so the printing side
                    // receives one entry per label to print.
                    return CallPrintUtilityObject("PrintLabels", new object[] { templateName, records, preview });
                }
            }
            catch (Exception ex)
            {
                SetLastError(ex);
                return false;
            }
        }

        /// <summary>
        /// Вызывает метод печати этикеток во всех версиях 
        /// </summary>
        /// <param name="methodName">наименование метода печати (напр. PrintLabels)</param>
        /// <param name="args">лист с параметрами вызова метода (напр. таблица с данными для печати и true)</param>
        /// <returns>true если вызов выполнился успешно</returns>
        public bool CallPrintUtilityObject(string methodName, params object[] args)
        {
            // Returns true whenever the call completes without an exception; any value the called
            // method returns is discarded.
            try
            {
                //-------- вызов печатного метода печати --------//
                object obj = GetPrintUtilityObject();
                // Getting the shared instance may load the printing assembly and check the
                // installed framework on the first call, and each failure there is turned into
                // false below.
                InvokeMethod(obj, methodName, args); // вызов метода печати PrintUtility.PrintLabels(...)
                //------------------------------------------------//
                return true;
            }
            catch (TargetInvocationException exc)
            {
                // Reflection wraps exceptions thrown inside the called method, so the inner
                // exception is stored in order to keep the actual printing error.
                SetLastError(exc.InnerException);
                return false;
            }
            catch (Exception exc)
            {
                SetLastError(exc);
                return false;
            }
        }

        /// <summary>
        /// Returns the printing assembly, loading it on first use and keeping it in a static field
        /// for later calls.
        /// </summary>
        private static Assembly GetPrintUtilityAssembly()
        {
            // The framework check reads the registry on every call, even when the assembly is
            // already cached. A missing key, or an SP value below 1, stops printing with a
            // KnownException.
            var dotNetVersion = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5");
            if (dotNetVersion == null || Convert.ToInt32(dotNetVersion.GetValue("SP")) < 1) 
                throw new KnownException("Microsoft .Net Framework 3.5 SP1 не установлен!  Печать этикеток возможно только после установки Microsoft .Net Framework 3.5 SP1 (http://www.microsoft.com/downloads/details.aspx?familyid=D0E5DEA7-AC26-4AD7-B68C-FE5076BBA986&displaylang=ru).");

            if (printingAssembly != null)
                return printingAssembly;
            // The resolve handler is attached before loading, so that assemblies the printing
            // library references can also be found in the driver folder.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            printingAssembly = ResolveAssembly(new AssemblyName(PrintUnilityAssemblyName));          
            return printingAssembly;
        }

        /// <summary>
        /// Same check and caching as GetPrintUtilityAssembly, but for the reporting assembly that
        /// contains the barcode types.
        /// </summary>
        private static Assembly GetReportingAssembly()
        {
            var dotNetVersion = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5");
            if (dotNetVersion == null || Convert.ToInt32(dotNetVersion.GetValue("SP")) < 1)
                throw new KnownException("Microsoft .Net Framework 3.5 SP1 не установлен!  Печать этикеток возможно только после установки Microsoft .Net Framework 3.5 SP1 (http://www.microsoft.com/downloads/details.aspx?familyid=D0E5DEA7-AC26-4AD7-B68C-FE5076BBA986&displaylang=ru).");

            if (reportingAssembly != null)
                return reportingAssembly;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            reportingAssembly = ResolveAssembly(new AssemblyName("Alnotor.Reporting"));
            return reportingAssembly;
        }

        /// <summary>
        /// Handles assembly requests the runtime cannot satisfy on its own, caching each answer by
        /// full name in resolvedAssemblies.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // A name that is already in the cache returns its stored result, including a null
                // stored for a failed or unfinished lookup.
                if (resolvedAssemblies.ContainsKey(args.Name))
                    return resolvedAssemblies[args.Name];

                // A null placeholder is stored first, so if the lookup below triggers another
                // request for the same name, that request returns null instead of recursing
                // without end.
                resolvedAssemblies[args.Name] = null; // prevent loop
                // Any exception here, including the KnownException for a missing file, is
                // swallowed and the runtime receives null. The placeholder then stays null for
                // that name.
                var result = ResolveAssembly(new AssemblyName(args.Name));
                resolvedAssemblies[args.Name] = result;
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Loads an assembly by simple name, looking first for name + ".dll" next to the assembly
        /// that holds TerminalConnector.
        /// </summary>
        private static Assembly ResolveAssembly(AssemblyName assemblyName)
        {
            // ищем сборку в папке дравера 
            //  обычно это: C:\Documents and Settings\All Users\Application Data\1C\1Cv81\mscf\Add-in\TerminalConnector\v8.x32\ 
            // или если в РИБ-е: USERPROF\1C\1CEStart\1C\1Cv82\Add-in\TerminalConnector\v8.x32
            string driverFolder = Path.GetDirectoryName(typeof(TerminalConnector).Assembly.CodeBase);
            // The directory is taken from CodeBase, a URI, so it can begin with a file prefix;
            // that prefix is cut off to leave a plain path, and otherwise the text is used as it
            // is.
            if (driverFolder.StartsWith(@"file:\"))
                driverFolder = driverFolder.Substring(@"file:\".Length);
            string libFile = Path.Combine(driverFolder, assemblyName.Name + ".dll");
            Assembly lib = null;
            // LoadFile loads that exact file, so a DLL in the driver folder is used before
            // anything found by the normal probing below.
            if (File.Exists(libFile))
                lib = Assembly.LoadFile(libFile);
            else
            {
                // ищем библиотеку в GAC, если её не оказалось в папке библиотеки
                try
                {
                    // Only a FileNotFoundException is converted below; other load errors propagate
                    // to the caller unchanged.
                    lib = Assembly.Load(assemblyName);
                }
                catch (FileNotFoundException)
                {
                    // The message names the expected file and the driver folder that was searched,
                    // rather than the runtime's own probing details.
                    throw new KnownException(string.Format("Не найден файл '{0}' в папке '{1}'.  Проверьте состав установки драйвера, возможно его придется переустановить.", Path.GetFileName(libFile), Path.GetDirectoryName(libFile)));    
                }
            }
            return lib;
        }

        /// <summary>
        /// Resolves each assembly referenced by the given one through ResolveAssembly and discards
        /// the loaded results, so any missing reference raises its exception here.
        /// </summary>
        private static void LoadReferences(Assembly assembly)
        {
            var refs = assembly.GetReferencedAssemblies();
            foreach (var item in refs)
                ResolveAssembly(item);
        }

        /// <summary>
        /// синглтон, по требованию создаётся один экземпляр класса Alnotor.InventoryChecking.PrintUtility из печатной сборки 
        /// </summary>
        /// <returns>экземпляр класса печати</returns>
        public static object GetPrintUtilityObject()
        {
            // The instance is static, so every TerminalConnector shares one printing object,
            // created only on the first call that succeeds.
            if (printUtilityObject != null)
                return printUtilityObject;

            Assembly printUtilityAssembly = GetPrintUtilityAssembly();
            if (printUtilityAssembly == null)
                throw new KnownException("Не найдена сборка Alnotor.InventoryChecking.TerminalConnector_Printing");

            // The type is looked up by the name in PrintUtilityClassName; a missing type becomes a
            // KnownException that names the assembly.
            Type printUtilityType = printUtilityAssembly.GetType(PrintUtilityClassName);
            if (printUtilityType == null)
                throw new KnownException("Тип 'Alnotor.InventoryChecking.PrintUtility' не найден в сборке " + printUtilityAssembly.FullName);

            // The printing object is given a working folder, normally the driver's application
            // data folder.
            string printingDir = GetDriverAppDataFolder();
            // If that folder does not exist, the folder of the driver assembly is used when its
            // path carries the file prefix; otherwise the missing folder is passed on unchanged.
            if (!Directory.Exists(printingDir))
            {
                // попытка разрешить путь ко временной папке драйвера, при работе внутри РИБ-ы, когда папки добавлений перенесены в каталоги профилей пользователей
                string driverFolder = Path.GetDirectoryName(typeof(TerminalConnector).Assembly.CodeBase);
                if (driverFolder.StartsWith(@"file:\"))
                    printingDir = driverFolder.Substring(@"file:\".Length);
            }

            // The constructor is chosen to match a single string argument, the working folder.
            printUtilityObject = Activator.CreateInstance(printUtilityType, new object[] { printingDir });
            return printUtilityObject;
        }

        /// <summary>
        /// вызывает метод объекта методами отражения (нужно для вызова методов из внешних библиотек, без ссылок на эти библиотеки)  
        /// </summary>
        /// <param name="obj">экземпляр класса</param>
        /// <param name="methodName">имя метода</param>
        /// <param name="args">параметры метода</param>
        /// <returns>результат вызова метода</returns>
        public static object InvokeMethod(object obj, string methodName, params object[] args)
        {
            // Only public instance methods are matched. Exceptions thrown by the called method
            // come back wrapped in TargetInvocationException, and a null obj throws at GetType.
            return obj.GetType().InvokeMember(methodName,
                  BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
                  null,
                  obj,
                  args);
        }
        #endregion

        // Ручное управление терминалами
        #region ZTerminal

        /// <summary>
        /// Отправка файла на терминал.
        /// </summary>
        /// <param name="localFileName">Полный путь</param>
        /// <param name="deviceFileName">Имя файла на терминале</param>
        /// <param name="overwrite">Перезаписывать, если файл на терминале существует</param>
        /// <returns>Успех/неудача</returns>
        public bool CopyFileToDevice(string localFileName, string deviceFileName, bool overwrite)
        {
            try
            {
                // The previous error is cleared first, so after a false result the stored error
                // belongs to this call.
                ResetLastError();
                // A connection is opened only when there is none or it has dropped; with
                // workWithServer set it then stays open between calls.
                if (terminal == null || !terminal.Connected)
                    Connect();

                // Licence checking runs after connecting, and a failure goes to the catch below
                // like any other error.
                CheckCommonLicense();
                // In demo mode without a server, the size of the named file on the device is
                // checked and anything over 1024 bytes is refused before copying.
                if (!workWithServer && demo)
                {
                    long length = terminal.GetDeviceFileSize(deviceFileName);
                    if (length > 1024)
                    {
                        SetLastError("Демо версия может копировать файлы не более 1024 байта", null);
                        return false;
                    }
                }

                terminal.CopyFileToDevice(localFileName, deviceFileName, overwrite);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure drops the connection, so the next call starts with a fresh Connect.
                CloseTerminalConnection();
                SetLastError("Ошибка копирования файла на терминал. ", ex);
                return false;
            }

        }

        /// <summary>
        /// Получение файла с терминала
        /// </summary>
        /// <param name="deviceFileName">Имя файла на терминале</param>
        /// <param name="localFileName">Локальное имя для загрузки</param>
        /// <param name="overwrite">Перезаписывать, если локальный файл существует</param>
        /// <returns>Успех/неудача</returns>
        public bool CopyFileFromDevice(string deviceFileName, string localFileName, bool overwrite)
        {
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected)
                    Connect();

                CheckCommonLicense();
                if (!workWithServer && demo)
                {
                    long length = terminal.GetDeviceFileSize(deviceFileName);
                    if (length > 1024)
                    {
                        SetLastError("Демо версия может копировать файлы не более 1024 байта", null);
                        return false;
                    }
                }
                // The local name is passed first, then the device name, which matches the order
                // the terminal method takes.
                terminal.CopyFileFromDevice(localFileName, deviceFileName, overwrite);

                return true;
            }
            catch (Exception ex)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка копирования файла с терминала. ", ex);
                return false;
            }
            finally
            {
                // Without a server the connection lasts for this one call, and it is closed
                // whether the copy succeeded, failed or was refused.
                if (!workWithServer)
                    CloseTerminalConnection();
            }

        }

        /// <summary>
        /// Удаление файла с терминала
        /// </summary>
        /// <param name="deviceFileName">Имя файла на терминале</param>
        /// <returns>Успех/неудача</returns>
        public bool DeleteDeviceFile(string deviceFileName)
        {
            // Same connect, record-error and close pattern as CopyFileFromDevice, but without a
            // licence or demo size check.
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected)
                    Connect();

                terminal.DeleteDeviceFile(deviceFileName);
                return true;
            }
            catch (Exception ex)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка удаления файла. ", ex);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }

        }

        /// <summary>
        /// Проверка наличия файла на терминале
        /// </summary>
        /// <param name="deviceFileName">Имя файла на терминале</param>
        /// <returns>  0 - файл не найден или ошибка
        ///            1 - файл найден</returns>
        public int DeviceFileExists(string deviceFileName)
        {
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected)
                    Connect();

                // A 0 result means either that the file is absent or that the check failed; only
                // the error stored by SetLastError tells the two apart.
                bool isExists = terminal.DeviceFileExists(deviceFileName);
                if (isExists)
                    return 1;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка проверки наличия файла. ", ex);
                // Errors are reported as 0, the same value as "not found", so callers working only
                // with integers cannot see failures.
                return 0;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }

        }
        #endregion

        // штрихкоды 
        #region Barcodes
        public bool GetEan13ShortBarcodePrefixMode()
        {
            // The barcode object is created once through reflection and kept for later calls.
            if (ean13Barcode == null)
                ean13Barcode = GetEan13Barcode();
            // AddPrefixToShortBarcode is a public static property, so it is read with a null
            // target; the cached instance serves only to supply its type.
            return (bool)ean13Barcode.GetType().InvokeMember("AddPrefixToShortBarcode",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty, null, null, null);
        }
        public void SetEan13ShortBarcodePrefixMode(bool usePrefix)
        {
            if (ean13Barcode == null)
                ean13Barcode = GetEan13Barcode();
            // Setting the static property changes the mode for every user of that type in the
            // process, not only for this connector.
            ean13Barcode.GetType().InvokeMember("AddPrefixToShortBarcode",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.SetProperty, null, null, new object[] { usePrefix });
        }

        /// <summary>
        /// Creates an Ean13 instance from the reporting assembly with its parameterless
        /// constructor, failing with a KnownException if the assembly or type cannot be found.
        /// </summary>
        private object GetEan13Barcode()
        {
            Assembly reporting = GetReportingAssembly();
            if (reporting == null)
                throw new KnownException("Не найдена сборка Alnotor.Reporting");

            Type type = reporting.GetType("Alnotor.Barcoding.Ean13");
            if (type == null)
                throw new KnownException("Тип 'Alnotor.Barcoding.Ean13' не найден в сборке " + reporting.FullName);

            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Same as the Ean13 factory, but for the Code39 type.
        /// </summary>
        private object GetCode39Barcode()
        {
            Assembly reporting = GetReportingAssembly();
            if (reporting == null)
                throw new KnownException("Не найдена сборка Alnotor.Reporting");

            Type type = reporting.GetType("Alnotor.Barcoding.Code39");
            if (type == null)
                throw new KnownException("Тип 'Alnotor.Barcoding.Code39' не найден в сборке " + reporting.FullName);

            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Passes the data to the barcode's GetBarcodeRealData method; the result is returned as a
        /// string, or null if the method returns some other type.
        /// </summary>
        public string GetEan13Barcode(string data)
        {
            if (ean13Barcode == null)
                ean13Barcode = GetEan13Barcode();

            return ean13Barcode.GetType().InvokeMember("GetBarcodeRealData",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
                null, ean13Barcode, new object[] { data }) as string;
        }

        /// <summary>
        /// Same late-bound call as for EAN-13, using the cached Code39 instance.
        /// </summary>
        public string GetCode39Barcode(string data)
        {
            if (code39Barcode == null)
                code39Barcode = GetCode39Barcode();

            return code39Barcode.GetType().InvokeMember("GetBarcodeRealData",
              BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
              null, code39Barcode, new object[] { data }) as string;
        }
        #endregion

        /// <summary>
        /// Orders documents so that finished ones come first, and within each group puts newer
        /// CreateDate values first, because y is compared with x.
        /// </summary>
        internal class DocumentsComparer : IComparer
        {
            public DocumentsComparer() { }
            #region Члены IComparer
            public int Compare(object x, object y)
            {
                Document x1 = x as Document;
                Document y1 = y as Document;

                // Both arguments must be Document instances; anything else becomes null and the
                // Finished access throws. For example, two finished documents created on days 5
                // and 7 compare as 1 for (day 5, day 7), so the day-7 document sorts first.
                if (x1.Finished && !y1.Finished)
                    return -1;
                else if (!x1.Finished && y1.Finished)
                    return 1;
                else
                    return y1.CreateDate.CompareTo(x1.CreateDate);
            }
            #endregion
        }

        /// <summary>
        /// Applies the same order as DocumentsComparer to DocumentDescription objects: finished
        /// first, then newest CreateDate first.
        /// </summary>
        internal class DocumentDescriptionComparer : IComparer
        {
            public DocumentDescriptionComparer() { }
            #region Члены IComparer
            public int Compare(object x, object y)
            {
                DocumentDescription x1 = x as DocumentDescription;
                DocumentDescription y1 = y as DocumentDescription;

                if (x1.Finished && !y1.Finished)
                    return -1;
                else if (!x1.Finished && y1.Finished)
                    return 1;
                else
                    return y1.CreateDate.CompareTo(x1.CreateDate);
            }
            #endregion
        }
    }
}
