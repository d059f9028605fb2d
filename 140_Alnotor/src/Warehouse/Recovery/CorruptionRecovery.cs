using System;
using System.IO;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Exchanging;
using Microsoft.Data.Sqlite;
using CompactEntities = Alnotor.Warehouse.Compact;
using Platform = Alnotor.Platform;

namespace Alnotor.Warehouse.Recovery
{
    /// <summary>
    /// Detects corrupted local SQLite databases, deletes the corrupted file,
    /// resets the entity version and triggers a full forced re-exchange from the server.
    /// </summary>
    internal static class CorruptionRecovery
    {
        /// <summary>
        /// Primary SQLite result codes compared with SqliteErrorCode.
        /// </summary>
        private const int SqliteCorrupt = 11;        // SQLITE_CORRUPT
        private const int SqliteNotADb = 26;         // SQLITE_NOTADB

        /// <summary>
        /// Returns true when the given exception is identified as a local DB corruption.
        /// </summary>
        internal static bool IsCorruptionException(Exception ex)
        {
            if (ex == null)
                return false;

            // 1) Strongly-typed path through Microsoft.Data.Sqlite — most reliable.
            if (ex is SqliteException sqliteEx)
            {
                int code = sqliteEx.SqliteErrorCode;
                if (code == SqliteCorrupt || code == SqliteNotADb)
                    return true;
            }

            // 2) Fallback heuristic — for plugins / providers that may have wrapped exceptions.
            string msg = ex.Message ?? string.Empty;
            // Substring checks catch corruption reported only through message text, such as
            // wrapped exceptions.
            if (msg.IndexOf("malformed", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            if (msg.IndexOf("not a database", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Entry point for catch-sites that already receive a livePath.
        /// Performs recovery when the exception is identified as a corruption.
        /// </summary>
        internal static void ReportIfCorrupt(Exception ex, string livePath)
        {
            if (!IsCorruptionException(ex))
                return;

            // A null or empty path is ignored inside Handle.
            Handle(livePath);
        }

        /// <summary>
        /// On startup removes any leftover *.replacing / *.replacing_old files of the local DB.
        /// </summary>
        internal static void CleanupLeftoverFiles(string root)
        {
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                return;

            // The recursive search covers subfolders. A failure in one pattern is logged and does
            // not stop the other pattern.
            DeleteFilesByPattern(root, "*.replacing");
            DeleteFilesByPattern(root, "*.replacing_old");
        }

        private static void DeleteFilesByPattern(string root, string searchPattern)
        {
            try
            {
                var files = Directory.GetFiles(root, searchPattern, SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    try
                    {
                        // Each file is deleted separately, so one locked file does not block the
                        // rest.
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("CorruptionRecovery.CleanupLeftoverFiles: delete failed " + file, ex, Log.LogType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("CorruptionRecovery.CleanupLeftoverFiles warning (" + searchPattern + ")", ex, Log.LogType.Error);
            }
        }

        private static void Handle(string livePath)
        {
            if (string.IsNullOrEmpty(livePath))
                return;

            // Each step catches and logs its own errors, so the force exchange is attempted even
            // when delete or reset fails.
            Log.Write("CorruptionRecovery: handling corruption for " + livePath, Log.LogType.Error);

            // 1) Delete the corrupted file.
            try
            {
                if (File.Exists(livePath))
                    File.Delete(livePath);
            }
            catch (Exception ex)
            {
                Log.Write("CorruptionRecovery: delete failed " + livePath, ex, Log.LogType.Error);
            }

            // 2) Reset the entity version so that the next exchange re-pulls everything from scratch.
            string entityName = ResolveEntityName(livePath);
            if (!string.IsNullOrEmpty(entityName))
            {
                try
                {
                    EntityVersionsManager.Instance.ResetVersionByEntityName(entityName);
                }
                catch (Exception ex)
                {
                    Log.Write("CorruptionRecovery: reset version failed " + entityName, ex, Log.LogType.Error);
                }
            }

            // 3) Trigger a force exchange with the server.
            try
            {
                ConnectionManager.SendForceExchange();
            }
            catch (Exception ex)
            {
                Log.Write("CorruptionRecovery: force exchange failed", ex, Log.LogType.Error);
            }
        }

        private static string ResolveEntityName(string livePath)
        {
            if (string.IsNullOrEmpty(livePath))
                return null;

            // Do not reset versions for files inside the documents folder.
            string docsRoot = PathConfiguration.DocumentsPath;
            // Prefix match is ordinal and case-sensitive; such files are deleted but no version is
            // reset.
            if (!string.IsNullOrEmpty(docsRoot) && livePath.StartsWith(docsRoot, StringComparison.Ordinal))
                return null;

            string fileName = Path.GetFileNameWithoutExtension(livePath);
            if (string.IsNullOrEmpty(fileName))
                return null;

            // Table.<Entity>.db pattern — version key is "#Table:<Entity>".
            const string tableMarker = "Table.";
            // For example "Table.Items.db" gives "#Table:Items", while a file named just "Table."
            // falls through and uses its own name.
            if (fileName.StartsWith(tableMarker, StringComparison.OrdinalIgnoreCase)
                && fileName.Length > tableMarker.Length)
            {
                string entity = fileName.Substring(tableMarker.Length);
                return "#Table:" + entity;
            }

            // Other files use the file name as the entity name.
            return fileName;
        }
    }
}
