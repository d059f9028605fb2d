/*
 * Moves the shared Environment's configuration between memory and XML files under a directory.
 * Loading reads every .mslx file, then the warehouses, common fields and product schema files, and
 * dispatches on the type of each deserialized object. A same-named document type, operation or
 * table description already loaded is replaced, so the later file wins. Saving writes each of
 * these objects to its own file, keeping its recorded FilePath where possible and storing the
 * final path back on it. PersistAllToFiles drives every writer and deletes leftover .mslx files.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    internal static class EnvironmentFiles
    {
        /// <summary>
        /// Every file here is read and written through the model's shared serializer, so the file
        /// format is whatever WarehouseModel.Serializer defines.
        /// </summary>
        private static Alnotor.DataCollection.Xml.XmlSerializer Serializer
        {
            get { return WarehouseModel.Serializer; }
        }

        /// <summary>
        /// Удаляет все файлы конфигурации, импортированные в базу, с директории директории
        /// </summary>
        /// <param name="directory">директория, в которой требуется удалить файлы</param>
        /// <returns>Были ли все файлы успешно удалены</returns>
        public static bool RemoveAdditionalFiles(string directory)
        {
            // The search includes subdirectories, so .mslx files anywhere below directory are
            // deleted. A failed delete is logged and the loop continues with the rest; the method
            // then returns false.
            string[] files = System.IO.Directory.GetFiles(directory, "*." + additionExtension, System.IO.SearchOption.AllDirectories);
            bool retbool = true;
            foreach (string file in files)
            {
                try
                {
                    System.IO.File.Delete(file);
                }
                catch (Exception err)
                {
                    Alnotor.Log.Write(string.Format("Не удалось корректно удалить файл конфигурации '{0}'. Внимательно проверьте базу и при необходимости восстановите из бэкапа.", file),
                        err, Log.LogType.File);
                    retbool = false;
                }
            }
            // The warehouses file has an .xml extension and does not match the .mslx pattern, so
            // it is looked for only at the top of directory and deleted separately.
            var warehouses = System.IO.Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
            if (System.IO.File.Exists(warehouses))
            {
                try
                {
                    System.IO.File.Delete(warehouses);
                }
                catch (Exception err)
                {
                    Alnotor.Log.Write(string.Format("Не удалось корректно удалить файл конфигурации '{0}'. Внимательно проверьте базу и при необходимости восстановите из бэкапа.", warehouses),
                        err, Log.LogType.File);
                    retbool = false;
                }
            }
            return retbool;
        }
        /// <summary>
        /// Обновляет состояние кэша по файлам в указанной директории
        /// </summary>
        /// <param name="directory">директория с файлами</param>
        public static bool UpdateEnvironmentFromAdditionalFiles(string directory, int iteration)
        {
            // Files are loaded in the order Directory.GetFiles returns them, which is not sorted.
            // When two files hold the same name, which one survives depends on that order.
            string[] files = System.IO.Directory.GetFiles(directory, "*." + additionExtension, System.IO.SearchOption.AllDirectories);
            bool retbool = true;
            foreach (string file in files)
            {
                // Every .mslx file is loaded even after one fails; false is returned if any failed.
                retbool = UpdateEnvironmentFromAdditionalFile(file) && retbool;
            }
            // The warehouses file loads after all .mslx files, and its success or failure does not
            // change the returned value.
            var warehouses = System.IO.Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
            if (System.IO.File.Exists(warehouses))
            {
                UpdateEnvironmentFromAdditionalFile(warehouses);
            }
            // An iteration below 1 skips the common fields and product schema files. From 1
            // upward, both are loaded last, and their results are also not counted in the return
            // value.
            if (iteration >= 1)
            {
                string pathToCommonFields = System.IO.Path.Combine(directory, "CommonFields.xml");
                if (System.IO.File.Exists(pathToCommonFields))
                {
                    UpdateEnvironmentFromAdditionalFile(pathToCommonFields);
                }

                string pathToProductSchema = System.IO.Path.Combine(directory, "ProductSchema.xml");
                if (System.IO.File.Exists(pathToProductSchema))
                {
                    UpdateEnvironmentFromAdditionalFile(pathToProductSchema);
                }
            }
            return retbool;
        }
        /// <summary>
        /// Обновляет состояние кэша по указанному файлу
        /// </summary>
        /// <param name="filePath">путь к файлу</param>
        public static bool UpdateEnvironmentFromAdditionalFile(string filePath)
        {
            try
            {
                // The same call handles every file, so the object's type comes from the file
                // contents, not its name. A null result or an object of any other type is ignored
                // and still reported as success.
                object o = Serializer.DeserializeFile(filePath);
                if (o != null)
                {
                    if (o is DocumentType)
                    {
                        DocumentType docType = o as DocumentType;
                        // FilePath is recorded before the type is added, so a later PersistToFile
                        // writes back to this same file.
                        docType.FilePath = filePath;
                        // A document type with the same Name is logged as a warning and removed
                        // before the new one is added, so only the last loaded copy stays.
                        DocumentType existDocType = Environment.DocumentTypes.FindByName(docType.Name);
                        if (existDocType != null)
                        {
                            Log.Write(String.Format("При загрузке файла '{0}', был загружен тип документа '{1}', " +
                                "который уже присутствует в конфигурации. Нахождение в базе двух одинаковых типов документов приведет к некорректной работе всей базы.", filePath, docType.Name), Log.LogType.Warning);
                            Environment.DocumentTypes.Remove(existDocType);
                        }
                        Environment.DocumentTypes.Add(docType);
                    }
                    else if (o is Operation)
                    {
                        OperationCollection coll = Environment.Operations;
                        // Any object reaching this branch is an Operation. A TestOperation among
                        // them goes to TestOperations, so name clashes are checked only within the
                        // matching collection.
                        if (o is TestOperation)
                        {
                            coll = Environment.TestOperations;
                        }
                        Operation operation = o as Operation;
                        operation.FilePath = filePath;
                        Operation existOperation = coll.FindByName(operation.Name);
                        if (existOperation != null)
                        {
                            Log.Write(String.Format("При загрузке файла '{0}', была загружена операция '{1}', " +
                                "которая уже присутствует в конфигурации. Нахождение в базе двух одинаковых операций приведет к некорректной работе всей базы.", filePath, operation.Name), Log.LogType.Warning);
                            coll.Remove(existOperation);
                        }
                        coll.Add(operation);
                    }
                    else if (o is DocumentTableInfo)
                    {
                        DocumentTableInfo info = o as DocumentTableInfo;
                        info.FilePath = filePath;
                        DocumentTableInfo existInfo = Environment.Tables.FindByName(info.Name);
                        if (existInfo != null)
                        {
                            Log.Write(String.Format("При загрузке файла '{0}', было загружено описание таблицы '{1}', " +
                                "которое уже присутствует в конфигурации. Нахождение в базе двух одинаковых описаний таблиц приведет к некорректной работе всей базы.", filePath, info.Name), Log.LogType.Warning);
                            Environment.Tables.Remove(existInfo);
                        }
                        Environment.Tables.Add(info);
                    }
                    else if (o is WarehouseCollection)
                    {
                        // Warehouses, common fields and the product schema are replaced as whole
                        // objects rather than merged with what was loaded before.
                        Environment.InternalSetWarehouseCollection(o as WarehouseCollection);
                    }
                    else if (o is FieldInfoCollection)
                    {
                        Environment.InternalSetCommonFields(o as FieldInfoCollection);
                    }
                    else if (o is ProductSchema)
                    {
                        Environment.ProductSchema = o as ProductSchema;
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                // Any exception from reading, deserializing or adding is logged and turned into
                // false. One bad file therefore does not stop the loop in
                // UpdateEnvironmentFromAdditionalFiles.
                Alnotor.Log.Write(string.Format("Не удалось корректно загрузить файл конфигурации '{0}'. База будет работать некорректно.", filePath),
                    err, Log.LogType.File);
                return false;
            }
        }
        /// <summary>
        /// Сохраняет тип документа в файл конфигурации
        /// </summary>
        /// <param name="directory">директория, в которой нужно создать файлы конфигурации</param>
        public static string PersistToFile(DocumentType docType, string directory = "")
        {
            // There are four path cases. A never-saved type goes to directory
            // (DocumentsPath/DocumentTypes by default) as Uni plus .mslx. With no directory given,
            // a saved type keeps its path. With a directory given, it keeps its path if that file
            // still exists. Only when the old file is gone is the old file name placed inside
            // directory, so FilePath old/A.mslx (missing) with directory D gives D/A.mslx.
            string filePath = "";
            if (string.IsNullOrEmpty(docType.FilePath))
            {
                // мы новый документ - кладем его в директорию директория
                if (String.IsNullOrEmpty(directory))
                {
                    directory = System.IO.Path.Combine(PathConfiguration.DocumentsPath, "DocumentTypes");
                }
                filePath = System.IO.Path.Combine(directory, docType.Uni + "." + additionExtension);
            }
            else if (String.IsNullOrEmpty(directory))
            {
                // нам не сказали в какую директорию переносить. упоминаний в реальной директории тоже нет смысла оставлять
                filePath = docType.FilePath;
            }
            else if (System.IO.File.Exists(docType.FilePath))
            {
                // тут остается файл как был
                filePath = docType.FilePath;
            }
            else
            {
                // документ пришел из внешнего источника (не синхронизация)
                filePath = System.IO.Path.Combine(directory, System.IO.Path.GetFileName(docType.FilePath));
            }
            // The target directory is created first so Serialize can write into a fresh tree.
            string docPath = System.IO.Path.GetDirectoryName(filePath);
            if (!System.IO.Directory.Exists(docPath))
            {
                System.IO.Directory.CreateDirectory(docPath);
            }
            Serializer.Serialize(docType, filePath);
            // The final path is stored on the object and returned; PersistAllToFiles uses the
            // returned path to spare this file from deletion.
            docType.FilePath = filePath;
            return filePath;
        }

        /// <summary>
        /// Depth-first search for fileName, ignoring case. Files directly in baseDir are checked
        /// before any subdirectory, and subdirectories are searched one after another, so the first
        /// match in that order is returned. It returns null when nothing matches.
        /// Directory.GetFiles throws if baseDir does not exist.
        /// </summary>
        private static string FindActivityFile(string baseDir, string fileName)
        {
            var files = System.IO.Directory.GetFiles(baseDir, "*." + additionExtension);
            foreach (var curFile in files)
            {
                var curFileName = System.IO.Path.GetFileName(curFile);
                if (string.Equals(curFileName, fileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return curFile;
                }
            }
            var activityDirs = System.IO.Directory.GetDirectories(baseDir);
            foreach (var activityDir in activityDirs)
            {
                var foundFile = FindActivityFile(activityDir, fileName);
                if (foundFile != null)
                    return foundFile;
            }
            return null;
        }

        public static string GetDocumentTypeFilePath(DocumentType docType, string sourceDocTypeName)
        {
            // trying to calculate the hard way
            var uni = Translit.GetBestTranslit(sourceDocTypeName, null);
            if (docType.Name == sourceDocTypeName)
            {
                uni = docType.Uni;
            }

            string docTypesDirPath = System.IO.Path.Combine(PathConfiguration.DocumentsPath, "DocumentTypes");
            string docTypeFileName = uni + "." + additionExtension;
            return FindActivityFile(docTypesDirPath, docTypeFileName);
        }

        public static string GetOperationFilePath(Operation operation, string operationName)
        {
            string operDirPath = System.IO.Path.Combine(PathConfiguration.DocumentsPath, operation.GetDefaultFileDirectory());
            // Operation files are named Operation_ plus the transliterated name and .mslx, the
            // same rule PersistToFile uses for new operations. If the default directory is missing
            // or holds no such file, the expected path there is returned, so the result is never
            // null.
            string operFileName = "Operation_" + Translit.GetBestTranslit(operationName, null) + "." + additionExtension;
            string filePath = System.IO.Directory.Exists(operDirPath) ? FindActivityFile(operDirPath, operFileName) : null;
            if (filePath == null)
            {
                filePath = System.IO.Path.Combine(operDirPath, operFileName);
            }
            return filePath;
        }

        /// <summary>
        /// Uses the same four-way path choice as the DocumentType overload. New operations go to
        /// their own default directory, named Operation_ plus the transliterated Name.
        /// </summary>
        public static string PersistToFile(Operation operation, string directory = "")
        {
            string filePath = "";
            if (string.IsNullOrEmpty(operation.FilePath))
            {
                // мы новый документ - кладем его в директорию директория
                if (String.IsNullOrEmpty(directory))
                {
                    directory = System.IO.Path.Combine(PathConfiguration.DocumentsPath, operation.GetDefaultFileDirectory());
                }
                filePath = System.IO.Path.Combine(directory, "Operation_" + Translit.GetBestTranslit(operation.Name, null)
                    + "." + additionExtension);
            }
            else if (String.IsNullOrEmpty(directory))
            {
                // нам не сказали в какую директорию переносить. упоминаний в реальной директории тоже нет смысла оставлять
                filePath = operation.FilePath;
            }
            else if (System.IO.File.Exists(operation.FilePath))
            {
                // тут остается файл как был
                filePath = operation.FilePath;
            }
            else
            {
                // документ пришел из внешнего источника (не синхронизация)
                filePath = System.IO.Path.Combine(directory, System.IO.Path.GetFileName(operation.FilePath));
            }
            string docPath = System.IO.Path.GetDirectoryName(filePath);
            if (!System.IO.Directory.Exists(docPath))
            {
                System.IO.Directory.CreateDirectory(docPath);
            }
            Serializer.Serialize(operation, filePath);
            operation.FilePath = filePath;
            return filePath;
        }

        /// <summary>
        /// Uses the same path choice again; new table descriptions go to DocumentsPath/Metadata,
        /// named Table_ plus Uni.
        /// </summary>
        public static string PersistToFile(DocumentTableInfo docTableInfo, string directory = "")
        {
            string filePath = "";
            if (string.IsNullOrEmpty(docTableInfo.FilePath))
            {
                // мы новый документ - кладем его в директорию директория
                if (String.IsNullOrEmpty(directory))
                {
                    directory = System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Metadata");
                }
                filePath = System.IO.Path.Combine(directory, "Table_" + docTableInfo.Uni
                    + "." + additionExtension);
            }
            else if (String.IsNullOrEmpty(directory))
            {
                // нам не сказали в какую директорию переносить. упоминаний в реальной директории тоже нет смысла оставлять
                filePath = docTableInfo.FilePath;
            }
            else if (System.IO.File.Exists(docTableInfo.FilePath))
            {
                // тут остается файл как был
                filePath = docTableInfo.FilePath;
            }
            else
            {
                // документ пришел из внешнего источника (не синхронизация)
                filePath = System.IO.Path.Combine(directory, System.IO.Path.GetFileName(docTableInfo.FilePath));
            }
            string docPath = System.IO.Path.GetDirectoryName(filePath);
            if (!System.IO.Directory.Exists(docPath))
            {
                System.IO.Directory.CreateDirectory(docPath);
            }
            Serializer.Serialize(docTableInfo, filePath);
            docTableInfo.FilePath = filePath;
            return filePath;
        }
        
        /// <summary>
        /// Deletes each .mslx file under DocumentsPath/Metadata whose path is not the FilePath of a
        /// given table description. Paths are compared as whole strings in lower case.
        /// </summary>
        public static void RemoveOldFiles(DocumentTableInfoCollection infos)
        {
            System.Collections.Generic.HashSet<string> filesInDb = new System.Collections.Generic.HashSet<string>();
            string directory = System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Metadata");
            var dirFiles = System.IO.Directory.GetFiles(directory, "*." + additionExtension, System.IO.SearchOption.AllDirectories);
            
            foreach (DocumentTableInfo curInfo in infos)
            {
                filesInDb.Add(curInfo.FilePath.ToLower());                
            }
            foreach (var curDirFile in dirFiles)
            {
                // The existence check skips a listed file that is already gone, so File.Delete is
                // only called on files that were found present.
                if (!filesInDb.Contains(curDirFile.ToLower()) && System.IO.File.Exists(curDirFile))
                {
                    System.IO.File.Delete(curDirFile);
                }
            }
        }

        /// <summary>
        /// Warehouses, common fields and the product schema are each written to one fixed file name
        /// at the top of directory, DocumentsPath by default. Unlike the per-object overloads,
        /// these do not create the directory and return nothing.
        /// </summary>
        public static void PersistToFile(WarehouseCollection warehouses, string directory = "")
        {
            if (String.IsNullOrEmpty(directory))
            {
                directory = PathConfiguration.DocumentsPath;
            }
            string filePath = System.IO.Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
            Serializer.Serialize(warehouses, filePath);
        }

        public static void PersistToFile(FieldInfoCollection commonFields, string directory = "")
        {
            if (String.IsNullOrEmpty(directory))
            {
                directory = PathConfiguration.DocumentsPath;
            }
            string filePath = System.IO.Path.Combine(directory, "CommonFields.xml");
            Serializer.Serialize(commonFields, filePath);
        }

        public static void PersistToFile(ProductSchema productSchema, string directory = "")
        {
            if (String.IsNullOrEmpty(directory))
            {
                directory = PathConfiguration.DocumentsPath;
            }
            string filePath = System.IO.Path.Combine(directory, "ProductSchema.xml");
            Serializer.Serialize(productSchema, filePath);
        }

        /// <summary>
        /// The extension is shared by every per-object configuration file, and loading, saving and
        /// cleanup all search by it. Files written under any other extension would not be found by
        /// them.
        /// </summary>
        private static string additionExtension = "mslx";
        /// <summary>
        /// Пересоздает файлы конфигурации по текущему состоянию базы
        /// </summary>
        /// <param name="directory">директория, в которой нужно создать файлы конфигурации</param>
        /// <param name="removeWaste">удалять ли из директории директория все остальные файлы и всё лишнее</param>
        public static void PersistAllToFiles(string directory = "", bool removeWaste = true)
        {
            if (String.IsNullOrEmpty(directory))
            {
                directory = PathConfiguration.DocumentsPath;
            }

            // The product schema and common fields are written first. As .xml files, they are
            // never candidates for the cleanup below.
            PersistToFile(Environment.ProductSchema, directory);

            PersistToFile(Environment.CommonFields, directory);

            // The list of existing .mslx files is taken before any object is saved. Each path
            // written below is struck from it, so what remains are files no object claims.
            string[] files = System.IO.Directory.GetFiles(directory, "*." + additionExtension, System.IO.SearchOption.AllDirectories);

            List<string> leftFiles = new List<string>(files);
            foreach (DocumentType docType in Environment.DocumentTypes)
            {
                // With a directory given, an object whose old file still exists keeps that file,
                // even outside directory, following PersistToFile's path rules.
                var tgtFile = PersistToFile(docType, System.IO.Path.Combine(directory, "DocumentTypes"));
                var lfile = tgtFile.ToLower();
                // The match ignores case. If nothing matches, as for a newly created file, found
                // is null and Remove(null) leaves the list unchanged.
                var found = leftFiles.Find(x => x.ToLower() == lfile);
                leftFiles.Remove(found);
            }
            foreach (Operation operation in Environment.Operations)
            {
                var tgtFile = PersistToFile(operation, System.IO.Path.Combine(directory, operation.GetDefaultFileDirectory()));
                var lfile = tgtFile.ToLower();
                var found = leftFiles.Find(x => x.ToLower() == lfile);
                leftFiles.Remove(found);
            }
            foreach (Operation operation in Environment.TestOperations)
            {
                var tgtFile = PersistToFile(operation, System.IO.Path.Combine(directory, operation.GetDefaultFileDirectory()));
                var lfile = tgtFile.ToLower();
                var found = leftFiles.Find(x => x.ToLower() == lfile);
                leftFiles.Remove(found);
            }
            foreach (DocumentTableInfo table in Environment.Tables)
            {
                // A table without a path takes the FilePath of the same-named entry FindByName
                // returns. It then overwrites that file instead of creating a second Table_ file.
                if (string.IsNullOrEmpty(table.FilePath))
                {
                    var tmp = Environment.Tables.FindByName(table.Name);
                    if (tmp != null && !string.IsNullOrEmpty(tmp.FilePath))
                    {
                        table.FilePath = tmp.FilePath;
                    }
                }
                var tgtFile = PersistToFile(table, System.IO.Path.Combine(directory, "Metadata"));
                var lfile = tgtFile.ToLower();
                var found = leftFiles.Find(x => x.ToLower() == lfile);
                leftFiles.Remove(found);
            }
            // With removeWaste, every unclaimed .mslx file under directory is deleted. A failed
            // delete is logged as a warning and does not stop the save.
            if (removeWaste)
            {
                foreach (string file in leftFiles)
                {
                    try
                    {
                        System.IO.File.Delete(file);
                    }
                    catch (Exception err)
                    {
                        Alnotor.Log.Write("Не удалось удалить файл '" + file + "'",
                            err, Log.LogType.Warning);
                    }
                }
            }
            // The warehouses file is written last, after cleanup, and its .xml name keeps it out
            // of the deletion list.
            PersistToFile(Environment.Warehouses, directory);
        }
    }
}
