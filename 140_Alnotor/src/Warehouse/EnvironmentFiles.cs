/*
 * Loads and deletes the configuration files that fill the shared Environment with document types,
 * operations, table descriptions, warehouses, common fields and the product schema. Both public
 * entry points scan the directory tree for files with the addition extension and then look for a
 * warehouses XML file in the top directory only. Loading passes each file to
 * UpdateEnvironmentFromAdditionalFile, which deserializes it and files the result by its runtime
 * type. Named items replace any entry with the same name, so the last file loaded wins, while the
 * three whole-object kinds overwrite the current value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
  /// <summary>
  /// Operates with additional files, in which elements of the base are stored.
  /// </summary>
  static class EnvironmentFiles
  {
    static string additionExtension = "mslx";
    /// <summary>
    /// Fetched from DataExchanging on every use, so loading goes through that shared serializer's
    /// setup.
    /// </summary>
    static XmlSerializer Serializer
    {
      get { return Alnotor.Warehouse.Compact.DataExchanging.Serializer; }
    }

    /// <summary>
    /// Returns true when nothing was found or every delete worked; a failed delete is logged and
    /// the loop goes on, so one locked file does not stop the rest.
    /// </summary>
    public static bool RemoveAdditionalFiles(string directory)
    {
      // The search covers every subdirectory; a missing directory throws here, outside any try
      // block.
      string[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
      bool success = true;
      foreach (string file in files)
      {
        try
        {
          File.Delete(file);
        }
        catch (Exception ex)
        {
          Log.Write(string.Format("Не удалось корректно удалить файл конфигурации '{0}'."
               + " Внимательно проверьте базу и при необходимости восстановите из бэкапа.", file), ex, Log.LogType.Info);
          success = false;
        }

      }

      // Only the top directory is checked for this file, unlike the recursive search above.
      string filePath = Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
      if (File.Exists(filePath))
      {
        try
        {
          File.Delete(filePath);
        }
        catch (Exception ex)
        {
          Log.Write(string.Format("Не удалось корректно удалить файл конфигурации '{0}'."
               + " Внимательно проверьте базу и при необходимости восстановите из бэкапа.", filePath), ex, Log.LogType.Info);
          success = false;
        }
      }

      return success;
    }

    /// <summary>
    /// The returned flag reflects only the files with the addition extension; the loads of the
    /// fixed-name XML files below do not change it.
    /// </summary>
    public static bool UpdateEnvironmentFromAdditionalFiles(string directory, int iteration)
    {
      string[] files = Directory.GetFiles(directory, "*." + additionExtension, SearchOption.AllDirectories);
      bool success = true;
      foreach (string file in files)
        success = UpdateEnvironmentFromAdditionalFile(file) && success;
      string filePath = Path.Combine(directory, "Alnotor.Warehouse.Warehouses.xml");
      if (File.Exists(filePath))
      {
        UpdateEnvironmentFromAdditionalFile(filePath);
      }
      // CommonFields.xml and ProductSchema.xml are read only when iteration is 1 or more, so a
      // call with iteration 0 loads just the other files.
      if (iteration >= 1)
      {
        filePath = Path.Combine(directory, "CommonFields.xml");
        if (File.Exists(filePath))
        {
          UpdateEnvironmentFromAdditionalFile(filePath);
        }
        filePath = Path.Combine(directory, "ProductSchema.xml");
        if (File.Exists(filePath))
        {
          UpdateEnvironmentFromAdditionalFile(filePath);
        }
      }


      return success;
    }

    /// <summary>
    /// Returns false only when an exception is thrown, after logging it. A null result or an object
    /// of an unlisted type is ignored and still counts as success.
    /// </summary>
    public static bool UpdateEnvironmentFromAdditionalFile(string filePath)
    {
      try
      {
        object obj = Serializer.DeserializeFile(filePath);
        if (obj != null)
        {
          if (obj is DocumentType)
          {
            DocumentType pdt = obj as DocumentType;
            // The loaded object records the file it came from.
            pdt.FilePath = filePath;
            DocumentType edt = Environment.DocumentTypes.FindByName(pdt.Name);
            // A duplicate name is logged as a warning, the existing entry is removed and the new
            // one is added, so the file read later replaces the earlier one.
            if (edt != null)
            {
              Log.Write(string.Format("При загрузке файла '{0}', был загружен тип документа '{1}', "
                  + "который уже присутствует в конфигурации. "
                  + "Нахождение в базе двух одинаковых типов документов приведет к некорректной работе всей базы."
                , filePath, pdt.Name), Log.LogType.Warning);
              Environment.DocumentTypes.Remove(edt);
            }
            Environment.DocumentTypes.Add(pdt);
          }
          else if (obj is Operation)
          {
            OperationCollection oc = Environment.Operations;
            // Test operations are also Operations, so this check moves them to their own
            // collection before any name lookup.
            if (obj is TestOperation)
              oc = Environment.TestOperations;
            Operation po = obj as Operation;
            po.FilePath = filePath;
            Operation eo = oc.FindByName(po.Name);
            if (eo != null)
            {
              Log.Write(string.Format("При загрузке файла '{0}', была загружена операция '{1}', "
                  + "которая уже присутствует в конфигурации."
                  + " Нахождение в базе двух одинаковых операций приведет к некорректной работе всей базы.", filePath, po.Name),
                Log.LogType.Warning);
              oc.Remove(eo);
            }
            oc.Add(po);
          }
          else if (obj is DocumentTableInfo)
          {
            DocumentTableInfo pti = obj as DocumentTableInfo;
            pti.FilePath = filePath;
            DocumentTableInfo eti = Environment.Tables.FindByName(pti.Name);
            if (eti != null)
            {
              Log.Write(string.Format("При загрузке файла '{0}', было загружено описание таблицы '{1}', "
                  + "которое уже присутствует в конфигурации. "
                  + "Нахождение в базе двух одинаковых описаний таблиц приведет к некорректной работе всей базы.", filePath, pti.Name),
                Log.LogType.Warning);
              Environment.Tables.Remove(eti);
            }
            Environment.Tables.Add(pti);
          }
          else if (obj is WarehouseCollection)
          {
            // Whole collections and the schema replace the current value outright, with no
            // duplicate check.
            Environment.InternalSetWarehouseCollection(obj as WarehouseCollection);
          }
          else if (obj is FieldInfoCollection)
          {
            Environment.InternalSetCommonFields(obj as FieldInfoCollection);
          }
          else if (obj is ProductSchema)
          {
            Environment.ProductSchema = obj as ProductSchema;
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        Log.Write(string.Format("Не удалось корректно загрузить файл конфигурации '{0}'."
                  + " База будет работать некорректно."
                    , filePath), ex, Log.LogType.Info);
        return false;
      }
    }
  }
}
