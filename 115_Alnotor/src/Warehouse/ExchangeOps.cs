/*
 * Static file helpers for exchanging data with a terminal and a config folder. They read and write
 * text and XML, convert objects through a given serializer, copy and delete files with one retry
 * after a two-second pause, and zip or unzip the product book files. Copies go through
 * TryCopyFile, which also checks that the target exists and matches the source length. Failures
 * surface as KnownException with translated messages.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using MultiLang;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using System.Threading;

namespace Alnotor.Warehouse
{
    using Log = Alnotor.Log;

    [ComVisible(false)]
    public class ExchangeOps
    {
        /// <summary>
        /// Win32 shell check used to decide whether the zip target is a network path.
        /// </summary>
        [DllImport("shlwapi.dll")]
        public static extern bool PathIsNetworkPath(string pszPath);

        /// <summary>
        /// Returns the whole file as text, or an empty string when the file is missing;
        /// LoadObjectFromFile then turns that empty result into null.
        /// </summary>
        public static string LoadXmlContent(string filename)
        {
            if (!File.Exists(filename))
                return "";

            string content = "";
            using (StreamReader file = new StreamReader(filename))
            {
                content = file.ReadToEnd();
            }

            return content;
        }

        /// <summary>
        /// Only the first line is read, and an empty file yields an empty string rather than null.
        /// </summary>
        public static string ReadTextFile(string filename)
        {
            if (!File.Exists(filename))
                return "";
            string content = "";
            using (StreamReader file = File.OpenText(filename))
            {
                content = file.ReadLine();
                if (content == null)
                    content = "";
            }

            return content;
        }

        private static object LoadObjectFromString(string objectXml, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            // Null or empty XML gives null, so a missing file loads as null instead of reaching
            // the serializer.
            if (objectXml == null || objectXml == "")
                return null;
            return serializer.Deserialize(objectXml);
        }

        public static object LoadObjectFromFile(string fileName, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            string content = LoadXmlContent(fileName);
            return LoadObjectFromString(content, serializer);
        }

        /// <summary>
        /// A null object is saved as an empty string, which LoadObjectFromString reads back as
        /// null.
        /// </summary>
        public static string SaveObjectToString(object obj, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            if (obj == null)
                return "";
            return serializer.Serialize(obj);
        }

        public static void SaveXmlContent(string filename, string content)
        {
            // The target folder is created first so that writing to a new location does not fail.
            string directory = Path.GetDirectoryName(filename);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            using (StreamWriter file = new StreamWriter(filename, false, Encoding.UTF8))
            {
                file.Write(content);
            }
        }

        /// <summary>
        /// Writes the current local time as dd.MM.yyyy HH:mm:ss into a temp file. It copies that
        /// file as update.txt into the config folder when the folder exists, then uploads it to the
        /// terminal documents folder and deletes the temp file.
        /// </summary>
        public static void WriteUpdateFile(string configFolder, string terminalDocsFolder)
        {
            string tempFile = Path.GetTempFileName();

            using (StreamWriter file = new StreamWriter(tempFile, false))
            {
                file.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            }

            if (!string.IsNullOrEmpty(configFolder) && Directory.Exists(configFolder))
                TryCopyFile(tempFile, Path.Combine(configFolder, "update.txt"));

            UploadFile(tempFile, Path.Combine(terminalDocsFolder, "update.txt"));

            try
            {
                File.Delete(tempFile);
            }
            catch { }
        }

        public static bool IsValidPath(string str)
        {
            char[] invalidChars = System.IO.Path.GetInvalidPathChars();
            return (str.IndexOfAny(invalidChars) == -1);
        }

        public static void TryCopyFile(string sourceFileName, string destFileName)
        {
            // The comparison ignores case, so paths that differ only in letter case count as the
            // same file.
            if (string.Compare(sourceFileName, destFileName, true) == 0)
                // Если копируем в тот же файл, то нечего делать
                return;
            // At most two attempts: the first failure waits 2000 ms, and the second throws
            // KnownException wrapping the last error.
            int retryCount = 0;
            while (true)
            {
                try
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                catch (Exception ex)
                {
                    retryCount++;
                    if (retryCount == 2)
                    {
                        throw new Alnotor.Connectivity.KnownException(string.Format(TR.Translate(@"File access error: {0} synchronization may be in progress, wait a bit and try again."), sourceFileName), ex);
                    }
                    else
                        Thread.Sleep(2000);
                    continue;
                }
                break;
            }
            // After copying, the destination must exist and match the source length in bytes,
            // otherwise a KnownException is thrown.
            if (!File.Exists(destFileName))
                throw new Alnotor.Connectivity.KnownException(string.Format(TR.Translate(@"The {0} file could not be copied to {1}. Repeat the operation again."), sourceFileName, destFileName));

            FileInfo from = new FileInfo(sourceFileName);
            FileInfo to = new FileInfo(destFileName);
            if (from.Length != to.Length)
                throw new Alnotor.Connectivity.KnownException(string.Format(TR.Translate(@"The {0} file is copied to {1}. Repeat the operation again."), sourceFileName, destFileName));
        }

        public static void TryDeleteFile(string fileName)
        {
            // Same two-attempt scheme as TryCopyFile: one retry after two seconds, then
            // KnownException.
            int retryCount = 0;
            while (true)
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    retryCount++;
                    if (retryCount == 2)
                    {
                        throw new Alnotor.Connectivity.KnownException(string.Format(TR.Translate(@"File access error: {0} synchronization may be in progress, wait a bit and try again."), fileName), ex);
                    }
                    else
                        Thread.Sleep(2000);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// A missing source is logged and reported as false; copy errors from TryCopyFile propagate
        /// as exceptions.
        /// </summary>
        public static bool UploadFile(string from, string to)
        {
            if (!File.Exists(from))
            {
                Log.Write(string.Format(TR.Translate("Attempt to copy a nonexistent '{0}' file"), from));
                return false;
            }
            TryCopyFile(from, to);
            return true;
        }

        /// <summary>
        /// Zips the product book files from the source folder into ProductsBook.zip. The filter
        /// names the book XML, the index, the trie parts and the version file.
        /// </summary>
        public static void PackProductsToZip(string from, string to)
        {
            bool net = PathIsNetworkPath(to);
            //Если работаем через корпоративную сеть то просто упаковываем существующие файлы
            if (!net)
            {
                // Local target: the archive is created directly in the target folder, without
                // recursing into subfolders.
                String currFile = Path.Combine(to, "ProductsBook.zip");
                FastZip fastZip = new FastZip();
                fastZip.CreateZip(currFile, from, false, "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver");
            }
            //Если через сеть Конфиг, то положим результат в локальный каталог, а потом скопируем назад
            else
            {
                // Network target: the archive is built inside the source folder first, then copied
                // over with TryCopyFile's retry and length check.
                String TempFile = Path.Combine(from, "ProductsBook.zip");
                FastZip fastZip = new FastZip();
                fastZip.CreateZip(TempFile, from, false, "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver");
                TryCopyFile(TempFile, Path.Combine(to, "ProductsBook.zip"));
            }
        }

        /// <summary>
        /// Copies ProductsBook.zip from the source folder to the target folder, then extracts it
        /// there.
        /// </summary>
        public static void UnpackProductsFromZip(string from, string to)
        {
            TryCopyFile(Path.Combine(from, "ProductsBook.zip"), Path.Combine(to, "ProductsBook.zip"));
            FastZip fastZip = new FastZip();
            // Existing files are overwritten without confirmation, and entry timestamps are
            // restored.
            fastZip.ExtractZip(Path.Combine(to, "ProductsBook.zip"), to, FastZip.Overwrite.Always, null, "", "", true, false);
        }

        /// <summary>
        /// Assigns a fresh GUID as the book version before persisting, so each save gets a new
        /// version string. The book is then persisted to the folder through PersistWithTrie with
        /// the full-text flag, and the local products are set from that folder and from the
        /// in-memory Products.
        /// </summary>
        public static void SaveProducts(ProductsBook products, bool useFullTextSearch, string folder)
        {
            ProductsBook.Version = Guid.NewGuid().ToString();

            ProductsBook.PersistWithTrie(folder, useFullTextSearch);
            ProductsBook.SetLocalProducts(folder);
            ProductsBook.SetLocalProducts(ProductsBook.Products);
        }

        /// <summary>
        /// Logs and returns false when the source path does not exist locally; otherwise it asks
        /// the terminal to copy the file and returns true.
        /// </summary>
        public static bool DownloadFile(ITerminal terminal, string from, string to)
        {
            if (!File.Exists(from))
            {
                Log.Write(string.Format(TR.Translate("Attempt to copy a nonexistent {0}file from the terminal "), from));
                return false;
            }
            terminal.CopyFileFromDevice(to, from, true);
            return true;
        }
    }
}
