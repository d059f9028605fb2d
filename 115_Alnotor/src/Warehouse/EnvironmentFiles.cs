/*
 * Loads and saves the warehouse configuration as separate XML files under one directory. Document
 * types, operations, test operations and table descriptions each go to their own '.mslx' file,
 * while warehouses, common fields and the product schema use fixed file names. All reading and
 * writing goes through one shared XmlSerializer built on first use. Loading deserializes each file
 * and merges the object into an Environment by its runtime type, replacing same-named entries.
 * Saving writes each object, records its path in FilePath, and then deletes leftover '.mslx' files
 * that no saved object claimed. Further helpers copy a configuration between directories, zip a
 * backup and delete the additional files.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public static class EnvironmentFiles
	{
		#region Приватные поля класса

		/// <summary>
		/// Extension, without the dot, of the per-object configuration files; every directory scan
		/// and generated file name uses it.
		/// </summary>
		private static String additionExtension = "mslx";
		private static XmlSerializer serializer = null;

		#endregion Закрытые поля класса

		#region Внутренние методы класса

		public static XmlSerializer Serializer
		{
			get
			{
				// The lock makes concurrent first calls build and fill the serializer only once;
				// later calls still take the lock but return the cached instance.
				lock (typeof(EnvironmentFiles))
				{
					if (serializer == null)
					{
						serializer = new XmlSerializer();
						// The serializer must be filled with the model types before it can read or
						// write any configuration file.
						WarehouseModelReference.FillSerializer(serializer);
					}
					return serializer;
				}
			}
		}

		public static Boolean UpdateEnvironmentFromAdditionalFiles(Environment environment, String directory, Int32 iteration)
		{
			// Scans subdirectories too, so files saved under DocumentTypes, Metadata or operation
			// folders are all found.
			String[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
			Boolean result = true;
			foreach (String file in files)
			{
				// The load call comes before the && so every file is still loaded after an earlier
				// failure; the result ends up false if any file failed.
				result = UpdateEnvironmentFromAdditionalFile(environment, file) && result;
			}

			// Документы в старом формате
			String warehousesFile = Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
			// The fixed-name warehouses file is loaded too, but its outcome does not affect the
			// returned result.
			if (File.Exists(warehousesFile))
				UpdateEnvironmentFromAdditionalFile(environment, warehousesFile);

			// При повторной итерации - грузить остальные файлы, формат которых не изменился или ещё не изменялся в данной версии
			if (iteration >= 1)
			{
				String commonFieldsFile = Path.Combine(directory, "CommonFields.xml");
				if (File.Exists(commonFieldsFile))
					UpdateEnvironmentFromAdditionalFile(environment, commonFieldsFile);

				String productSchemaFile = Path.Combine(directory, "ProductSchema.xml");
				if (File.Exists(productSchemaFile))
					UpdateEnvironmentFromAdditionalFile(environment, productSchemaFile);
			}

			return result;
		}

		public static Boolean UpdateEnvironmentFromAdditionalFile(Environment environment, String filePath)
		{
			try
			{
				// A file that deserializes to null is skipped and still counts as success.
				Object obj = Serializer.DeserializeFile(filePath);
				if (obj == null)
					return true;

				if (obj is DocumentType)
				{
					DocumentType docType = obj as DocumentType;
					docType.FilePath = filePath;
					DocumentType ex = environment.DocumentTypes.FindByName(docType.Name);
					// A same-named entry is logged and replaced, so the file loaded last wins.
					if (ex != null)
					{
						Log.Write(String.Format(
							MultiLang.TR.Translate("AZ6yrw-320", "When loading the '{0}' file, the '{1}' document type was loaded, which is already present in the configuration. Finding two identical document types in the database will cause the entire database to work incorrectly."),
							filePath, docType.Name),
							Log.LogType.Warn);
						environment.DocumentTypes.Remove(ex);
					}

					environment.DocumentTypes.Add(docType);
				}
				else if (obj is Operation)
				{
					OperationCollection operations = environment.Operations;
					// TestOperation is checked inside the Operation branch, so such objects are
					// merged into TestOperations and every other operation into Operations.
					if (obj is TestOperation)
						operations = environment.TestOperations;

					Operation operation = obj as Operation;
					operation.FilePath = filePath;
					Operation ex = operations.FindByName(operation.Name);
					if (ex != null)
					{
						Log.Write(String.Format(
							MultiLang.TR.Translate("AZ6ysg-321", "When loading the '{0}' file, the '{1}' operation was loaded, which is already present in the configuration. Finding two identical operations in the database will lead to incorrect operation of the entire database."),
							filePath, operation.Name),
							Log.LogType.Warn);
						operations.Remove(ex);
					}

					operations.Add(operation);
				}
				else if (obj is DocumentTableInfo)
				{
					DocumentTableInfo docTableInfo = obj as DocumentTableInfo;
					docTableInfo.FilePath = filePath;
					DocumentTableInfo ex = environment.Tables.FindByName(docTableInfo.Name);
					if (ex != null)
					{
						Log.Write(String.Format(
							MultiLang.TR.Translate("AZ6ysw-322", "When loading the '{0}' file, the '{1}' table description was loaded, which is already present in the configuration. Finding two identical table descriptions in the database will cause the entire database to work incorrectly."),
							filePath, docTableInfo.Name),
							Log.LogType.Warn);
						environment.Tables.Remove(ex);
					}

					environment.Tables.Add(docTableInfo);
				}
				else if (obj is WarehouseCollection)
				{
					// Warehouses, common fields and the product schema replace the whole
					// environment value instead of merging into it.
					environment.Warehouses = obj as WarehouseCollection;
				}
				else if (obj is FieldInfoCollection)
				{
					environment.CommonFields = obj as FieldInfoCollection;
				}
				else if (obj is ProductSchema)
				{
					environment.ProductSchema = obj as ProductSchema;
				}
				// Objects of any other type are ignored and the file still counts as loaded.
				return true;
			}
			catch (Exception ex)
			{
				Log.Write(String.Format(
					MultiLang.TR.Translate("AZ6ytA-323", "The '{0}' configuration file could not be loaded correctly. The database will not work correctly."),
					filePath), ex, Log.LogType.Error);
				// A read or merge error is logged and turned into false, so one bad file does not
				// stop the remaining files from loading.
				return false;
			}
		}

		public static String PersistToFile(DocumentType docType, String directory)
		{
			String filePath = "";
			// A document type without a FilePath is new and needs a directory; it is named after
			// its Uni value, for example Uni "X" becomes "X.mslx" in that directory. A document
			// type that already has a path lets IActivityHelper choose the target.
			if (String.IsNullOrEmpty(docType.FilePath))
			{
				if (String.IsNullOrEmpty(directory))
					throw new ArgumentException(String.Format(MultiLang.TR.Translate("AZ6yuQ-324", "No directory specified for saving '{0}'"), docType.Name), "directory");

				filePath = Path.Combine(directory, docType.Uni + "." + additionExtension);
			}
			else
			{
				filePath = IActivityHelper.GetFilePath(docType, directory);
			}

			String filePathDirectory = Path.GetDirectoryName(filePath);
			// Creating the target folder first lets Serialize write into subfolders that do not
			// exist yet.
			if (!Directory.Exists(filePathDirectory))
				Directory.CreateDirectory(filePathDirectory);

			Serializer.Serialize(docType, filePath);
			// Storing the path makes later saves reuse it and lets PersistAllToFiles tell which
			// files are still in use.
			docType.FilePath = filePath;
			return filePath;
		}

		public static String PersistToFile(Operation operation, String directory = "")
		{
			String filePath = "";
			if (String.IsNullOrEmpty(operation.FilePath))
			{
				if (String.IsNullOrEmpty(directory))
					throw new ArgumentException(String.Format(MultiLang.TR.Translate("AZ6yuQ-324", "No directory specified for saving '{0}'"), operation.Name), "directory");
				// New operations get a file name built from the transliterated operation name,
				// prefixed with "Operation_".
				filePath = Path.Combine(directory, "Operation_" + operation.Name.GetBestTranslit(null) + "." + additionExtension);
			}
			else
			{
				filePath = IActivityHelper.GetFilePath(operation, directory);
			}

			String filePathDirectory = Path.GetDirectoryName(filePath);
			if (!Directory.Exists(filePathDirectory))
				Directory.CreateDirectory(filePathDirectory);

			Serializer.Serialize(operation, filePath);
			operation.FilePath = filePath;
			return filePath;
		}

		public static String PersistToFile(DocumentTableInfo docTableInfo, String directory = "")
		{
			String filePath = "";
			if (String.IsNullOrEmpty(docTableInfo.FilePath))
			{
				if (String.IsNullOrEmpty(directory))
					throw new ArgumentException(String.Format(MultiLang.TR.Translate("AZ6yuQ-324", "No directory specified for saving '{0}'"), docTableInfo.Name), "directory");
				filePath = Path.Combine(directory, "Table_" + docTableInfo.Uni + "." + additionExtension);
			}
			else
			{
				// With no directory the stored path is reused; with a directory the stored path is
				// kept while that file exists. Otherwise only its file name moves into the
				// directory, so "old/Table_x.mslx" plus directory "Metadata" becomes
				// "Metadata/Table_x.mslx".
				if (String.IsNullOrEmpty(directory))
					filePath = docTableInfo.FilePath;
				else if (File.Exists(docTableInfo.FilePath))
					filePath = docTableInfo.FilePath;
				else
					filePath = Path.Combine(directory, Path.GetFileName(docTableInfo.FilePath));
			}

			String filePathDirectory = Path.GetDirectoryName(filePath);
			if (!Directory.Exists(filePathDirectory))
				Directory.CreateDirectory(filePathDirectory);

			Serializer.Serialize(docTableInfo, filePath);
			docTableInfo.FilePath = filePath;
			return filePath;
		}

		public static void PersistToFile(FieldInfoCollection commonFields, String directory = "")
		{
			// Common fields always go to CommonFields.xml directly in the directory, overwriting
			// any earlier copy.
			if (String.IsNullOrEmpty(directory))
				throw new ArgumentException(MultiLang.TR.Translate("AZ6yvQ-325", "No directory specified for saving CommonFields"), "directory");

			String filePath = "";
			filePath = Path.Combine(directory, "CommonFields.xml");
			Serializer.Serialize(commonFields, filePath);
		}

		public static void PersistToFile(ProductSchema productSchema, String directory = "")
		{
			if (String.IsNullOrEmpty(directory))
				throw new ArgumentException(MultiLang.TR.Translate("AZ6yvg-326", "No directory specified for saving ProductSchema"), "directory");

			String filePath = "";
			filePath = Path.Combine(directory, "ProductSchema.xml");
			Serializer.Serialize(productSchema, filePath);
		}

		/// <summary>
		/// Deletes every '.mslx' file under the directory whose path, compared in lower case, is
		/// not the FilePath of one of the given table descriptions, so files of document types and
		/// operations are deleted by this too.
		/// </summary>
		public static void RemoveOldFiles(DocumentTableInfoCollection infos, String directory)
		{
			HashSet<String> existingFiles = new HashSet<String>();
			String[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
			foreach (DocumentTableInfo info in infos)
			{
				existingFiles.Add(info.FilePath.ToLower());
			}
			foreach (String file in files)
			{
				if (!existingFiles.Contains(file.ToLower()))
				{
					if (File.Exists(file))
						File.Delete(file);
				}
			}
		}

		public static String PersistToFile(WarehouseCollection warehouses, String directory = "")
		{
			if (String.IsNullOrEmpty(directory))
				throw new ArgumentException(MultiLang.TR.Translate("AZ6ywA-327", "The directory for saving the warehouse directory is not specified"), "directory");

			String filePath = "";
			filePath = Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
			Serializer.Serialize(warehouses, filePath);
			return filePath;
		}

		#endregion Внутренние методы класса

		#region Приватные методы класса

		/// <summary>
		/// Removes one entry that matches the file name ignoring case. If nothing matches, Find
		/// returns null and the list stays unchanged.
		/// </summary>
		private static void RemoveFileFromList(List<String> allFiles, String fileName)
		{
			if (allFiles == null || allFiles.Count == 0)
				return;

			String lfile = fileName.ToLower();
			String res = allFiles.Find(x => x.ToLower() == lfile);
			allFiles.Remove(res);
		}

		/// <summary>
		/// Delete failures are logged as warnings and do not stop the remaining deletions.
		/// </summary>
		private static void RemoveFiles(List<String> allFiles)
		{
			if (allFiles == null)
				return;

			foreach (String file in allFiles)
			{
				try
				{
					File.Delete(file);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6yxQ-328", "Failed to delete the '{0}'file"), file), ex, Log.LogType.Warn);
				}
			}
		}


		#endregion Приватные методы класса

		#region Экспортные методы класса для слоя обновлений

		/// <summary>
		/// Saves the whole environment and then deletes the '.mslx' files that existed before the
		/// save but were not written by it.
		/// </summary>
		public static void PersistAllToFiles(Environment environment, String directory)
		{
			if (String.IsNullOrEmpty(directory))
				throw new ArgumentException(MultiLang.TR.Translate("AZ6yxw-329", "No directory specified for saving additional configuration files"), "directory");

			PersistToFile(environment.ProductSchema, directory);
			PersistToFile(environment.CommonFields, directory);

			// The existing files are listed before the loops, so each path written below is struck
			// off and whatever is left at the end is deleted.
			String[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
			List<String> allFiles = new List<String>(files);

			foreach (DocumentType docType in environment.DocumentTypes)
			{
				// Document types go to the DocumentTypes subfolder unless they already have a file
				// path; the returned path is what gets struck off the list.
				String file = PersistToFile(docType, Path.Combine(directory, "DocumentTypes"));
				RemoveFileFromList(allFiles, file);
			}

			foreach (Operation operation in environment.Operations)
			{
				String file = PersistToFile(operation, Path.Combine(directory, operation.GetDefaultFileDirectory()));
				RemoveFileFromList(allFiles, file);
			}

			foreach (Operation operation in environment.TestOperations)
			{
				String file = PersistToFile(operation, Path.Combine(directory, operation.GetDefaultFileDirectory()));
				RemoveFileFromList(allFiles, file);
			}

			foreach (DocumentTableInfo docTableInfo in environment.Tables)
			{
				// Table descriptions are saved under the Metadata subfolder, or where their
				// existing FilePath allows.
				String file = PersistToFile(docTableInfo, Path.Combine(directory, "Metadata"));
				RemoveFileFromList(allFiles, file);
			}

			PersistToFile(environment.Warehouses, directory);

			RemoveFiles(allFiles);
		}

		// Copy file from one directory to another
		private static void CopyFile(String from, String to, String fileName, List<String> allFiles = null)
		{
			// A missing source file is skipped silently; an existing target is overwritten.
			String fromFile = Path.Combine(from, fileName);
			if (File.Exists(fromFile))
			{
				if (!Directory.Exists(to))
					Directory.CreateDirectory(to);

				String toFile = Path.Combine(to, fileName);
				File.Copy(fromFile, toFile, true);
				RemoveFileFromList(allFiles, fileName);
			}
		}

		private static void CopyFiles(String from, String to, String subDirName)
		{
			String fromDir = Path.Combine(from, subDirName);
			String toDir = Path.Combine(to, subDirName);
			List<String> localFiles = null;
			// Files already present in the target subfolder are collected here before any copying.
			if (Directory.Exists(toDir))
			{
				String[] localFile = Directory.GetFiles(toDir, "*." + additionExtension, SearchOption.TopDirectoryOnly);
				localFiles = new List<String>(localFile);
			}
			else
				Directory.CreateDirectory(toDir);

			// With no source subfolder, nothing is copied and the files collected from the target
			// subfolder are deleted.
			if (!Directory.Exists(fromDir))
			{
				RemoveFiles(localFiles);
				return;
			}

			String[] files = Directory.GetFiles(fromDir, "*." + additionExtension, SearchOption.TopDirectoryOnly);
			foreach (String filePath in files)
			{
				String fileName = Path.GetFileName(filePath);
				CopyFile(fromDir, toDir, fileName, localFiles);
			}

			RemoveFiles(localFiles);
		}

		public static void CopyEnvironment(String from, String to)
		{
			// Copying onto the same directory, compared ignoring case, would only overwrite files
			// with themselves, so it is skipped.
			if (String.Equals(from, to, StringComparison.CurrentCultureIgnoreCase))
				return;

			// The four fixed-name files are copied one by one; the per-object subfolders are
			// handled by CopyFiles.
			CopyFile(from, to, "Alnotor.Warehouse.Environment.xml");
			CopyFile(from, to, "Alnotor.Warehouse.Warehouses.xml");
			CopyFile(from, to, "CommonFields.xml");
			CopyFile(from, to, "ProductSchema.xml");

			CopyFiles(from, to, "DocumentTypes");
			CopyFiles(from, to, Operation.DefaultFileDirectory);
			CopyFiles(from, to, Operation.DefaultTestFileDirectory);
			CopyFiles(from, to, "Metadata");
		}

		public static void BackupEnvironment(String DocumentsPath, String DocumentBackupsPath, Boolean backups = true)
		{
			if (!backups)
				return;

			String sourceFilePath = Path.Combine(DocumentsPath, "Alnotor.Warehouse.Environment.xml");
			// Without the main environment file there is nothing to back up, and no archive is
			// made.
			if (!File.Exists(sourceFilePath))
				return;
			DateTime now = DateTime.Now;
			try
			{
				if (!Directory.Exists(DocumentBackupsPath))
					Directory.CreateDirectory(DocumentBackupsPath);
				// The archive name carries the current local time down to seconds, so each backup
				// gets its own file unless two run within the same second.
				String backFile = Path.Combine(DocumentBackupsPath, "Environment_(" + now.ToString("yyyyMMdd_HH.mm.ss") + ").zip");
				FastZip fastZip = new FastZip();
				fastZip.CompressionLevel = ModelOptions.CompressionLevel;
				// The filter takes the four fixed-name files and every '.mslx' file; the true
				// argument makes the zip include subdirectories.
				fastZip.CreateZip(backFile, DocumentsPath, true, @"\\Alnotor.Warehouse.Environment.xml;\\Alnotor.Warehouse.Warehouses.xml;\\CommonFields.xml;\\ProductSchema.xml;\\*.mslx");
			}
			catch (Exception ex)
			{
				// Backup errors are only logged, so a failed backup never stops the caller.
				Log.Write("Backup environment", ex);
			}
		}
		/// <summary>
		/// Deletes every '.mslx' file under the directory and the fixed-name warehouses file, but
		/// not CommonFields.xml or ProductSchema.xml. Each failure is logged and makes the result
		/// false, and deletion carries on with the next file.
		/// </summary>
		public static Boolean RemoveAdditionalFiles(String directory)
		{
			String[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
			Boolean result = true;
			foreach (String file in files)
			{
				try
				{
					File.Delete(file);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6yyA-330", "The '{0}' configuration file could not be deleted correctly. Carefully check the database and restore it from the backup if necessary."), file), ex, Log.LogType.Error);
					result = false;
				}
			}

			// Документы в старом формате
			String warehousesFile = Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
			if (File.Exists(warehousesFile))
			{
				try
				{
					File.Delete(warehousesFile);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6yyA-330", "The '{0}' configuration file could not be deleted correctly. Carefully check the database and restore it from the backup if necessary."), warehousesFile), ex, Log.LogType.Error);
					result = false;
				}
			}
			return result;
		}

		#endregion Экспортные методы класса для слоя обновлений
	}
}
