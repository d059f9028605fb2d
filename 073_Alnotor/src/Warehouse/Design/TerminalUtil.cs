/*
 * Helpers for a connected handheld terminal. GetRemoteAppPathes builds a list of folders on the
 * device where the ZalvaVik application may be installed. GetTerminalDocumentsFolder copies the
 * application's config from one such folder and reads the documents path from it. WriteUpdateFile
 * writes a timestamp file locally and copies it into the device's documents folder. The device is
 * reached only through the Terminal methods for registry, file-existence checks and file copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Manipulations with terminal
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TerminalUtil
    {
        /// <summary>
        /// Find valid pathes to ZalvaVik files fo remote terminal.
        /// Ask registry for this information, and check for paths commonly used
        /// </summary>
        /// <param name="rapi"></param>
        /// <returns></returns>
        public static string[] GetRemoteAppPathes(Terminal rapi)
        {
            // Reused across both registry lookups, so a value read for the first key can still be
            // present when the second key is read.
            string programPath = String.Empty;
            List<string> programPathes = new List<string>();

            // Errors are swallowed at several levels so one failing source does not stop the
            // others. The method returns whatever paths were collected before a failure.
            try
            {
                object key = null;
                try
                {
                    // Checked first, so a path from this key comes first in the result.
                    key = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\MC Sync");
                    if (key != null)
                    {
                        try
                        {
                            programPath = rapi.GetRegistryKeyValue(key, "ProgDir", String.Empty) as string;
                        }
                        catch { }
                        // ProgDir is preferred. InstallDir is the fallback and is added only if
                        // the device reports that it exists.
                        if (String.IsNullOrEmpty(programPath))
                        {
                            programPath = rapi.GetRegistryKeyValue(key, "InstallDir", String.Empty) as string;
                            if (programPath != null && rapi.DeviceFileExists(programPath))
                            {
                                programPathes.Add(programPath);
                            }
                        }
                        else
                        {
                            // A ProgDir value is added without the existence check that InstallDir
                            // gets.
                            programPathes.Add(programPath);
                        }
                    }
                }
                catch { }

                try
                {
                    key = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                    if (key != null)
                    {
                        try
                        {
                            programPath = rapi.GetRegistryKeyValue(key, "ProgDir", String.Empty) as string;
                        }
                        catch { }
                        if (String.IsNullOrEmpty(programPath))
                        {
                            programPath = rapi.GetRegistryKeyValue(key, "InstallDir", String.Empty) as string;
                            // Besides the existence check, this skips a path already found through
                            // the first key.
                            if (programPath != null && rapi.DeviceFileExists(programPath) && !programPathes.Contains(programPath))
                            {
                                programPathes.Add(programPath);
                            }
                        }
                        else
                        {
                            // Unlike the InstallDir branch, this ProgDir branch adds the value
                            // without checking for a duplicate.
                            programPathes.Add(programPath);
                        }
                    }
                }
                catch { }

                programPath = @"\Application\ZalvaVik";

                // Well-known install locations on common device storage roots, each added only if
                // it exists and was not already found.
                string[] archPathes = { 
                                          @"\Application\ZalvaVik",
                                          @"\Application\Alnotor ZalvaVik",
                                          @"\Program Files\ZalvaVik",
                                          @"\Program Files\Alnotor ZalvaVik",

					                      @"\FlashDisk\ZalvaVik", 
					                      @"\FlashDisk\Alnotor ZalvaVik", 
					                      @"\Flash Disk\ZalvaVik", 
										  @"\Flash Disk\Alnotor ZalvaVik", 
                                          @"\Backup\ZalvaVik", 
					                      @"\Backup\Alnotor ZalvaVik",
					                      @"\DiskOnChip\Alnotor ZalvaVik",
					                      @"\DiskOnChip\ZalvaVik"
								      };

                foreach (string archPath in archPathes)
                {
                    if (rapi.DeviceFileExists(archPath) && !programPathes.Contains(archPath))
                    {
                        programPathes.Add(archPath);
                    }
                }

                // An optional AdditionalClientPathes.txt next to the running program can list
                // extra device paths, one per line.
                string appFld = AppDomain.CurrentDomain.BaseDirectory;
                if (!String.IsNullOrEmpty(appFld))
                {
                    string fileName = Path.Combine(appFld, "AdditionalClientPathes.txt");

                    if (File.Exists(fileName))
                    {
                        try
                        {
                            using (StreamReader fl = new StreamReader(fileName))
                            {
                                string appPath = null;
                                while ((appPath = fl.ReadLine()) != null)
                                {
                                    // Each line is used as is, with no trimming; lines naming
                                    // folders that do not exist on the device are skipped.
                                    if (rapi.DeviceFileExists(appPath) && !programPathes.Contains(appPath))
                                    {
                                        programPathes.Add(appPath);
                                    }
                                }
                            }
                        }
                        catch (Exception fl_ex)
                        {
                            Log.Write(MultiLang.TR.Translate("BLIXEg-1799", "Error reading file:") + fileName, fl_ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("BLIXFQ-1800", "Error in determining the paths to ZalvaVik on the device"), ex);
            }
            return programPathes.ToArray();
        }

        /// <summary>
        /// Search documents path from SD ZalvaVik.exe.config
        /// </summary>
        /// <param name="terminal">remote terminal</param>
        /// <param name="appPath">installed application path</param>
        /// <returns></returns>
        public static string GetTerminalDocumentsFolder(Terminal terminal, string appPath)
        {
            // Throws if appPath has no config file, so callers should pass a path returned by
            // GetRemoteAppPathes.
            string from = Path.Combine(appPath, "ZalvaVik.exe.config");
            if (!terminal.DeviceFileExists(from))
            {
                throw new Exception(MultiLang.TR.Translate("BLIXGQ-1801", "The settings file was not found on the terminal along the way:") + from);
            }
            // Copied into the local temp folder under a fixed name; the copy is called with true,
            // replacing any earlier copy there.
            string localConfig = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
            terminal.CopyFileFromDevice(localConfig, from, true);

            XmlDocument document = new XmlDocument();
            // With no resolver set, loading does not fetch external resources referenced by the
            // XML.
            document.XmlResolver = null;
            document.Load(localConfig);
            string documentsFolder;
            // documentsPath missing or empty means the default Documents subfolder of appPath, for
            // example "\Application\ZalvaVik\Documents".
            XmlNode node = document.SelectSingleNode("configuration/appSettings/add[@key='documentsPath']");
            if (node == null)
            {
                documentsFolder = Path.Combine(appPath, "Documents");
            }
            else
            {
                XmlAttribute attribute = node.Attributes["value"];
                if ((attribute == null) || (attribute.Value == null) || (attribute.Value == string.Empty))
                {
                    documentsFolder = Path.Combine(appPath, "Documents");
                }
                else
                {
                    // A non-empty value is returned unchanged, whether it is an absolute or a
                    // relative path.
                    documentsFolder = attribute.Value;
                }
            }
            return documentsFolder;
        }

        /// <summary>
        /// Write small file at terminal to force application exchange
        /// </summary>
        /// <param name="terminal">remote terminal</param>
        /// <param name="configFolder">file from here</param>
        /// <param name="terminalDocsFolder">file will be copyed to this folder</param>
        public static void WriteUpdateFile(Terminal terminal, string configFolder, string terminalDocsFolder)
        {
            // The file is created in configFolder on this machine; the false argument to
            // StreamWriter overwrites any earlier update.txt instead of appending.
            string file = Path.Combine(configFolder, "update.txt");
            using (StreamWriter fl = new StreamWriter(file, false))
            {
                // Writes the current local time as day.month.year hours:minutes:seconds on a
                // 24-hour clock, so each call produces new content.
                fl.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            }
            // The device copy keeps the name update.txt inside the terminal's documents folder.
            terminal.CopyFileToDevice(file, Path.Combine(terminalDocsFolder, "update.txt"), true);
        }
    }
}
