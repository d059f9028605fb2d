/*
 * Packs an application's environment folder into a zip archive. CreateFile resolves the folder
 * through the host, then adds three groups of entries in order: selected root XML files, selected
 * files and .mslx files under Documents, and label-template files under LabelTemplates. Every
 * entry goes through CreateEntry, which stores the path relative to the root folder, the file's
 * date and size, and an extra-data block holding the entry name. GetMainFolder and
 * CheckRemoteServerMode share one rule, so no archive is built when no application is current, its
 * settings are missing, or it runs as a server in remote-server mode.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.Design
{
    public static class CreateArchiveEnvironment
    {

        /// <summary>
        /// Builds the extra-data payload: a version byte of 1, then the CRC-32 of the name encoded
        /// in code page 866 in little-endian order (lowest byte first), then the name in UTF-8. The
        /// payload is stored under tag 0x7075.
        /// </summary>
        private static byte[] GetExtraDataFromName(string strEntryName)
        {
            var ascii = Encoding.GetEncoding(866);
            byte[] strEntryNameBytes = ascii.GetBytes(strEntryName);
            var crc = new Crc32();
            crc.Reset();
            crc.Update(strEntryNameBytes);
            var crc32 = (int)crc.Value;
            byte[] utf8EntryName = Encoding.UTF8.GetBytes(strEntryName);
            // Five header bytes come before the name; for example, a 12-byte UTF-8 name gives a
            // 17-byte array.
            byte[] b = new byte[utf8EntryName.Length + 5];
            b[0] = 1;
            b[1] = (byte)(crc32 & 0xFF);
            b[2] = (byte)((crc32 >> 8) & 0xFF);
            b[3] = (byte)((crc32 >> 16) & 0xFF);
            b[4] = (byte)((crc32 >> 24) & 0xFF);
            utf8EntryName.CopyTo(b, 5);
            var ed = new ZipExtraData();
            ed.AddEntry(0x7075, b);
            return ed.GetEntryData();
        }

        private static void CreateEntry(ZipOutputStream zipStream, string strFile, int nFolderOffset)
        {
            var fi1 = new FileInfo(strFile);
            // Cutting nFolderOffset characters turns the full path into a path relative to the
            // root folder, e.g. C:\App\Documents\a.css becomes Documents\a.css.
            string entryname = strFile.Substring(nFolderOffset);
            // CleanName puts the relative path into zip form, for example turning backslashes into
            // forward slashes.
            entryname = ZipEntry.CleanName(entryname);

            var newEntry = new ZipEntry(entryname);
            newEntry.DateTime = fi1.LastWriteTime;
            // Size and date come from the file on disk before its bytes are copied, so the entry
            // header matches what the copy writes.
            newEntry.Size = fi1.Length;
            newEntry.ExtraData = GetExtraDataFromName(entryname);
            zipStream.PutNextEntry(newEntry);

            byte[] buffer = new byte[4096];
            try
            {
                // The file is opened read-only and shared for reading, so other readers of the
                // same file do not block the archive.
                using (FileStream streamReader = File.Open(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then thrown again, so one unreadable file stops the
                // whole archive.
                Alnotor.Log.Write(ex);
                throw ex;
            }

            // Closes the current entry before the next PutNextEntry starts another one.
            zipStream.CloseEntry();
        }

        /// <summary>
        /// Walks a whole tree: the files of a folder first, then each subfolder in turn, all with
        /// the same root offset.
        /// </summary>
        private static void CompressFolder(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string[] filenames = Directory.GetFiles(strParentDir);

            foreach (string strFile in filenames)
            {
                // A file listed by GetFiles can disappear before it is read; this check skips such
                // files.
                if (File.Exists(strFile))
                {
                    CreateEntry(zipStream, strFile, nFolderOffset);
                }
            }

            string[] folders = Directory.GetDirectories(strParentDir);

            foreach (string folder in folders)
            {
                CompressFolder(folder, zipStream, nFolderOffset);
            }

        }
        /// <summary>
        /// Adds only top-level files that match the *.xml pattern and whose name is found in the
        /// list by ContainsCaseInsensitive.
        /// </summary>
        private static void AddRoot(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string root = "AppDescription.xml,customsettings.xml,settings.xml,1CConfigs.xml,appres.resources,default_customsettings.xml,OnRemoteInstall.xml,OnUpdate.xml";

            string[] prefixes = root.Split(',');


            string[] filenames = Directory.GetFiles(strParentDir, "*.xml");

            foreach (string filename in filenames)
            {
                if (File.Exists(filename))
                {
                    string shortFileName = Path.GetFileName(filename);
                    if (prefixes.ContainsCaseInsensitive(shortFileName))
                    {
                        CreateEntry(zipStream, filename, nFolderOffset);
                    }
                }
            }
        }


        /// <summary>
        /// Searches all subfolders, so .mslx files at any depth under the given folder are
        /// archived.
        /// </summary>
        private static void Savemslx(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string[] filenames = Directory.GetFiles(strParentDir, "*.mslx", SearchOption.AllDirectories);
            foreach (string filename in filenames)
            {
                if (File.Exists(filename))
                {
                    CreateEntry(zipStream, filename, nFolderOffset);
                }
            }
        }

        /// <summary>
        /// A top-level file in Documents is archived when its name is in the list, when its
        /// extension is .png, .resources or .css, or when it is a .txt whose name starts with
        /// DisplayNames. or lang.; for example, lang.en.txt is kept and notes.txt is skipped.
        /// </summary>
        private static void AddDocuments(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string strRoot = "Alnotor.Warehouse.Authorization.xml,Alnotor.Warehouse.CashRegistersBook.xml,Alnotor.Warehouse.Environment.xml,Alnotor.Warehouse.PalletsBook.xml,Alnotor.Warehouse.PrintersBook.xml,Alnotor.Warehouse.ProductsBook.xml,Alnotor.Warehouse.ServerEvents.xml,Alnotor.Warehouse.Warehouses.xml,CommonFields.xml,ProductSchema.xml,Alnotor.Warehouse.ServerTasks.xml,global.css";

            string[] rootMask = strRoot.Split(',');
            string[] supportedFormats = ".png,.resources,.css".Split(',');

            strParentDir = Path.Combine(strParentDir, "Documents");

            string[] filenames = Directory.GetFiles(strParentDir);
            foreach (string filename in filenames)
            {
                if (File.Exists(filename))
                {
                    string shortName = Path.GetFileName(filename);
                    if (!rootMask.ContainsCaseInsensitive(shortName))
                    {
                        string ext = Path.GetExtension(filename);
                        if (!supportedFormats.ContainsCaseInsensitive(ext) && (
                            !".txt".Equals(ext, StringComparison.OrdinalIgnoreCase) ||
                            (!(shortName.StartsWith("DisplayNames.", StringComparison.OrdinalIgnoreCase) ||
                               shortName.StartsWith("lang.", StringComparison.OrdinalIgnoreCase)))))
                        {
                            continue;
                        }
                    }
                    CreateEntry(zipStream, filename, nFolderOffset);
                }
            }

            // Only subfolders of Documents whose names are in this list are searched, and only
            // their .mslx files are added.
            strRoot = "DocumentTypes," + Operation.DefaultFileDirectory + "," + Operation.DefaultTestFileDirectory + ",Metadata,Tables";

            string[] rootFolders = strRoot.Split(',');

            string[] folders = Directory.GetDirectories(strParentDir);
            foreach (string folder in folders)
            {
                DirectoryInfo di = new DirectoryInfo(folder);
                if (rootFolders.ContainsCaseInsensitive(di.Name))
                {
                    Savemslx(folder, zipStream, nFolderOffset);
                }
            }
        }

        /// <summary>
        /// Searches LabelTemplates and all its subfolders, keeping only files with the extensions
        /// .lbl, .raw or .TTF as matched by ContainsCaseInsensitive.
        /// </summary>
        private static void SaveLabelTemplates(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
        {
            string[] supportedFormats = ".lbl,.raw,.TTF".Split(',');

            strParentDir = Path.Combine(strParentDir, "LabelTemplates");

            string[] filenames = Directory.GetFiles(strParentDir, "*.*", SearchOption.AllDirectories);

            foreach (string filename in filenames)
            {
                if (File.Exists(filename))
                {
                    string ext = Path.GetExtension(filename);
                    if (supportedFormats.ContainsCaseInsensitive(ext))
                    {
                        CreateEntry(zipStream, filename, nFolderOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, without creating a file, when GetMainFolder gives null; any existing file
        /// at resultFileName is overwritten.
        /// </summary>
        public static bool CreateFile(EnvironmentHost host, string resultFileName)
        {
            var strParentDir = GetMainFolder(host);
            if (strParentDir == null)
            {
                return false;
            }

            // UseUnicode is a static library setting, so it also affects any other zip writing in
            // the process.
            ZipStrings.UseUnicode = true;


            using (FileStream fsOut = File.Open(resultFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                ZipOutputStream zipStream = new ZipOutputStream(fsOut);
                // Level 9 is the highest compression level.
                zipStream.SetLevel(9);

                // The offset also skips the separator after the root: C:\App has length 6 and
                // gives 7, and C:\App\ has length 7 and also gives 7.
                int nFolderOffset = strParentDir.Length + (strParentDir.EndsWith(@"\") ? 0 : 1);

                AddRoot(strParentDir, zipStream, nFolderOffset);
                AddDocuments(strParentDir, zipStream, nFolderOffset);
                SaveLabelTemplates(strParentDir, zipStream, nFolderOffset);


                // Closing the zip stream finishes the archive by writing its central directory;
                // without this call the output is not a readable zip.
                zipStream.Close();
            }

            return true;
        }
        public static bool CheckRemoteServerMode(EnvironmentHost host)
        {
            var app = host.Connector?.GetCurrentApp();
            if (app == null)
            {
                return false;
            }
            Infrastructure.AppInstanceSettings settings = app.GetSettings();

            // && binds tighter than ||, so the result is false when settings are missing, or when
            // the mode is Server with RemoteServerMode on.
            if (settings == null || settings.Mode == Infrastructure.AppInstanceMode.Server && settings.RemoteServerMode)
            {
                return false;
            }
            return true;
        }
        public static string GetMainFolder(EnvironmentHost host)
        {
            var app = host.Connector?.GetCurrentApp();
            if (app == null)
            {
                return null;
            }
            Infrastructure.AppInstanceSettings settings = app.GetSettings();

            // This is the same test as in CheckRemoteServerMode, so the folder is null exactly
            // when that method returns false.
            if (settings == null || settings.Mode == Infrastructure.AppInstanceMode.Server && settings.RemoteServerMode)
            {
                return null;
            }

            string strParentDir = app.Folder;

            return strParentDir;
        }
    }
}
