/*
 * Appends timestamped lines to processLog.txt under Warehouse.PathConfiguration.MainPath, with a
 * static lock so only one thread at a time rotates or writes the file. Before each append, a file
 * larger than 500000 bytes is zipped into an archive named after the current time of day and then
 * deleted, so the new line starts a fresh file. Every exception inside the lock is swallowed, so a
 * logging failure never reaches the caller. StreamingState is a separate holder for an escaping
 * flag and a code page that defaults to 1251.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor
{
    public class ProcessLog
    {
        /// <summary>
        /// One lock shared by all callers, so that the size check, rotation and append happen as
        /// one step.
        /// </summary>
        private static object lockObj = new object();

        public static void WriteProcessLog(string text)
        {
            lock (lockObj)
            {
                try
                {

                    var logFile = Path.Combine(Warehouse.PathConfiguration.MainPath, "processLog.txt");
                    var fi = new FileInfo(logFile);
                    // Rotation threshold: a 600000-byte file is archived and deleted before this
                    // call's line is written, while a 400000-byte file is simply appended to.
                    if (fi.Exists && fi.Length > 500000)
                    {
                        try
                        {
                            // The archive name uses only HHmmss, and File.Create replaces any
                            // existing archive with that same name.
                            using (
                                var stream =
                                    new ZipOutputStream(
                                        File.Create(Path.Combine(Warehouse.PathConfiguration.MainPath, System.DateTime.Now.ToString("HHmmss") + ".zip"))))
                            {
                                stream.SetLevel(6);
                                var buffer = new byte[4096];
                                var entry = new ZipEntry("processLog.txt") { DateTime = System.DateTime.Now };
                                stream.PutNextEntry(entry);
                                using (FileStream fs = File.OpenRead(logFile))
                                {
                                    int sourceBytes;
                                    do
                                    {
                                        // Read returns 0 at end of file, which ends the loop; the
                                        // last Write then has a count of zero and adds nothing.
                                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                        stream.Write(buffer, 0, sourceBytes);
                                    } while (sourceBytes > 0);
                                }
                                stream.Finish();
                                stream.Close();
                            }
                        }
                        catch { }
                        // The log is deleted whether or not archiving succeeded, because the inner
                        // catch swallows archive errors.
                        fi.Delete();
                    }

                    var logLine = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " " + text + "\r\n";
                    // FileMode.Append creates the file when it is missing, which is the case right
                    // after a rotation.
                    using (var writer = new FileStream(logFile, FileMode.Append, FileAccess.Write))
                    {
                        // The line is encoded with code page 1251 before it is written as raw
                        // bytes.
                        var bytes = TextEncoding.GetEncoding(1251).GetBytes(logLine);
                        writer.Write(bytes, 0, bytes.Length);
                    }
                }
                catch
                {
                }
            }
        }


    }

    public class StreamingState
    {
        public bool EscapingOff;
        public int Codepage = 1251;
    }
}
