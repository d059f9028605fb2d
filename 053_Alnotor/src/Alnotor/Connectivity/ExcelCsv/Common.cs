/*
 * Holds shared static settings and helpers for file exchange: folder paths set from outside,
 * '|'-separated name matching, moving processed files into an archive folder under a timestamped
 * name, and XML persistence of warehouse objects. Objects are read by loading a file's text and
 * passing it to a lazily built serializer, and the quantity policies file is found in
 * UploadConvertFolder and loaded that way. The state is shared by every caller, so the folder
 * properties must be set before any lookup runs.
 */
using System;
using System.IO;
using NativeExcel;
using Alnotor.Warehouse;
using System.Reflection;
using System.Text;

namespace Alnotor.Connectivity.ExcelCsv
{
	public class Common
	{
		static string uploadFolder;
		static string uploadArchiveFolder;
		static string uploadConvertFolder;
		static string uploadConvertArchiveFolder;
		static string uploadTemplatesFolder;
		static string downloadFolder;
		static string downloadArchiveFolder;
		static string downloadConvertFolder;
		static string downloadTemplatesFolder;
		/// <summary>
		/// Alternative base names separated by '|'; GetQuantityPoliciesFileName tries them in order
		/// with an .xml extension.
		/// </summary>
		static string quantityPoliciesFileName = "QuantityPolicies|qty_pol";
		
		/// <summary>
		/// Created on the first use of Serializer and reused afterwards.
		/// </summary>
		static Alnotor.DataCollection.Xml.XmlSerializer serializer = null;

		public static string UploadFolder
		{
			get { return uploadFolder; }
			set { uploadFolder = value; }
		}
		public static string UploadArchiveFolder
		{
			get { return uploadArchiveFolder; }
			set { uploadArchiveFolder = value; }
		}
		public static string UploadConvertFolder
		{
			get { return uploadConvertFolder; }
			set { uploadConvertFolder = value; }
		}
		public static string UploadConvertArchiveFolder
		{
			get { return uploadConvertArchiveFolder; }
			set { uploadConvertArchiveFolder = value; }
		}
		public static string UploadTemplatesFolder
		{
			get { return uploadTemplatesFolder; }
			set { uploadTemplatesFolder = value; }
		}
		public static string DownloadFolder
		{
			get { return downloadFolder; }
			set { downloadFolder = value; }
		}
		public static string DownloadArchiveFolder
		{
			get { return downloadArchiveFolder; }
			set { downloadArchiveFolder = value; }
		}
		public static string DownloadConvertFolder
		{
			get { return downloadConvertFolder; }
			set { downloadConvertFolder = value; }
		}
		public static string DownloadTemplatesFolder
		{
			get { return downloadTemplatesFolder; }
			set { downloadTemplatesFolder = value; }
		}

		/// <summary>
		/// Case-insensitive, trimmed membership test against a '|'-separated list: names
		/// "Cells|places" with testName " CELLS " returns true, and an empty entry between two
		/// pipes matches only a blank testName.
		/// </summary>
		public static bool CheckName(string names, string testName)
		{
			string []ss = names.Split('|');
			testName = testName.Trim().ToLower();
			foreach(string s in ss)
			{
				if(s.Trim().ToLower() == testName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Moves the file into archiveFolder as "dd.MM.yy HH.mm &lt;name&gt;", overwriting any
		/// existing copy, so two files of the same name archived within one minute leave only the
		/// later copy; with no archive folder the file stays where it is.
		/// </summary>
		public static void BackupFile(string archiveFolder,string file)
		{
			if(archiveFolder == null || archiveFolder == "")
				return;
			File.Copy(file, Path.Combine(archiveFolder,DateTime.Now.ToString("dd.MM.yy HH.mm")+" "+Path.GetFileName(file)), true);
			File.Delete(file);
		}

		/// <summary>
		/// Same move as BackupFile, with the target fixed to UploadConvertArchiveFolder.
		/// </summary>
		public static void BackupUpload(string file)
		{
			if(uploadConvertArchiveFolder == null || uploadConvertArchiveFolder == "")
				return;
			File.Copy(file,Path.Combine(uploadConvertArchiveFolder,DateTime.Now.ToString("dd.MM.yy HH.mm")+" "+Path.GetFileName(file)), true);
			File.Delete(file);
		}

        internal static Alnotor.DataCollection.Xml.XmlSerializer Serializer
		{
			get
			{
				// Type registration and the namespace additions run once, on the first access;
				// every type in the assembly that defines Cell is registered.
				if (serializer == null)
				{
					serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
					Assembly asm = typeof(Alnotor.Warehouse.Cell).Assembly;
					foreach (Type t in asm.GetTypes())
						serializer.TypeProvider.Add(t);
					Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
					Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
				}
				return serializer;
			}
		}

		static string SaveObjectToString(object obj)
		{
			if (obj == null)
				return "";
			return Serializer.Serialize(obj);
		}

		static object LoadObjectFromString(string objectXml)
		{
			if (string.IsNullOrEmpty(objectXml))
				return null;
			return Serializer.Deserialize(objectXml);
		}

		static void SaveXmlContent(string filename, string content)
		{
			using (StreamWriter writer = new StreamWriter(filename, false, Encoding.UTF8))
			{
				writer.Write(content);
			}
		}

		/// <summary>
		/// A missing file yields an empty string, which LoadObjectFromString turns into null.
		/// </summary>
		static string LoadXmlContent(string filename)
		{
			if (!File.Exists(filename))
				return "";
			string content;
			using (StreamReader reader = new StreamReader(filename))
			{
				content = reader.ReadToEnd();
			}

			return content;
		}

		/// <summary>
		/// Returns null for a missing or empty file and also when deserialization throws, so
		/// callers cannot tell these cases apart.
		/// </summary>
		internal static object LoadObjectFromFile(string fileName)
		{
			string content = LoadXmlContent(fileName);
			try
			{
				return LoadObjectFromString(content);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// A null obj writes an empty file, and an existing file is replaced.
		/// </summary>
		static void SaveObjectToFile(object obj, string fileName)
		{
			string content = SaveObjectToString(obj);
			SaveXmlContent(fileName, content);
		}

		public static string GetQuantityPoliciesFileName()
		{
			// Returns the first candidate path that exists, or null when none does; with only
			// qty_pol.xml present, the second candidate is returned.
			string[] ss = quantityPoliciesFileName.Split('|');
			string fileName = null;
			foreach (string s in ss)
			{
				string fn = Path.Combine(uploadConvertFolder, s + ".xml");
				if (File.Exists(fn))
				{
					fileName = fn;
					break;
				}
			}
			return fileName;
		}
		public static QuantityPolicyCollection GetQuantityPolicies()
		{
			string fn = GetQuantityPoliciesFileName();
			if (string.IsNullOrEmpty(fn))
				return null;
			// Null when no file is found, when loading fails, or when the stored object is not a
			// QuantityPolicyCollection.
			return LoadObjectFromFile(fn) as QuantityPolicyCollection;
		} 

	}
}
