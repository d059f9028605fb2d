/*
 * Packs a folder tree into a zip template and unpacks templates back to disk, either whole, by a
 * list in an XML manifest, by directory prefix or one entry at a time. Each entry written by
 * CreateFile carries an extra-data field under tag 0x7075 holding its name in UTF-8, and every
 * extractor prefers that name over the plain entry name. Reads for single entries go through
 * ExtractFile, which buffers the entry into memory via ExtractEntry. GetAppDescription,
 * GetDefaultSettings and GetTemplateInstallCallbackFromAssembly pull fixed entries out of a
 * template. Most failures while reading an archive are rethrown wrapped in a translated message.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using MultiLang;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Stateless helper; every member is static and opens its own archive, so calls do not depend
    /// on one another's order.
    /// </summary>
    public class AppTemplateFile
    {
        /// <summary>
        /// Plain zip entry names are encoded with code page 866 for every ZipFile and
        /// ZipOutputStream in the process, and GetExtraDataFromName hashes names with the same code
        /// page.
        /// </summary>
        static AppTemplateFile()
        {
            ZipStrings.CodePage = 866;
        }

        /// <summary>
        /// Writes every file under folderPath, recursively, into a new archive at resultFileName,
        /// overwriting any existing file; entry names are paths relative to folderPath.
        /// </summary>
        public static void CreateFile(string folderPath, string resultFileName)
        {
            using (FileStream zipFile =
                File.Open(resultFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                // 'using' statements guarantee the stream is closed properly which is a big source
                // of problems otherwise.  Its exception safe as well which is great.
                ZipOutputStream ZipStream = new ZipOutputStream(zipFile);

                // Define the compression level
                // 0 - store only to 9 - means best compression
                ZipStream.SetLevel(9);

                // Number of characters to cut from each full path so entry names start below
                // folderPath, e.g. "C:\T" gives 4 + 1 = 5, and "C:\T\a.txt".Substring(5) is
                // "a.txt"; a trailing backslash is already counted, so "C:\T\" also gives 5.
                int folderOffset = folderPath.Length + (folderPath.EndsWith("\\") ? 0 : 1);

                CompressFolder(folderPath, ZipStream, folderOffset);

                // Closing the zip stream writes the central directory before the using block
                // disposes the file stream.
                ZipStream.Close();
            }
        }

        /// <summary>
        /// Adds the files of strParentDir first, then recurses into each subdirectory with the same
        /// offset, so every entry name stays relative to the top folder.
        /// </summary>
        private static void CompressFolder(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string[] arrFiles = Directory.GetFiles(strParentDir);
            foreach (string funpackedfila in arrFiles)
            {
                // Guards against a file removed between the directory listing and this point; such
                // a file is simply left out.
                if (File.Exists(funpackedfila))
                {
                    FileInfo fi = new FileInfo(funpackedfila);

                    //											Make the name in zip based on the folder
                    string entryName = funpackedfila.Substring(nFolderOffset);

                    //									Translate the directory seperators for what ZipFile likes.
                    entryName = ZipEntry.CleanName(entryName);

                    //Create the ZipEntry and set the file time and size
                    ZipEntry newEntry = new ZipEntry(entryName);
                    // Size and timestamp come from the file on disk; StreamUtils.Copy below must
                    // then write exactly fi.Length bytes.
                    newEntry.DateTime = fi.LastWriteTime;

                    newEntry.Size = fi.Length;
                    try
                    {
                        // Stores the UTF-8 name alongside the code page 866 name; if building it
                        // fails, the failure is only logged and the entry is written without the
                        // extra field.
                        newEntry.ExtraData = GetExtraDataFromName(entryName);
                    }catch (Exception e)
                    {
                        Log.Write(e, Log.LogType.Warning);
                    }

                    //					Put the Zip entry into the file
                    zipStream.PutNextEntry(newEntry);

                    //									Zip the file in buffered chunks
                    //									the "using" will close the stream even if an exception occurs
                    byte[] buffer = new byte[4096];
                    // A read failure is logged and rethrown, which leaves the archive unfinished;
                    // CreateFile's using still closes the file.
                    try
                    {
                        using (FileStream streamReader =
                            File.Open(funpackedfila, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            StreamUtils.Copy(streamReader, zipStream, buffer);
                        }
                    }
                    catch (Exception err)
                    {
                        Log.Write(TR.Translate("AXsM8Q-118", "AppTemplateFile::CompressFolder failed"), err);
                        throw err;
                    }
                    zipStream.CloseEntry();
                }
            }
            // Recursion walks the whole subtree depth first; empty directories produce no entry
            // because only files are added.
            String[] folders = System.IO.Directory.GetDirectories(strParentDir);
            foreach (String fld in folders)
            {
                CompressFolder(fld, zipStream, nFolderOffset);
            }
        }

        /// <summary>
        /// Extracts every file entry of the template into folder, reporting progress in percent
        /// through callback and letting tic skip or observe each file. Any failure, including a
        /// missing directory or an entry outside folder, is rethrown wrapped in one translated
        /// message.
        /// </summary>
        public static void ExtractTemplate(string templateFileName, string folder, InstallationProcessCallBack callback, TemplateInstallCallbacks tic)
        {
            if (!File.Exists(templateFileName))
                throw new Exception(TR.Translate("AXsM9A-119", "Specified template not found."));

            using (FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read))
            {
                using (ZipFile zipFile = new ZipFile(fs))
                {
                    try
                    {
                        byte[] buffer = new byte[4096];
                        if (callback != null)
                            callback(0);
                        // percentMax is the summed uncompressed size of all entries;
                        // percentExtracted grows by each written entry's size.
                        long percentMax = 0;
                        long percentExtracted = 0;
                        // The first pass only totals sizes so the second pass can turn bytes
                        // written into a percentage.
                        foreach (ZipEntry entry in zipFile)
                        {
                            percentMax += entry.Size; // for calculating percent progress
                        }

                        foreach (ZipEntry entry in zipFile)
                        {
                            if (entry.IsFile)
                            {
                                // The UTF-8 name from extra data wins; archives without it fall
                                // back to entry.Name, and both are turned into Windows separators.
                                string nameFrom = GetNameFromExtraData(entry.ExtraData);
                                if (string.IsNullOrEmpty(nameFrom))
                                    nameFrom = entry.Name;
                                nameFrom = nameFrom.Replace('/', '\\');

                                // Returning false from OnBeforeExtractFile skips this entry
                                // without writing it or calling OnAfterExtractFile.
                                if (tic != null && tic.OnBeforeExtractFile(nameFrom) == false)
                                    continue;

                                string path = "";
                                string fullPath = Path.Combine(folder, nameFrom);
                                // Rejects names such as "..\x" that resolve outside folder before
                                // any directory or file is created.
                                if (!IsInsideFolder(folder, fullPath))
                                    throw new Exception(string.Format("Template entry '{0}' points outside of the destination folder.", nameFrom));
                                // file may be not placed in file's root, so create required directories
                                try
                                {
                                    path = System.IO.Path.GetDirectoryName(fullPath);
                                }
                                catch
                                {                                    
                                    Log.Write(string.Format(TR.Translate("AXsNKA-120", "Error getting path '{0}'"), fullPath), Log.LogType.Error);
                                    throw;
                                }

                                // GetDirectoryName can return an empty string for a name without a
                                // directory part, and CreateDirectory would reject that.
                                if (path.Length > 0) // May be no path for some files
                                    Directory.CreateDirectory(path);

                                // write file to disk
                                using (FileStream streamWriter = File.Create(fullPath))
                                {
                                    // File.Create overwrites an existing file of the same name.
                                    StreamUtils.Copy(zipFile.GetInputStream(entry), streamWriter, buffer);
                                }
                                if (tic != null)
                                    tic.OnAfterExtractFile(nameFrom);

                                percentExtracted += entry.Size;
                                // Zero-size entries report nothing, and when every entry is empty
                                // percentMax stays 0 but is never divided by. Example: sizes 100
                                // and 300 give percentMax 400 and reports of 25 then 100.
                                if (entry.Size != 0 && callback != null)
                                    callback((int)((percentExtracted*100)/percentMax));
                            } // endif isFile
                        } // next entry
                    } // try
                    catch (Exception err)
                    {
                        // The original exception is kept as InnerException.
                        throw new Exception(TR.Translate("AXsNKg-121", "Error installing database from template."), err);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the name that GetExtraDataFromName stored: skips its first 5 bytes (one leading
        /// byte plus the 4 CRC bytes) and decodes the rest as UTF-8. Returns an empty string when
        /// the tag is absent, which callers treat as "use entry.Name".
        /// </summary>
        private static string GetNameFromExtraData(byte[] bEntryExtraData)
        {
            ZipExtraData ed = new ZipExtraData(bEntryExtraData);
            // Looks up the same tag value that GetExtraDataFromName writes.
            Stream sNameStream = ed.GetStreamForTag(0x7075);
            if (sNameStream == null)
                return string.Empty;

            byte[] nameBytes = new byte[sNameStream.Length];
            sNameStream.Read(nameBytes, 0, (int)sNameStream.Length);
            return Encoding.UTF8.GetString(nameBytes, 5, nameBytes.Length - 5);
        }

        /// <summary>
        /// True when fullPath resolves to folder itself or to something below it, compared
        /// case-insensitively after both are made absolute and stripped of trailing separators. An
        /// empty folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fullPath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string target = Path.GetFullPath(fullPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Example: folder "C:\Db" and "C:\Db\..\Other\x" resolve to "C:\Db" and "C:\Other\x",
            // so neither this test nor the prefix test passes.
            if (string.Equals(target, basePath, StringComparison.OrdinalIgnoreCase))
                return true;
            // Appending the separator keeps a sibling such as "C:\Db2\x" from passing as inside
            // "C:\Db".
            return target.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Builds the extra-data block for one entry: a single tagged field whose payload is the
        /// byte 0x01, the CRC32 of the name in code page 866 as four little-endian bytes, then the
        /// name in UTF-8.
        /// </summary>
        private static byte[] GetExtraDataFromName(string strEntryName)
        {
            // The CRC is taken over the same code page bytes that the static constructor uses for
            // plain entry names.
            byte[] nameCrcBytes = Encoding.GetEncoding(866).GetBytes(strEntryName);
            Crc32 crc32 = new Crc32();
            crc32.Reset();
            crc32.Update(nameCrcBytes);
            // The cast keeps the bit pattern of the unsigned CRC so the shifts below pull out its
            // bytes.
            int iNameCrc = (int)crc32.Value;

            byte[] entryName = Encoding.UTF8.GetBytes(strEntryName);

            // The 5 header bytes are what GetNameFromExtraData skips when reading the name back.
            byte[] edBytes = new byte[entryName.Length + 5];
            edBytes[0] = 0x01;
            edBytes[1] = (byte)((iNameCrc) & 0xff);
            edBytes[2] = (byte)((iNameCrc >> 8) & 0xff);
            edBytes[3] = (byte)((iNameCrc >> 16) & 0xff);
            edBytes[4] = (byte)((iNameCrc >> 24) & 0xff);
            entryName.CopyTo(edBytes, 5); 

            ZipExtraData ed = new ZipExtraData();
            ed.AddEntry(0x7075, edBytes);

            return ed.GetEntryData(); 

        }
        /// <summary>
        /// Applies the manifest entry xmlFile from the template to destinationFolder: first every
        /// //extract/delete node removes files or folders, then every //extract/item node is
        /// extracted. Returns false only when the manifest entry is missing; paths leading outside
        /// destinationFolder are logged and skipped.
        /// </summary>
        public static bool ExtractByXml(string strTemplatePath, string xmlFile, string destinationFolder, TemplateInstallCallbacks tic = null)
        {
            // ExtractFile turns backslashes into slashes and returns null when the entry is
            // absent.
            byte[] buff = ExtractFile(strTemplatePath, xmlFile);
            if (buff != null)
            {
                XmlDocument doc = new XmlDocument();
                var rdr = System.Xml.XmlReader.Create(new MemoryStream(buff));
                doc.Load(rdr);

                // Deletions run before any item is written, so files extracted below cannot be
                // removed by this pass.
                foreach (XmlNode node in doc.SelectNodes("//extract/delete"))
                {
                    String strNodeText = node.InnerText;
                    if (!String.IsNullOrEmpty(strNodeText))
                    {
                        // Leading backslashes are stripped so "\logs" is treated as relative;
                        // paths still rooted (such as "C:\x") are refused.
                        strNodeText = strNodeText.Trim().TrimStart(new[] {'\\'});
                        if (Path.IsPathRooted(strNodeText))
                        {
                            Log.Write(
                                String.Format(
                                    TR.Translate("AmiMUg-213",
                                        "Deleting files from the database cannot work on the absolute path '{0}'."),
                                    strNodeText), Log.LogType.Error);
                            continue;
                        }
                        string strDir = "";
                        string strMask = "";
                        // Text without an extension names a folder removed with all its contents;
                        // text with one is split into a folder and a mask, e.g. "logs\*.log" gives
                        // folder destinationFolder\logs and mask "*.log".
                        if (String.IsNullOrEmpty(Path.GetExtension(strNodeText)))
                        {
                            strDir = Path.Combine(destinationFolder, strNodeText);
                        }
                        else
                        {
                            strDir = Path.Combine(destinationFolder, Path.GetDirectoryName(strNodeText));
                            strMask = Path.GetFileName(strNodeText);
                        }
                        // Check applies to the folder part only; the mask is then matched by
                        // Directory.GetFiles within that folder.
                        if (!IsInsideFolder(destinationFolder, strDir))
                        {
                            Log.Write(
                                String.Format("Path '{0}' is outside of the database folder.", strNodeText),
                                Log.LogType.Error);
                            continue;
                        }
                        // Folder deletions log failures and go on to the next node rather than
                        // stopping the manifest.
                        if (String.IsNullOrEmpty(strMask))
                        {
                            try
                            {
                                if (Directory.Exists(strDir))
                                {
                                    Directory.Delete(strDir, true);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Write(
                                    String.Format(
                                        TR.Translate("AmiMVA-214",
                                            "Deleting files from the database by path '{0}' failed."), strDir),e, Log.LogType.Error);
                            }

                            continue;
                        }
                        // Mask matches are deleted in all subfolders, not only the named one, and
                        // each failed delete is logged separately.
                        if (Directory.Exists(strDir))
                        {
                            string[] files = Directory.GetFiles(strDir, strMask, SearchOption.AllDirectories);
                            foreach (string strFile in files)
                            {
                                try
                                {
                                    if (File.Exists(strFile))
                                    {
                                        File.Delete(strFile);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Write(
                                        String.Format(
                                            TR.Translate("AmiMVA-215",
                                                "Deleting the file from the database at the path '{0}' failed."),
                                            strFile), e, Log.LogType.Error);
                                }
                            }
                        }
                    }
                }
                // Item text is an entry name, or a prefix for a whole directory when no single
                // entry has that name.
                foreach (XmlNode node in doc.SelectNodes("//extract/item"))
                {
                    string filename = node.InnerText;
                    // The same hooks as ExtractTemplate let the callbacks veto or observe each
                    // item.
                    if (tic != null && tic.OnBeforeExtractFile(filename) == false)
                        continue;

                    string fullpath = Path.Combine(destinationFolder, filename);

                    if (!IsInsideFolder(destinationFolder, fullpath))
                    {
                        Log.Write(
                            String.Format("Path '{0}' is outside of the database folder.", filename),
                            Log.LogType.Error);
                        continue;
                    }

                    string strDir = Path.GetDirectoryName(fullpath);

                    if (!Directory.Exists(strDir))
                        Directory.CreateDirectory(strDir);

                    // Each item opens the template again, since ExtractFile owns and closes its
                    // archive.
                    byte[] data = ExtractFile(strTemplatePath, filename);

                    // No exact entry, so every file whose name starts with the text is written by
                    // ExtractDirectory; OnAfterExtractFile is not called for this case.
                    if (data == null)
                    {
                        ExtractDirectory(strTemplatePath, filename, destinationFolder);
                        continue;
                    }
                    using (var fs = new FileStream(fullpath, FileMode.Create))
                    {
                        fs.Write(data, 0, data.Length);
                    }
                    if (tic != null)
                        tic.OnAfterExtractFile(filename);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes every file entry whose name, with backslashes, starts with strFileName into
        /// strDestination, keeping its relative path and overwriting existing files. Throws if the
        /// template is missing or a matching entry resolves outside strDestination.
        /// </summary>
        public static void ExtractDirectory(string strTemplateFileName, string strFileName, string strDestination)
        {
            if (!File.Exists(strTemplateFileName))
                throw new Exception(TR.Translate("AXsM9A-119", "Specified template not found."));

            using (FileStream fs = new FileStream(strTemplateFileName, FileMode.Open, FileAccess.Read))
            {
                using (ZipFile zipFile = new ZipFile(fs))
                {
                    foreach (ZipEntry entry in zipFile)
                    {                            
                        if (entry.IsFile)
                        {
                            string entryName = GetNameFromExtraData(entry.ExtraData);
                            if (string.IsNullOrEmpty(entryName))
                                entryName = entry.Name;
                            entryName = entryName.Replace('/', '\\');
                            // Plain prefix test, so "data" also matches "database\x"; callers pass
                            // a directory name to get one folder.
                            if (entryName.StartsWith(strFileName))
                            {
                                // Checked before anything is read or written for this entry.
                                if (!IsInsideFolder(strDestination, Path.Combine(strDestination, entryName)))
                                    throw new Exception(string.Format("Template entry '{0}' points outside of the destination folder.", entryName));
                                // ExtractEntry gives a memory stream with a known Length, which
                                // sizes the buffer for one Read of the whole file.
                                Stream zipStream = ExtractEntry(zipFile, entry);
                                byte[] buffer = new byte[zipStream.Length];
                                zipStream.Read(buffer, 0, buffer.Length);

                                string strDir = Path.GetDirectoryName(Path.Combine(strDestination, entryName));
                                if (!Directory.Exists(strDir))
                                    Directory.CreateDirectory(strDir);

                                using (var fss = new FileStream(Path.Combine(strDestination, entryName), FileMode.Create))
                                {
                                    fss.Write(buffer, 0, buffer.Length);
                                }
                            }
                        } // endif isFile                           
                    } // next entry
                }
            }
        }

        /// <summary>
        /// Copies one named entry to the file strDestination, overwriting it; a missing entry
        /// raises an exception instead of returning null.
        /// </summary>
        public static void ExtractToFile(string strTemplateFileName, string strFileName, string strDestination)
        {
            byte[] buffer = ExtractFile(strTemplateFileName, strFileName);
            if (buffer == null)
                throw new Exception(string.Format("File '{0}' not found in template.", strFileName));
            
            using (var fss = new FileStream(strDestination, FileMode.Create))
            {
                fss.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Converts a wildcard mask into a regular expression: "." becomes a literal dot, "*" any
        /// run of characters and "?" one character.
        /// </summary>
        private static bool FitsMask(string sFileName, string sFileMask)
        {
            Regex mask;
            // Example: "Alnotor.InstallTemplate*.dll" becomes "Alnotor[.]InstallTemplate.*[.]dll";
            // the pattern has no anchors, so IsMatch succeeds wherever it occurs in the name.
            mask = new Regex(sFileMask.Replace(".", "[.]").Replace("*", ".*").Replace("?", "."));
            return mask.IsMatch(sFileName);
        }

        /// <summary>
        /// Returns the whole content of one entry, or null when no entry matches; the name is
        /// looked up against entry.Name, not the extra-data name. Other read errors are rethrown
        /// wrapped as a corrupted template.
        /// </summary>
        public static byte[] ExtractFile(string templateFileName, string strFileName)
        {
            if (!File.Exists(templateFileName))
                throw new Exception(TR.Translate("AXsM9A-119", "Specified template not found."));

            using (FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (ZipFile zipFile = new ZipFile(fs))
                {
                    try
                    {
                        // Names inside the archive use forward slashes.
                        strFileName = strFileName.Replace('\\', '/');

                        ZipEntry entry = null;
                        // With a "*" the first entry in archive order that FitsMask accepts is
                        // used, and the remaining entries are not checked.
                        if (strFileName.Contains("*"))
                        {
                            foreach (ZipEntry e in zipFile)
                            {
                                if (FitsMask(e.Name, strFileName))
                                {
                                    entry = e;
                                    break;
                                }
                            }
                        }
                        else 
                            entry = zipFile.GetEntry(strFileName);

                        if (entry == null)
                            return null;

                        //Reading the file
                        byte[] buffer = new byte[entry.Size];
                        // The entry is first copied whole into memory, so one Read fills the
                        // buffer sized by entry.Size.
                        using (Stream zipStream = ExtractEntry(zipFile, entry))
                        {
                            zipStream.Read(buffer, 0, buffer.Length);
                        }

                        return buffer;
                    }
                    catch (Exception err)
                    {
                        throw new Exception(TR.Translate("AXsNOw-122", "Template file is corrupted or has invalid format."), err);
                    }
                }} // using
        }

        /// <summary>
        /// Reads the AppDescription.xml entry at the archive root; unlike settings, a missing
        /// description is an error and ends up wrapped as a corrupted template.
        /// </summary>
        public static AppDescription GetAppDescription(string templateFileName)
        {
            if (!File.Exists(templateFileName))
                throw new Exception(TR.Translate("AXsNPQ-123", "Specified file not found."));

            using (FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (ZipFile zipFile = new ZipFile(fs))
                {
                    try
                    {
                        ZipEntry entry = zipFile.GetEntry("AppDescription.xml");
                        if (entry == null)
                            throw new Exception(TR.Translate("AXsNQA-124", "Application description file not found."));

                        //Reading the file
                        using (Stream zipStream = ExtractEntry(zipFile, entry))
                        {
                            return AppDescription.LoadFromStream(zipStream);
                        }
                    }
                    catch (Exception err)
                    {
                        throw new Exception(TR.Translate("AXsNOw-122", "Template file is corrupted or has invalid format."), err);
                    }
                }
            } // using
        }

        /// <summary>
        /// Reads the settings.xml entry at the archive root, returning null when the template has
        /// none.
        /// </summary>
        public static AppInstanceSettings GetDefaultSettings(string templateFileName)
        {
            if (!File.Exists(templateFileName))
                throw new Exception(TR.Translate("AXsNPQ-123", "Specified file not found."));

            using (FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (ZipFile zipFile = new ZipFile(fs))
                {
                    try
                    {
                        ZipEntry entry = zipFile.GetEntry("settings.xml");
                        if (entry == null)
                            return null;

                        //Reading the file
                        using (Stream zipStream = ExtractEntry(zipFile, entry))
                        {
                            return AppInstanceSettings.LoadFromStream(zipStream);
                        }
                    }
                    catch (Exception err)
                    {
                        throw new Exception(TR.Translate("AXsNOw-122", "Template file is corrupted or has invalid format."), err);
                    }
                }
            } // using
        }

        /// <summary>
        /// Returns TemplateInstallCallbacks if template contains assembly with required type.
        /// </summary>
        /// <returns>Null if callbacks does not exists</returns>
        public static TemplateInstallCallbacks GetTemplateInstallCallbackFromAssembly(string strTemplateFileName)
        {
            // Any failure below, such as a missing template, a bad assembly or a type that cannot
            // be created, is only logged and leaves ret null.
            TemplateInstallCallbacks ret = null;
            try
            {
                File.Delete(Path.GetTempFileName());
                // Looks for the first entry whose name matches this mask anywhere in the archive.
                byte[] buffer = ExtractFile(strTemplateFileName, "Alnotor.InstallTemplate*.dll");
                if (buffer == null)
                    return null;

                // The assembly is loaded from the bytes in memory, so no file is written to disk
                // for it.
                Assembly asm = Assembly.Load(buffer);
                Type[] types = asm.GetTypes();
                foreach (Type t in types)
                {
                    // The first type in GetTypes order that is assignable to
                    // TemplateInstallCallbacks is created through its parameterless constructor;
                    // later matches are ignored.
                    if (typeof(TemplateInstallCallbacks).IsAssignableFrom(t))
                    {
                        ret = (TemplateInstallCallbacks)Activator.CreateInstance(t);
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                Log.Write("GetTemplateInstallCallbackFromAssembly", err);
            }
            return ret;
        }

        /// <summary>
        /// Copies an entry fully into a new MemoryStream rewound to position 0, so callers get a
        /// seekable stream with a known Length; the caller owns the returned stream.
        /// </summary>
        private static Stream ExtractEntry(ZipFile zf, ZipEntry entry)
        {
            byte[] buffer = new byte[4096];

            Stream inputStream = zf.GetInputStream(entry);
            var ms = new MemoryStream();
            StreamUtils.Copy(inputStream, ms, buffer);
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Adds every file under dirName to z, subdirectories first, using the paths as given.
        /// </summary>
        private static void AddDirectoryToZip(ZipFile z, string dirName)
        {
            string[] dirs = Directory.GetDirectories(dirName);
            foreach (var dir in dirs)
            {
                AddDirectoryToZip(z, dir);
            }
            string[] files = Directory.GetFiles(dirName);
            foreach (var fl in files)
            {
                // Skips the archive file itself when it lies inside the folder being added.
                if (fl == z.Name)
                    continue;
                z.Add(fl);
            }
        }
    }
}
