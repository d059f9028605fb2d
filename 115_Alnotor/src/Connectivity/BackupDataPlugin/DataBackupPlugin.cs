/*
 * Holds the settings of a database data backup plugin: the storage path, the start time, the days
 * between cycles, whether the product and cell directories are included, and a list of table
 * names. It runs nothing itself: its IConnectivityBase and IPlugin members do nothing, and
 * Initialized is always true.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Connectivity.BackupDataPlugin
{
    [ComVisible(false), SingleModuleAttribute]
    [ml_DisplayTypeName("BLL-Lw-676", "Database Data Backup Plugin")]
    public class DataBackupPlugin : IPlugin, IConnectivityBase
    {
        [ml_Description("BLL-Dw-671", "ID.")]
        public string Id { get; set; }
        [Browsable(false)]
        public bool Enabled { get; set; }
        [ml_Description("BLL-OA-677", "The backup data storage path.")]
        public string BackupPath { get; set; }
        [ml_Description("BLL-OA-678", "The start time of data backup.")]
        public DateTime StartTime { get; set; }
        [ml_Description("BLL-OA-679", "The period in days between data backup cycles.")]
        public int Period { get; set; }
        [ml_Description("BLL-OA-680", "Indication of the reservation of the goods directory.")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool BackupProducts { get; set; }
        [ml_Description("BLL-Ow-681", "Indicates whether the cell directory is being reserved.")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool BackupCells { get; set; }
        [ml_Description("BLL-Pw-682", "A list of table names to reserve.")]
        public string BackupTables { get; set; }
        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        void IPlugin.Deinitialize() { }
    }
}
