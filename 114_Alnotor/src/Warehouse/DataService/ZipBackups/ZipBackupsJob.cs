/*
 * Packs old backup files into zip archives by date. ZipBackups lists the top-level .xml files in
 * PathConfiguration.DocumentBackupsPath and groups them by last-write date, floored by
 * GetTimePeriod. For each group old enough, it calls PackFiles and then deletes the packed files.
 * PackFiles writes one entry per file, each carrying an extra field built by GetExtraDataFromName.
 * The shared ZipStrings.CodePage is set to 866 for the run, errors inside a group are swallowed,
 * and errors outside a group are logged.
 */
namespace Alnotor.Warehouse.DataService.ZipBackups
{
    using Alnotor;
    using ICSharpCode.SharpZipLib.Checksum;
    using ICSharpCode.SharpZipLib.Core;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Этот класс будет стартовать как задача сервера.
    /// </summary>
    public class ZipBackupsJob
    {
        public static void ZipBackups(Dictionary<string, string> parameters)
        {
            var path = PathConfiguration.DocumentBackupsPath;
            // ZipStrings.CodePage is static, so the old value is saved here and put back in
            // finally, even when the run throws.
            var oldCodePage = ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage;
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 866;
                if (Directory.Exists(path))
                {
                    // Bucket size in days defaults to 1, and a parsed value is clamped to 1..7. So
                    // "0" or "-3" gives 1, "10" gives 7, and text that is not a number keeps 1.
                    var period = 1;
                    var filterPeriodString = TryGetParams(parameters, "ZipBackupsFilterPeriod");
                    if (!string.IsNullOrEmpty(filterPeriodString))
                    {
                        var tryPeriod = 0;
                        if (Int32.TryParse(filterPeriodString, out tryPeriod))
                        {
                            if (tryPeriod <= 0)
                            {
                                tryPeriod = 1;
                            }
                            else if (tryPeriod > 7)
                            {
                                tryPeriod = 7;
                            }
                            period = tryPeriod;
                        }
                    }
                    var files = new Dictionary<DateTime, List<string>>();
                    var xmlFiles = Directory.GetFiles(path, @"*.xml", SearchOption.TopDirectoryOnly);
                    var trackFiles = Directory.GetFiles(path, @"*.track", SearchOption.TopDirectoryOnly);
                    if (xmlFiles != null && xmlFiles.Length > 0)
                    {
                        foreach (var fileName in xmlFiles)
                        {
                            // With period 3, files written on days 4, 5 and 6 of a month all share
                            // the key for day 4.
                            var lastDate = GetTimePeriod(File.GetLastWriteTime(fileName), period);
                            var list = new List<string>();
                            if (files.ContainsKey(lastDate))
                            {
                                list = files[lastDate];
                            }
                            else
                            {
                                list = new List<string>();
                                files.Add(lastDate, list);
                            }
                            if (!list.Contains(fileName))
                            {
                                list.Add(fileName);
                            }
                        }
                        // The run time goes into the archive name, so repeat runs on the same
                        // bucket make separate archives. The "HH" format is a 24-hour clock, so
                        // runs 12 hours apart get different names.
                        var currentDate = DateTime.Now; //для именования архива


                        foreach (var date in files)
                        {
                            //отбросим последний сегмент, чтоб его потом удалить
                            if (date.Value.Count > 0)
                            {
                                var keyDate = date.Key;
                                // Only buckets starting at least period days before today are
                                // packed. With period 7 on day 20, the cutoff is day 13. The
                                // bucket starting on day 8 (days 8 to 14) is packed although its
                                // day-14 files are six days old, while the bucket starting on day
                                // 15 waits.
                                if (keyDate <= DateTime.Now.Date.AddDays(-1 * period))
                                {
                                    var zipName = string.Format("Backup_{0}_({1}).zip", keyDate.ToString("yyyyMMdd"), currentDate.ToString("yyyyMMdd_HHmmss"));

                                    zipName = Path.Combine(path, zipName);
                                    // If packing throws, the catch skips deletion, so the whole
                                    // bucket stays and is packed again on a later run. A file that
                                    // fails to delete is also left behind and lands in the next
                                    // archive.
                                    try
                                    {
                                        PackFiles(date.Value, zipName);

                                        //удаляем упакованные сегменты
                                        foreach (var fileName in date.Value)
                                        {
                                            try
                                            {
                                                File.Delete(fileName);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Ошибка задачи упаковки бэкапов", e);
            }
            finally
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = oldCodePage;
            }
        }

        /// <summary>
        /// Floors the day to the first day of its period-sized block inside the same month and
        /// drops the time. With period 7, days 1 to 7 map to 1, days 8 to 14 map to 8, and days 29
        /// to 31 map to 29. Blocks therefore never span two months, and the last block of a month
        /// can be shorter. periodFilter must be positive, which the caller ensures by clamping.
        /// </summary>
        private static DateTime GetTimePeriod(DateTime currentTime, Int32 periodFilter)
        {
            var returnYear = currentTime.Year;
            var returnMonth = currentTime.Month;
            var day = currentTime.Day;
            var a = (day - 1) / periodFilter;
            var returnDay = a * periodFilter + 1;

            return new DateTime(returnYear, returnMonth, returnDay);
        }

        /// <summary>
        /// A null dictionary or a missing key gives an empty string, as in the cleaning job.
        /// </summary>
        private static string TryGetParams(Dictionary<string, string> parameters, string nameParameter)
        {
            string returnValue = string.Empty; ;
            if (parameters != null && parameters.ContainsKey(nameParameter))
            {
                returnValue = parameters[nameParameter];
            }
            return returnValue;
        }

        private static void PackFiles(List<string> fileNames, string zipFileName)
        {
            // FileMode.Create replaces an archive of the same name. With IsStreamOwner false,
            // closing the zip stream finishes the archive and leaves fileStreamOut to its own
            // using block.
            using (var fileStreamOut = new FileStream(zipFileName, FileMode.Create, FileAccess.Write))
            using (var zipStream = new ZipOutputStream(fileStreamOut))
            {
                zipStream.SetLevel(6); // 0 - store only to 9 - means best compression
                zipStream.UseZip64 = UseZip64.Off;
                zipStream.IsStreamOwner = false;

                foreach (var fileName in fileNames)
                {
                    // Entries carry only the file name, so the archive has no folders.
                    var fileEntryName = Path.GetFileName(fileName);
                    AddZipEntryFileWithEntryName(zipStream, fileName, fileEntryName);
                }
                zipStream.Close();
            }
        }

        private static void AddZipEntryFileWithEntryName(ZipOutputStream zipOutput, string fileName, string entryName)
        {
            // A file that disappeared between listing and packing is skipped without error.
            if (File.Exists(fileName))
            {
                DateTime zipDate = File.GetLastWriteTimeUtc(fileName);
                using (var fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    AddZipEntryStream(zipOutput, entryName, fileStream, zipDate);
                }
            }
        }

        private static void AddZipEntryStream(ZipOutputStream zipOutput, string zipEntryName, Stream streamData, DateTime zipDate)
        {
            byte[] buffer = new byte[32768];
            ZipEntry zeFile = new ZipEntry(zipEntryName);
            // The entry size is taken from the stream length before copying, and the data is then
            // copied through a 32 KB buffer.
            zeFile.Size = streamData.Length;
            zeFile.DateTime = zipDate;
            zeFile.ExtraData = GetExtraDataFromName(zipEntryName);

            zipOutput.PutNextEntry(zeFile);
            StreamUtils.Copy(streamData, zipOutput, buffer);
            zipOutput.CloseEntry();
        }

        private static byte[] GetExtraDataFromName(string strEntryName)
        {
            // Extra field layout: one version byte, then the CRC-32 of the name in code page 866
            // as four bytes low byte first, then the UTF-8 name, all stored under tag 0x7075.
            byte[] byName = Encoding.GetEncoding(866).GetBytes(strEntryName);
            Crc32 oCrc32 = new Crc32();
            oCrc32.Reset();
            oCrc32.Update(byName);

            int crc32 = (int)oCrc32.Value;

            byte[] byNameUtf8 = Encoding.UTF8.GetBytes(strEntryName);

            byte[] byData = new byte[byNameUtf8.Length + 5];
            byData[0] = 1; // Version
            byData[1] = (byte)(crc32 & 0xFF);
            byData[2] = (byte)((crc32 >> 8) & 0xFF);
            byData[3] = (byte)((crc32 >> 16) & 0xFF);
            byData[4] = (byte)((crc32 >> 24) & 0xFF);

            byNameUtf8.CopyTo(byData, 5);

            ZipExtraData ef = new ZipExtraData();
            ef.AddEntry(0x7075, byData);

            return ef.GetEntryData();
        }
    }
}
