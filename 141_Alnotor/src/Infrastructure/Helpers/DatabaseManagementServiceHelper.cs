/*
 * Builds transfer objects for a database instance. FillDatabaseDTO combines the instance's own id,
 * name, comment, app data and marking with machine-wide values. FillDatabaseForDeletionDTO carries
 * only the server, database and client ids. Both read the server prefix and the client id from the
 * same sources.
 */
using System;
using Alnotor.LK;
using Alnotor.LK.Models;

namespace Alnotor.Infrastructure.Helpers
{
    public static class DatabaseManagementServiceHelper
    {
        public static DatabaseDTO FillDatabaseDTO(AppInstance databaseInstance)
        {

            // CreateDate is the creation time of the instance folder, in local time, formatted to
            // whole seconds with a literal z appended.
            var database = new DatabaseDTO
            {
                ServerId = WinMachineHardwareId.ServerPrefixValue(),
                DatabaseId = databaseInstance.Id,
                DatabaseName = databaseInstance.Name,
                DatabaseDescription = databaseInstance.Comment,
                CreateDate = System.IO.Directory.GetCreationTime(databaseInstance.Folder).ToString("yyyy-MM-dd'T'HH:mm:ss'z'"),
                ClientId = LKConnectionSettings.GetUserId(),
                ProductId = databaseInstance.AppId,
                ProductName = databaseInstance.AppName, 
                ProductVersion = databaseInstance.GetAppDescription().AppVersion.ToString(),
                ServerVersion = PlatformComponents.GetMsiPlatformVersion(false).ToString(),
            };
            // Marking is read from the instance settings with an empty-string fallback. The as
            // cast yields null when the stored value is not a string.
            database.SetMarking(databaseInstance.GetSettings().TryGetValue("Marking", String.Empty) as string);
            return database;
        }

        /// <summary>
        /// Only the id is needed here, so the two DTOs for one database carry matching server and
        /// client ids.
        /// </summary>
        public static DatabaseForDeletionDTO FillDatabaseForDeletionDTO(string dabaseId)
        {
            return new DatabaseForDeletionDTO
            {
                ServerId = WinMachineHardwareId.ServerPrefixValue(),
                DatabaseId = dabaseId,
                ClientId = LKConnectionSettings.GetUserId(),
            };
        }
    }
}
