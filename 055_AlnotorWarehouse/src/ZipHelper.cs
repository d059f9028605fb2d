using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace Alnotor.Warehouse
{

	//Однообразные повторяющиеся вызовы обьединены в функции

	// упаковываем выбранные файлы в 1 архив, вместо того, чтобы возвращать результат работы пошагово (файл за файлом)
	public static class ZipHelper
	{
		//Вспомогательные функции для работы c архивами. Поддержка Zip 
		// ПРОСТАЯ ХЕЛПЕРЫ ДЛЯ УПАКОВКИ В ZIP

		public static void AddZipEntryFile(ZipOutputStream zipOutput, string fileName)
		{
			// The entry is placed at the archive root under the bare file name; two inputs with
			// the same name in different folders give duplicate entries.
			string fileShortName = Path.GetFileName(fileName);
			AddZipEntryFileWithEntryName(zipOutput, fileName, fileShortName);
		}

		public static void AddZipEntryFileWithEntryName(ZipOutputStream zipOutput, string fileName, string entryName)
		{
			// A missing file is skipped silently; no entry is written and no error is raised.
			if (!File.Exists(fileName)) return;

			DateTime fileTime = File.GetLastWriteTimeUtc(fileName);
            using (FileStream inputStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				ZipHelper.AddZipEntryStream(zipOutput, entryName, inputStream, fileTime);
			}
		}

		public static void AddZipEntryStream(ZipOutputStream zipOutput, string zipEntryName, Stream streamData, DateTime zipDate)
		{
			// The stream must support Length, since the entry size is set from it before copying;
			// copying starts at the stream's current position.
			byte[] buffer = new byte[32768];
			ZipEntry rootFileEntry = new ZipEntry(zipEntryName);
			rootFileEntry.Size = streamData.Length;
			rootFileEntry.DateTime = zipDate;
			zipOutput.PutNextEntry(rootFileEntry);
			StreamUtils.Copy(streamData, zipOutput, buffer);
			zipOutput.CloseEntry();
		}

		public static void AddZipEntryData(ZipOutputStream zipOutput, string zipEntryName, byte[] data)
		{
			DateTime utcTime = DateTime.UtcNow;
            using (MemoryStream rootLabelStream = new MemoryStream(data))
            {
                AddZipEntryStream(zipOutput, zipEntryName, rootLabelStream, utcTime);
            }
		}

		//НЕКОТОРЫЕ ПОЛЕЗНЫЕ ХЕЛПЕРЫ, ОБЬЕДИЕНИЯЮЩИЕ ВЫЗОВЫ

		// Результат работы упаковывается в 1 пакет, а не файл за файлом.
		public static void AddZipEntryFile(ZipOutputStream zipOutput, string fileName, string strBasePath)
		{
			// fileName must start with strBasePath plus one separator; e.g. base "C:\\a" and file
			// "C:\\a\\b\\x.txt" give the entry "b\\x.txt".
			string relativeZipEntryName = fileName.Substring(strBasePath.Length + 1);
			AddZipEntryFileWithEntryName(zipOutput, fileName, relativeZipEntryName);
		}

		// Специальный вариант для старого клиента (до версии 5.0.9), который не понимает расширений файлов
		// и работает только с именами файлов, оканчивающимися на ".lbl".
		public static void AddZipEntryFileForOldClient(ZipOutputStream zipOutput, string fileName, string strBasePath)
		{
			string relativeZipEntryName = fileName.Substring(strBasePath.Length + 1);
			// Only the entry name changes extension, e.g. "b\\x.txt" becomes "b\\x.lbl"; the file
			// content is written unchanged.
			relativeZipEntryName = Path.ChangeExtension(relativeZipEntryName, ".lbl");
			AddZipEntryFileWithEntryName(zipOutput, fileName, relativeZipEntryName);
		}
	}
}
