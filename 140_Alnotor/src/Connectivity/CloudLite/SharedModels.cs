/*
 * Backend response models for listing available backups, with a mapping from a response entry to
 * BackupEntryInfo. Plain fields are copied directly, and metadata values are copied by reflection
 * onto properties of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Connectivity.CloudLite.Models;
using Alnotor.Connectivity.CloudLite.Models.Response;

namespace Alnotor.Connectivity.CloudLite
{
    /// <summary>
    /// Avaliable backups from Back-end API response model
    /// </summary>
    public class AvaliableBackups
    {
        public List<BackupEntryInfoResponse> backups { get; set; }
        public int totalBackupMatched { get; set; }
    }

    /// <summary>
    /// Responce of the back-end API as per requested avaliable backups
    /// </summary>
    public class BackupEntryInfoResponse
    {
        public Guid id { get; set; }

        public string fileName { get; set; }

        public string token { get; set; }

        public string deviceId { get; set; }

        public ContentTypeEnum type { get; set; }

        public string hash { get; set; }

        public DateTime backupTime { get; set; }

        public DocumentMetadata metadata { get; set; }

        public BackupEntryInfo MapToBackupEntryInfo()
        {
            var resultBackup = new BackupEntryInfo()
            {
                id = id,
                fileName = fileName,
                token = token,
                deviceId = deviceId,
                type = type,
                hash = hash,
                backupTime = backupTime
            };

            // Metadata is optional; without it only the plain fields are set.
            if(metadata != null)
            {
                var typeBackupEntryInfo = typeof(BackupEntryInfo);
                var metadataFields = typeof(DocumentMetadata).GetProperties();
                foreach (var metadataField in metadataFields)
                {
                    // Every public property of DocumentMetadata is cast to MetadataElement, so a
                    // property of any other type throws InvalidCastException here.
                    var value = (MetadataElement)metadataField.GetValue(metadata);
                    var property = typeBackupEntryInfo.GetProperty(metadataField.Name);
                    // A metadata property with no same-named BackupEntryInfo property is skipped,
                    // and so is a null element.
                    if (property != null && value != null)
                    {
                        // Convert.ChangeType turns the element's Value into the target property
                        // type and throws if the value cannot be converted.
                        property.SetValue(resultBackup, Convert.ChangeType(value.Value, property.PropertyType));
                    }
                }
            }

            return resultBackup;
        }
    }
}
