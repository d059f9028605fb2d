using System;
using System.Collections.Generic;
using System.IO;

namespace MelleVia.Printing
{
    /// <summary>
    /// Настройки RFID-принтера: подключение (сетевой адрес или USB), типы этикеток и текущий тип.
    /// Настройки администратора хранятся на принтер, пользовательские - на принтер, машину и пользователя.
    /// </summary>
    public class RFIDPrinterSettings
    {
        public string PrinterId { get; set; }
        public string MachineName { get; set; }
        public string UserName { get; set; }

        public bool IsNetwork { get; set; }
        public string Host { get; set; }
        public int Port { get; set; } = 9100;
        public string DirectPrinterUSBPath { get; set; }

        public bool PermanentlyLockEPC { get; set; }
        public bool ForceLabelTopToFieldOrigin { get; set; }
        public bool? UsingSettingsForUser { get; set; }

        public List<LabelType> LabelTypes { get; set; } = new List<LabelType>();
        public string CurrentLabelTypeId { get; set; }

        public LabelType CurrentLabelType
        {
            get { return LabelTypes.Find(l => l.Id == CurrentLabelTypeId); }
        }

        private static string SettingsFolder
        {
            get
            {
                string folder = Path.Combine(Common.CommonPath, "printers");
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                return folder;
            }
        }

        private static string AdminFileName(string printerId)
        {
            return Path.Combine(SettingsFolder, printerId + ".xml");
        }

        private static string UserFileName(string printerId, string machineName, string userName)
        {
            return Path.Combine(SettingsFolder, string.Format("{0}.{1}.{2}.xml", printerId, machineName, userName));
        }

        public static RFIDPrinterSettings LoadSettings(string fileName)
        {
            return (RFIDPrinterSettings)Common.Serializer.DeserializeFile(fileName);
        }

        public void SaveSettings(string fileName)
        {
            Common.Serializer.Serialize(this, fileName);
        }

        /// <summary>Настройки администратора для принтера, или null.</summary>
        public static RFIDPrinterSettings FindRfidSettings(string printerId)
        {
            string file = AdminFileName(printerId);
            return File.Exists(file) ? LoadSettings(file) : null;
        }

        /// <summary>Настройки пользователя на машине для принтера, или null.</summary>
        public static RFIDPrinterSettings FindRfidSettings_ForUser(string printerId, string machineName, string userName)
        {
            string file = UserFileName(printerId, machineName, userName);
            return File.Exists(file) ? LoadSettings(file) : null;
        }

        public void SaveAdminSettings(bool save)
        {
            if (save) SaveSettings(AdminFileName(PrinterId));
        }

        public void SaveNonAdminSettings(bool save)
        {
            if (save) SaveSettings(UserFileName(PrinterId, MachineName, UserName));
        }
    }
}
