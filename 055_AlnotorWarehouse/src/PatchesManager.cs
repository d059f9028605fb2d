/*
 * Keeps a folder of numbered zip patches for each SQLite table, built from the table's dirty-page
 * log, so a device holding an older copy can catch up without the whole file. Each file is named
 * counter_version_length.zip. The newest is an empty placeholder at the table's current change
 * counter, and each older file holds the pages changed between its counter and the next file's.
 * CreatePatch writes the logged dirty pages into the placeholder, adds a new placeholder and
 * prunes old patches; AddPatchesToZip then picks the chain that starts at a device's counter. All
 * folder changes for one table go through that table's reader-writer lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.SQLite;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse
{
    public static class PatchesManager
    {
        
        /// <summary>
        /// Held only around patch-folder creation and access to the lock dictionary, never while
        /// waiting on a table lock.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// One lock per table name, created on first use; the shown code never removes entries.
        /// </summary>
        private static Dictionary<string, ReadWriteObjectLock> tablePatchesLocks = new Dictionary<string, ReadWriteObjectLock>();

        /// <summary>
        /// Creates the first placeholder for a table whose folder has no patches, so later
        /// CreatePatch calls have a starting counter; failures are only logged.
        /// </summary>
        public static void InitPatches(DocumentTableInfo tableInfo)
        {
            // && binds tighter than ||, so this skips null, non-SQL and local-only tables, and
            // server or ERP tables unless they are also on the device side. The same filter guards
            // every entry point and GetPatchesUnsafe.
            if (tableInfo == null || !tableInfo.IsSQLTable || tableInfo.OnlyLocal || (tableInfo.ServerTable || tableInfo.ErpSide) && !tableInfo.DeviceSide)
                return;

            try
            {
                var mainBaseDir = BaseRuntimeContext.Current.AppInstance.Folders.MainPatchesFolder;
                var tablePatchesFolder = Path.Combine(mainBaseDir, tableInfo.Name);
                ReadWriteObjectLock tabelPatchesLock = GetLock(tableInfo.Name);
                lock (lockObject)
                {
                    FolderInfo.CreateDirWithFullRights(tablePatchesFolder);
                }
                // A read lock is enough for the usual case where patches already exist; creation
                // takes the write lock further down.
                tabelPatchesLock.AcquireRead();
                try
                {
                    string[] files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                    if (files.Length > 0)
                        return;
                }
                finally
                {
                    tabelPatchesLock.ReleaseRead();
                }
                var tablePath = tableInfo.GetTableFileName();
                // Without the table file there is no counter to name the placeholder, so nothing
                // is created.
                if (!File.Exists(tablePath))
                    return;
                // нет патчей, надо создать нулевой

                using (var tblFile = SQLiteFile.GetEnvironmentTableFileByFileName(tablePath, tableInfo,
                                  SQLiteFile.OpenType.ReadOnly))
                {
                    var tableVersion = SQLiteTableCommon.GetSQLiteTableVersion(tableInfo.Name, () => tblFile.EnvironmentTable.Version.ToString());
                    var tableCounter = ReadSqliteTableCounter(tablePath);
                    tabelPatchesLock.AcquireWrite();
                    try
                    {
                        // The listing is repeated under the write lock because another thread may
                        // have created patches after the read lock was released.
                        string[] files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                        if (files.Length == 0)
                        {
                            // The file list is empty here, so only the stale -pdiff log is removed
                            // and a placeholder at the current counter is written.
                            CleanUpAndCreateZeroFileUnsafe(tablePath, tablePatchesFolder, files, tableCounter, tableVersion);
                            return;
                        }
                    }
                    finally
                    {
                        tabelPatchesLock.ReleaseWrite();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write($"Не удалось инициализировать патчи к таблице {tableInfo?.Name} {e}", Log.LogType.Warning);
            }
        }

        /// <summary>
        /// Removes all patches and the page-diff log of a table. Unlike the other entry points it
        /// catches nothing, so I/O failures reach the caller. When no patches exist, it returns
        /// without touching the -pdiff file.
        /// </summary>
        public static void DeletePatches(DocumentTableInfo tableInfo)
        {            
            if (tableInfo == null || !tableInfo.IsSQLTable || tableInfo.OnlyLocal || (tableInfo.ServerTable || tableInfo.ErpSide) && !tableInfo.DeviceSide)
                return;

            var mainBaseDir = BaseRuntimeContext.Current.AppInstance.Folders.MainPatchesFolder;
            var tablePath = tableInfo.GetTableFileName();
            var tablePatchesFolder = Path.Combine(mainBaseDir, tableInfo.Name);
            ReadWriteObjectLock tabelPatchesLock = GetLock(tableInfo.Name);
            lock (lockObject)
            {
                FolderInfo.CreateDirWithFullRights(tablePatchesFolder);
            }
            using (var tblFile = SQLiteFile.GetEnvironmentTableFileByFileName(tablePath, tableInfo,
                             SQLiteFile.OpenType.ReadOnly))
            {
                tabelPatchesLock.AcquireWrite();
                try
                {
                    string[] files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                    if (files.Length == 0)
                        return;
                    for (int i = 0; i < files.Length; i++)
                    {
                        File.Delete(files[i]);
                    }
                    var pDiffName = tablePath + PageDiffExtension;
                    File.Delete(pDiffName);
                }
                finally
                {
                    tabelPatchesLock.ReleaseWrite();
                }
            }
        }

        /// <summary>
        /// Brings the patch chain up to the table's current state. If the last patch already
        /// carries the table's version, a call without force does nothing, and a forced call does
        /// nothing when the counters also match. Failures are logged, not thrown.
        /// </summary>
        public static void CreatePatch(DocumentTableInfo tableInfo, bool force)
        {
            if (tableInfo == null || !tableInfo.IsSQLTable || tableInfo.OnlyLocal || (tableInfo.ServerTable || tableInfo.ErpSide) && !tableInfo.DeviceSide)
                return;
            try
            {
                var mainBaseDir = BaseRuntimeContext.Current.AppInstance.Folders.MainPatchesFolder;
                var tablePath = tableInfo.GetTableFileName();
                var tablePatchesFolder = Path.Combine(mainBaseDir, tableInfo.Name);
                ReadWriteObjectLock tabelPatchesLock = GetLock(tableInfo.Name);
                lock (lockObject)
                {
                    FolderInfo.CreateDirWithFullRights(tablePatchesFolder);
                }
                // Не доверяем информации в таблицах. Она может меняться в обход сишных триггеров
                using (var tblFile = SQLiteFile.GetEnvironmentTableFileByFileName(tablePath, tableInfo,
                                SQLiteFile.OpenType.ReadOnly))
                {
                    var tableVersion = SQLiteTableCommon.GetSQLiteTableVersion(tableInfo.Name, () =>tblFile.EnvironmentTable.Version.ToString());
                    int tableCounter = ReadSqliteTableCounter(tablePath);

                    tabelPatchesLock.AcquireRead();
                    string[] files;
                    try
                    {
                        
                        // Only the newest file is parsed here, because its counter and version
                        // describe where the chain currently ends.
                        files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                        if (files.Length > 0)
                        {
                            Tuple<int, string, long> fileNameParts = ParsePatchFileName(files.Last());
                            if (fileNameParts.Item2 == tableVersion)
                            {
                                if (!force)
                                    return;
                                if (fileNameParts.Item1 == tableCounter)
                                    return;
                            }
                        }
                    }
                    finally
                    {
                        tabelPatchesLock.ReleaseRead();
                    }
                    // Another thread may have changed the folder between the two locks, so the
                    // listing and the checks are repeated under the write lock.
                    tabelPatchesLock.AcquireWrite();
                    try
                    {
                        files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                        if (files.Length == 0)
                        {
                            CleanUpAndCreateZeroFileUnsafe(tablePath, tablePatchesFolder, files, tableCounter, tableVersion);
                            return;
                        }
                        Tuple<int, string, long> lastFileNameParts = ParsePatchFileName(files.Last());
                        if (lastFileNameParts.Item2 == tableVersion)
                        {
                            if (!force)
                                return;
                            if (lastFileNameParts.Item1 == tableCounter)
                                return;
                        }
                        int[] counters;
                        string[] tableVersionsFromNames;
                        ParsePatchFileNames(files, out counters, out tableVersionsFromNames);
                        // The chain cannot describe a table that is behind its last patch, so the
                        // chain is discarded and restarted at the table's counter.
                        if (tableCounter < counters.Last())
                        {
                            Log.Write($"Счетчик таблицы в патчах опережает табличную {tableInfo?.Name} {tableCounter} {counters.Last()}", Log.LogType.Warning);
                            CleanUpAndCreateZeroFileUnsafe(tablePath, tablePatchesFolder, files, tableCounter, tableVersion);
                            return;
                        }
                        // Matching counters with different versions mean the chain's end is not
                        // this table, so the chain is reset too.
                        if (tableCounter == counters.Last() && tableVersion != tableVersionsFromNames.Last())
                        {
                            Log.Write($"Версия в патчах не совпадает с версией таблицы  {tableInfo?.Name} {tableVersion} {tableVersionsFromNames.Last()}", Log.LogType.Warning);
                            CleanUpAndCreateZeroFileUnsafe(tablePath, tablePatchesFolder, files, tableCounter, tableVersion);
                            return;
                        }
                        long tableLength = new FileInfo(tablePath).Length;
                        // The last array element is passed by ref so the method can replace it
                        // with the new patch's name; the pruning below then sees the new length.
                        ECreateResult result = CreateZipPatchFileUnsafe(tablePath, ref files[files.Length - 1], counters.Last(), tableLength, force);
                        if (result == ECreateResult.TOO_SMALL)
                        {
                            // TOO_SMALL keeps both the placeholder and the -pdiff log, so pages
                            // accumulate until a later call.
                            return;
                        }
                        else if (result == ECreateResult.FAILED)
                        {
                            // FAILED means the pages since the last patch are unknown, so the
                            // chain restarts at the current counter.
                            CleanUpAndCreateZeroFileUnsafe(tablePath, tablePatchesFolder, files, tableCounter, tableVersion);
                            return;
                        }
                        // The new placeholder closes the range of the patch just written. A chain
                        // ending in 0000000010_v_0.zip with the table at 15 becomes
                        // 0000000010_v_<len>.zip and 0000000015_v_0.zip.
                        CreateZeroPatchUnsafe(tablePatchesFolder, tableCounter, tableVersion);
                        // The new placeholder is not in files, so pruning never deletes it.
                        DeleteOldPatchesUnsafe(files, tableLength);
                        DeleteOldTmpPatchesUnsafe(tablePatchesFolder);
                    }
                    finally
                    {
                        tabelPatchesLock.ReleaseWrite();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write($"Не удалось создать патч к таблице {tableInfo?.Name} {e}", Log.LogType.Warning);
            }
        }

        private static void CreateZeroPatchUnsafe(string tablePatchesFolder, int tableCounter, string tableVersion)
        {
            // The counter is padded to ten digits so sorting names orders files by counter; the
            // length part 0 marks an empty file. Counter 42 and version 7 give 0000000042_7_0.zip.
            var zeroEntry = Path.Combine(tablePatchesFolder, $"{tableCounter:0000000000}_{tableVersion}_{0}{ZipPatchExtension}");
            using (File.Create(zeroEntry)) { }
        }

        private static void DeleteOldPatchesUnsafe(string[] files, long tableLength)
        {
            // Lengths come from the file names, which hold binpatch sizes; a placeholder counts as
            // 0.
            long[] filesLength = GetPatchesLengthsUnsafe(files, realLength: true);
            long sumPatchesLength = filesLength.Sum();
            for (int i = 0; i < files.Length; i++)
            {
                // Walks from oldest to newest, with sumPatchesLength being file i plus all newer
                // files. A file is deleted if it is not among the last NMaxPatches or if that
                // total still reaches 90% of the table. For a 1000-byte table with lengths 500,
                // 300 and 200, the first file goes (1000 ≥ 900) and the others stay (500 and 200
                // are below 900).
                if (i < files.Length - NMaxPatches || sumPatchesLength >= tableLength * PatchToTableCoeff)
                    File.Delete(files[i]);
                sumPatchesLength -= filesLength[i];
            }
        }

        private static void DeleteOldTmpPatchesUnsafe(string tablePatchesFolder)
        {
            try
            {
                var allFiles = Directory.GetFiles(tablePatchesFolder, "*", SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
                for (int i = 0; i < allFiles.Length; i++)
                {
                    // Removes leftovers of interrupted patch writes: the "_" and ".temp" zip
                    // stages and raw .binpatch files. A failure is only logged because the patch
                    // itself is already complete.
                    if (allFiles[i].EndsWith("_") || allFiles[i].EndsWith(".temp") || allFiles[i].EndsWith(BinPatchExtension))
                        File.Delete(allFiles[i]);
                }
            }
            catch (Exception e)
            {
                Log.Write($"Не удалось удалить временные файлы в каталоге {tablePatchesFolder ?? ""} {e}", Log.LogType.Warning);
            }
        }

        /// <summary>
        /// Adds to zipFile the patches that move a device from fileCounter and version to the
        /// current table. Returns false when no usable chain exists or when the patches would total
        /// at least 90% of the table. Returns true with nothing added when the device is already
        /// current.
        /// </summary>
        public static bool AddPatchesToZip(ZipFile zipFile, string tablePath, int fileCounter, string version, bool doCompress)
        {
            var tableInfo = Alnotor.Warehouse.Environment.Instance.Tables.FindByPath(tablePath);
            ReadWriteObjectLock tabelPatchesLock = GetLock(tableInfo.Name);
            tabelPatchesLock.AcquireRead();
            try
            {
                string[] patches = GetPatchesUnsafe(tableInfo, fileCounter, version);
                if (patches == null)
                    return false;
                // With doCompress the lengths come from the names, which hold uncompressed sizes;
                // otherwise they are the zip sizes on disk. For a 1,000,000-byte table, patches
                // totalling 950,000 give false.
                long patchesLength = GetPatchesLengthsUnsafe(patches, doCompress).Sum();
                long tableLength = new FileInfo(tablePath).Length;
                if (patchesLength >= tableLength * PatchToTableCoeff)
                    return false;
                for (int i = 0; i < patches.Length; i++)
                {
                    int count = ParsePatchFileName(patches[i]).Item1;
                    // Each entry is named after the table file and the patch's starting counter;
                    // table file goods.db and counter 15 give goods.db_15.zip.
                    string nameInZip = $"{Path.GetFileName(tablePath)}_{count}{ZipPatchExtension}";
                    zipFile.NameTransform = new ZipRenameTransform(nameInZip);
                    // The patches are already zips, so they are stored without recompression.
                    zipFile.Add(patches[i], CompressionMethod.Stored);
                }
            }
            finally
            {
                tabelPatchesLock.ReleaseRead();
            }
            return true;
        }

        /// <summary>
        /// When realLength is set, reads the length encoded in each name; otherwise reads each
        /// file's size on disk.
        /// </summary>
        static long[] GetPatchesLengthsUnsafe(string[] patchesFileNames, bool realLength)
        {
            var ret = new long[patchesFileNames.Length];
            if (realLength)
            {
                for (int i = 0; i < patchesFileNames.Length; i++)
                {
                    ret[i] = PatchesManager.ParsePatchFileName(patchesFileNames[i]).Item3;
                }
            }
            else
            {
                for (int i = 0; i < patchesFileNames.Length; i++)
                {
                    var fi = new FileInfo(patchesFileNames[i]);
                    ret[i] = fi.Length;
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Returns the patches from the device's counter up to, but not including, the placeholder.
        /// Returns null when no consistent chain starts at that counter, and an empty array when
        /// the device is current.
        /// </summary>
        private static string[] GetPatchesUnsafe(DocumentTableInfo tableInfo, int tableCounter, string tableVersion)
        {
            if (tableInfo == null || !tableInfo.IsSQLTable || tableInfo.OnlyLocal || (tableInfo.ServerTable || tableInfo.ErpSide) && !tableInfo.DeviceSide)
                return null;

            var mainBaseDir = BaseRuntimeContext.Current.AppInstance.Folders.MainPatchesFolder;
            var tablePatchesFolder = Path.Combine(mainBaseDir, tableInfo.Name);
            if (!Directory.Exists(tablePatchesFolder))
                return null;
            var files = Directory.GetFiles(tablePatchesFolder, "*" + ZipPatchExtension, SearchOption.TopDirectoryOnly).OrderBy(v => v).ToArray();
            if (files.Length == 0)
                return null;
            int[] counters;
            string[] tableVersionsFromNames;
            ParsePatchFileNames(files, out counters, out tableVersionsFromNames);
            // A device older than the oldest kept patch cannot be reached by the chain.
            if (counters.First() > tableCounter)
                return null;
            if (counters.Last() < tableCounter)
            {
                Log.Write($"Счетчик таблицы устройстве не должен быть больше, чем на сервере {tableInfo?.Name} {tableCounter} {counters.Last()}", Log.LogType.Warning);
                return null;
            }
            if (counters.Last() == tableCounter && tableVersionsFromNames.Last() != tableVersion)
            {
                Log.Write($"Счетчик таблицы совпадает на устройстве, а версия нет {tableInfo?.Name} {tableVersion} {tableVersionsFromNames.Last()}", Log.LogType.Warning);
                return null;
            }
            var res = new List<string>(counters.Length);
            // An empty array, not null, makes AddPatchesToZip report success with nothing to send.
            if (counters.Last() == tableCounter)
                return new string[] { };
            // Finds the first counter past the device's; the file just before it must start
            // exactly at the device's counter. With counters 10, 15 and 22, device 15 gets
            // files[1] only, and device 12 gets null because counters[0] is 10. The placeholder is
            // never included because k stops before the last index.
            for (int i = 1; i < counters.Length; i++)
            {

                if (counters[i] > tableCounter)
                {
                    // The patch that starts at the device's counter must carry the device's
                    // version, or its pages do not apply.
                    if (tableVersionsFromNames[i - 1] != tableVersion)
                        return null;

                    if (counters[i - 1] != tableCounter)
                        return null;

                    for (int k = i - 1; k < counters.Length - 1; k++)
                        res.Add(files[k]);
                    break;
                }
            }
            
            return res.ToArray();
        }

        /// <summary>
        /// Resets a chain: deletes the listed patches, writes a placeholder at the current counter
        /// and deletes the -pdiff log so page tracking restarts there. Files not in the list, such
        /// as temp files, are left alone.
        /// </summary>
        private static void CleanUpAndCreateZeroFileUnsafe(string tablePath, string tablePatchesFolder, string[] files, int tableCounter, string tableVersion)
        {
            var pDiffName = tablePath + PageDiffExtension;
            for (int i = 0; i < files.Length; i++)
            {
                File.Delete(files[i]);
            }
            CreateZeroPatchUnsafe(tablePatchesFolder, tableCounter, tableVersion);
            File.Delete(pDiffName);
        }

        private static void ParsePatchFileNames(string[] patchFileNames, out int[] counters, out string[] versions)
        {
            counters = new int[patchFileNames.Length];
            versions = new string[patchFileNames.Length];
            for (int i = 0; i < patchFileNames.Length; i++)
            {
                // The extension is stripped before parsing; ParsePatchFileName strips it again.
                string patchFileNameWithoutExtension = Path.GetFileNameWithoutExtension(patchFileNames[i]);
                var parsed = ParsePatchFileName(patchFileNameWithoutExtension);
                counters[i] = parsed.Item1;
                versions[i] = parsed.Item2;
            }
        }

        public static Tuple<int, string, long> ParsePatchFileName(string patchFileName)
        {
            // The first part is the counter and the last is the length; all parts between are
            // rejoined so versions may contain underscores. 0000000017_1_2_4096.zip gives counter
            // 17, version 1_2 and length 4096.
            string patchFileNameWithoutExtension = Path.GetFileNameWithoutExtension(patchFileName);
            var parts = patchFileNameWithoutExtension.Split('_');
            var counter = Convert.ToInt32(parts[0]);
            var length = Convert.ToInt64(parts.Last());
            var version = parts[1];
            for (int i = 2; i < parts.Length - 1; i++)
            {
                version += "_" + parts[i];
            }
            return new Tuple<int,string,long>(counter, version, length);
        }

        /// <summary>
        /// Сформировать файл-патч  
        /// </summary>
        /// <param name="outputPath">Путь к последнему патчу, после создания заменяется путём к новому патчу</param>
        /// <returns>Результат создания патча</returns>
        private static ECreateResult CreateZipPatchFileUnsafe(string tablePath, ref string outputPath, int lastPatchCounter, long tableLength, bool force)
        {
            // Сбор всех обновленных с последнего патча страниц
            List<int> dirtyPageNumbers = GetDirtyPagesUnsafe(tablePath, lastPatchCounter);
            // A null page list means the log was unreadable or inconsistent, so the result is
            // FAILED.
            if (dirtyPageNumbers != null)
            {
                // Patch file filter from small delta files
                if (!force && dirtyPageNumbers.Count < NMinimumPagesInPatch)
                {
                    // Page 0 is always in the list, so without force a patch needs at least 99
                    // other changed pages.
                    return ECreateResult.TOO_SMALL;
                }

                try
                {
                    // The raw patch is written beside the placeholder, with .binpatch in place of
                    // .zip.
                    string writingPatchPath = outputPath.Substring(0, outputPath.Length - ZipPatchExtension.Length) + BinPatchExtension;
                    // With 200 dirty pages, the table must be at least 230,400 bytes long.
                    // Otherwise the log is dropped and FAILED makes CreatePatch reset the chain.
                    if (tableLength < dirtyPageNumbers.Count * 1152L)
                    {
                        var pDiffName = tablePath + PageDiffExtension;
                        File.Delete(pDiffName);
                        return ECreateResult.FAILED;
                    }
                    // Открытие таблицы на чтение и выходного файла на запись
                    File.Delete(writingPatchPath);
                    // Receives the binpatch size, which becomes the length part of the new name.
                    long outputFileLength = 0;
                    using (FileStream outFile = File.OpenWrite(writingPatchPath))
                    {
                        using (FileStream sqLiteFile = File.OpenRead(tablePath))
                        {
                            // Получение размера таблицы
                            long sqLiteFileLength = sqLiteFile.Seek(0, SeekOrigin.End);
                            long selectedPosition = 0;
                            // Pages are 1024 bytes, and page n starts at byte n*1024.
                            byte[] readedPage = new byte[1024];

                            // 8 байт сигнатуры патча, затем размер sqLite файла
                            outFile.Write(new byte[] { (byte)'b', (byte)'i', (byte)'n', (byte)'p', (byte)'a', (byte)'t', (byte)'c', (byte)'h' }, 0, 8);
                            // After the signature come the table length and a zero length part.
                            // Each dirty page then adds a skip count (bytes since the end of the
                            // last copied page), a copy length and the page bytes. For pages 0 and
                            // 3 of an 8192-byte table, this writes skip 0, copy 1024, skip 2048,
                            // copy 1024, and a final skip 4096. Pages are sorted, so no skip is
                            // negative, and the first page past the end stops the loop.
                            AddPartLength(outFile, sqLiteFileLength);
                            AddPartLength(outFile, 0 );

                            // Основной цикл
                            for (int i = 0; i < dirtyPageNumbers.Count; i++)
                            {
                                // Вычисление позиции страницы
                                long pos = dirtyPageNumbers[i] * 1024L;

                                // Если позиция за пределом таблицы, завершение копирования
                                if (pos >= sqLiteFileLength)
                                    break;

                                // Если позиция правее, чем отобранная для чтения, пропустить байты                             
                                AddPartLength(outFile, pos - selectedPosition);

                                // Изменение позиции отобранной для чтения
                                sqLiteFile.Seek(pos, SeekOrigin.Begin);
                                // The last page of the file may be shorter than 1024 bytes, so the
                                // count actually read is written.
                                int length = sqLiteFile.Read(readedPage, 0, 1024);
                                AddPartLength(outFile, length);
                                outFile.Write(readedPage, 0, length);
                                selectedPosition = pos + length;
                            }

                            // The final skip lets a reader account for the full table length; it
                            // is omitted when the last copied page ended exactly at the end.
                            if (selectedPosition != sqLiteFileLength)
                            {
                                AddPartLength(outFile, sqLiteFileLength - selectedPosition);
                            }
                            
                            outputFileLength = outFile.Seek(0, SeekOrigin.Current);
                        }
                    }
                    // Counter and version come from the placeholder being replaced, so the patch
                    // keeps its starting counter and only the length part changes.
                    // 0000000010_v_0.zip becomes 0000000010_v_8500.zip for an 8500-byte binpatch.
                    var parts = ParsePatchFileName(outputPath);
                        
                    var counter = parts.Item1;
                    var version = parts.Item2;
                    //сжатие
                    string nameInZip = $"{Path.GetFileName(tablePath)}_{counter}{BinPatchExtension}";
                    var newPatchFile = Path.Combine(Path.GetDirectoryName(outputPath), $"{counter:0000000000}_{version}_{outputFileLength}{ZipPatchExtension}");
                    // The zip is built under the name plus "_", and the placeholder is deleted
                    // only after that. An interruption therefore leaves the placeholder and a "_"
                    // leftover that DeleteOldTmpPatchesUnsafe removes.
                    File.Delete(outputPath + "_");
                    MoveFileToZip(outputPath + "_", writingPatchPath, nameInZip);
                    File.Delete(outputPath);
                    File.Move(outputPath + "_", newPatchFile);
                    
                    var pDiffFileName = tablePath + PageDiffExtension;
                    // Once its pages are in a patch, the log is deleted, so the next patch starts
                    // from a fresh log.
                    File.Delete(pDiffFileName);
                    outputPath = newPatchFile;
                }
                catch (Exception ex)
                {
                    Log.Write("Проблемы с созданием патча к таблице " + tablePath + " " + ex , Log.LogType.Warning);
                    // Any I/O failure gives FAILED, which makes CreatePatch reset the chain.
                    return ECreateResult.FAILED;
                }

                return ECreateResult.OK;
            }
            return ECreateResult.FAILED;
        }

        /// <summary>
        /// Writes a big-endian variable-length number whose first byte starts with one 1-bit for
        /// each extra byte. For example, 5 gives 0x05, 300 gives 0x81 0x2C, and 1024 gives 0x84
        /// 0x00.
        /// </summary>
        private static void AddPartLength(FileStream outFile, long partLength)
        {
            int length = 1;
            long mask_length = 0x80;
            // Each extra byte adds seven bits of range: one byte holds values below 0x80, two
            // bytes below 0x4000, three below 0x200000, up to nine bytes.
            while (length < 9 && partLength >= mask_length)
            {
                mask_length <<= 7;
                length++;
            }
            // Because - binds tighter than >>, this shifts by length-1 and gives prefixes 0x00,
            // 0x80, 0xC0 and so on.
            byte mask_bytes = (byte)(0xFFF00 >> length - 1);
            // The first byte carries the value's high bits under the prefix; the loop below writes
            // the remaining bytes from high to low.
            byte lsb = (byte)(partLength >> 8 * (length - 1) | mask_bytes);
            outFile.WriteByte(lsb);
            for (int i = 1; i < length; i++)
            {
                lsb = (byte)(partLength >> 8 * (length - 1 - i));
                outFile.WriteByte(lsb);
            }
            return;
        }


        /// <summary>
        /// Returns the sorted, distinct numbers of pages written since lastPatchCounter, always
        /// including page 0. Returns null when the -pdiff log is unreadable or inconsistent.
        /// </summary>
        private static List<int> GetDirtyPagesUnsafe(string tablePath, int lastPatchCounter)
        {
            HashSet<int> dirtyPageNumbers = new HashSet<int>();
            string pageDifferentialFileName = tablePath + PageDiffExtension;
            byte[] diffData;
            int pos, lastCounter;
            try
            {
                // A missing log throws here; the catch below deletes the log and returns null.
                diffData = File.ReadAllBytes(pageDifferentialFileName);
                pos = 0;
                // Records are 4-byte big-endian integers, so a partial record makes the whole log
                // unusable.
                if (diffData.Length % 4 != 0)
                    return null;
                // The first pass finds where pages after lastPatchCounter begin. Records with the
                // top bit set are counter markers whose low 31 bits hold the counter, and markers
                // must rise by exactly one. With lastPatchCounter 10, markers 9, 10, 11 start
                // collecting after marker 10; a log starting at 11 is rewound and taken whole; a
                // log starting at 12 gives null. If no marker matches, only page 0 is returned.
                lastCounter = -1;
                while (pos < diffData.Length)
                {
                    int data = (diffData[pos] << 24) + (diffData[pos + 1] << 16) + (diffData[pos + 2] << 8) + diffData[pos + 3];
                    pos += 4;

                    // Получен сигнал инкремента каунтера
                    if ((data & 0x80000000) != 0)
                    {
                        data = data & 0x7FFFFFFF;
                        if ((lastCounter >= 0) && (data != lastCounter + 1))
                            return null;
                        lastCounter = data;

                        // Нужные нам данные кончились
                        if (data - 1 > lastPatchCounter)
                            return null;

                        // Так уж получилось, что мы начинаем с разности не такой таблицы, как последний патч (мы скиснули)
                        if (data - 1 == lastPatchCounter)
                        {
                            // Rewinding with lastCounter one below the first marker lets the
                            // second pass accept that same marker as the next in sequence.
                            lastCounter = data - 1;
                            pos = 0;
                            break;
                        }

                        // Начало нужных нам данных
                        if (data == lastPatchCounter)
                            break;
                    }
                }
                // The second pass gathers page numbers across all later markers. A page number as
                // the very last record gives null, so a valid log ends with a marker.
                while (pos < diffData.Length)
                {
                    int data = (diffData[pos] << 24) + (diffData[pos + 1] << 16) + (diffData[pos + 2] << 8) + diffData[pos + 3];
                    pos += 4;

                    // Получен сигнал инкремента каунтера
                    if ((data & 0x80000000) != 0)
                    {
                        data = data & 0x7FFFFFFF;
                        if ((lastCounter >= 0) && (data != lastCounter + 1))
                            return null;
                        lastCounter = data;
                    }
                    else
                    {
                        // Не должно случиться на валидных данных
                        if (pos == diffData.Length)
                            return null;
                        dirtyPageNumbers.Add(data);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Проблемы с чтением переписанных страниц " + pageDifferentialFileName + " " + e, Log.LogType.Warning);
                // The unreadable log is deleted, and the null result makes CreatePatch reset the
                // chain.
                File.Delete(pageDifferentialFileName);
                return null;
            }
            dirtyPageNumbers.Add(0); // Добавили заголовок
            // The ascending order is what the write loop relies on for non-negative skips and for
            // stopping at the file end.
            return dirtyPageNumbers.OrderBy(v => v).ToList();

        }

        /// <summary>
        /// Builds the archive under a .temp name and moves it to the target only once committed,
        /// then deletes the source file.
        /// </summary>
        private static void MoveFileToZip(string strZipFileName, string filePath, string nameInZip)
        {
            string tempZipFileName = strZipFileName + ".temp";
            using (ZipFile zipFile = ZipFile.Create(tempZipFileName))
            {
                zipFile.BeginUpdate();
                zipFile.Add(filePath, nameInZip);
                zipFile.CommitUpdate();
            }
            File.Delete(strZipFileName);
            File.Move(tempZipFileName, strZipFileName);

            File.Delete(filePath);
        }

        private static ReadWriteObjectLock GetLock(string tableName)
        {
            lock (lockObject)
            {
                // The check and the insert happen under lockObject, so two threads cannot create
                // separate locks for the same table.
                if (!tablePatchesLocks.ContainsKey(tableName))
                    tablePatchesLocks[tableName] = new ReadWriteObjectLock();
                return tablePatchesLocks[tableName];
            }
        }

        /// <summary>
        /// Offset 24 of the SQLite file header holds the 4-byte big-endian file change counter,
        /// which names the patches here. Any failure gives -1.
        /// </summary>
        public static int ReadSqliteTableCounter(string tableFileName)
        {
            try
            {
                using (FileStream f = File.OpenRead(tableFileName))
                {
                    byte[] buffer = new byte[4];
                    f.Seek(24, SeekOrigin.Begin);
                    f.Read(buffer, 0, 4);
                    return (buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + buffer[3];
                }
            }
            catch (Exception)
            {
                // Таблицы файл отсутствует
                return -1;
            }
        }
        /// <summary>
        /// Appended to the table's path, this names the dirty-page log.
        /// </summary>
        public const string PageDiffExtension = "-pdiff";
        public const string BinPatchExtension = ".binpatch";
        public const string ZipPatchExtension = ".zip";
        public const string NameFormat = "{0:0000000000}_{1}_{2}";
        /// <summary>
        /// The newest 40 chain files are kept by count; older ones are deleted by pruning.
        /// </summary>
        public const int NMaxPatches = 40;
        /// <summary>
        /// Without force, a patch with fewer dirty pages than this (page 0 included) is postponed.
        /// </summary>
        public const int NMinimumPagesInPatch = 100;
        /// <summary>
        /// Chain size limit as a fraction of table size, used both when pruning and when deciding
        /// whether patches are worth sending.
        /// </summary>
        public const double PatchToTableCoeff = 0.9;

        /// <summary>
        /// OK leads to a new placeholder and pruning, FAILED to a chain reset, and TOO_SMALL to no
        /// change.
        /// </summary>
        private enum ECreateResult
        {
            OK, FAILED, TOO_SMALL
        }
    }    
}
