// Stand-in for the Nordic ID MHL library (NordicId.MHL, the drivers interface manager of Windows CE terminals): the
// drivers opened by name with their named values, playing a terminal with a barcode scanner and a ThingMagic UHF
// module. The scanner reads MHL.Barcode once its asynchronous scan is started; the RFID inventory finds the tags whose
// chip ids (hex) a test places in MHL.Field. Only the members 107's drivers call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NordicId
{
    public class MHL
    {
        /// <summary>The code in front of the scanner; a test sets it.</summary>
        public static string Barcode;

        /// <summary>The chip ids (hex) of the tags in the reader's field; a test places them here.</summary>
        public static readonly List<string> Field = new List<string>();

        private static readonly string[] Drivers = { "Scanner", "RFID", "KeyBacklight", "Keyboard", "TriggerButton" };
        private readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "RFID.Frequency", "UHF" }, { "RFID.Module", "ThingMagic M6e" }
        };
        private List<string> inventory = new List<string>();
        private int lastError;

        /// <summary>The driver's handle (its place in the list from 1), -1 and an error for an unknown driver.</summary>
        public int OpenDrv(string name)
        {
            int index = Array.IndexOf(Drivers, name);
            lastError = index < 0 ? 2 : 0;
            return index < 0 ? -1 : index + 1;
        }

        public void CloseDrv(int handle)
        {
        }

        public int GetLastError()
        {
            return lastError;
        }

        public void SaveProfile(int handle, string name)
        {
        }

        public void LoadProfile(int handle, string name)
        {
        }

        public void SetBool(int handle, string name, bool value)
        {
            values[name] = value;
        }

        public void SetString(int handle, string name, string value)
        {
            values[name] = value;
        }

        public int SetDword(int handle, string name, uint value)
        {
            values[name] = value;
            return handle > 0 ? 1 : 0;
        }

        /// <summary>The scanner's result once a scan is started (then the scan ends), the RFID tag's chip id, or a value set.</summary>
        public string GetString(int handle, string name)
        {
            if (name == "Scanner.ScanResultString")
            {
                object scanning;
                if (!values.TryGetValue("Scanner.ScanAsync", out scanning) || (uint)scanning == 0)
                    return "";
                values["Scanner.ScanAsync"] = 0u;
                return Barcode ?? "";
            }
            if (name == "RFID.ChipId")
                return BitConverter.ToString(GetBin(handle, name)).Replace("-", "");
            object value;
            return values.TryGetValue(name, out value) ? value.ToString() : "";
        }

        public int GetInt(int handle, string name)
        {
            return name == "RFID.TagsCount" ? inventory.Count : 0;
        }

        /// <summary>The current tag's chip id (RFID.CurrentId) as bytes.</summary>
        public byte[] GetBin(int handle, string name)
        {
            object current;
            int index = values.TryGetValue("RFID.CurrentId", out current) ? (int)(uint)current : 0;
            string hex = index < inventory.Count ? inventory[index] : "";
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>RFID.Inventory: the tags now in the field.</summary>
        public void Execute(int handle, string name)
        {
            if (name == "RFID.Inventory")
                lock (Field)
                    inventory = Field.ToList();
        }
    }
}
