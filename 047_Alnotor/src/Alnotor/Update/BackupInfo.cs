using System;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Update
{
	/// <summary>
	/// Резервная копия Backup_yyyy-MM-dd_HH-mm-ss.zip; комментарий архива: "версия\r\nкомментарий"
	/// </summary>
	public class BackupInfo
	{
		public BackupInfo(string strFileName)
		{
			FileName = strFileName;
			string comment;
			using (var zip = new ZipFile(strFileName))
				comment = zip.ZipFileComment ?? "";
			string[] lines = comment.Split(new[] { "\r\n" }, 2, StringSplitOptions.None);
			Version = UpdateVersion.Parse(lines[0], false);
			Comment = lines.Length > 1 ? lines[1] : "";

			DateTime date;
			if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(strFileName), "'Backup_'yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				BackupDate = date;
			else
				BackupDate = File.GetLastWriteTime(strFileName);
		}

		public string FileName { get; private set; }
		public DateTime BackupDate { get; private set; }
		public UpdateVersion Version { get; private set; }
		public string Comment { get; private set; }
	}
}
