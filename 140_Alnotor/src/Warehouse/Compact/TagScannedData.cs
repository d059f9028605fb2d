/*
 * Result of one NFC tag read: the raw UID, its hex form, short tech names and NDEF bytes; the hex
 * form and NDEF bytes may be null.
 */
using System.Collections.Generic;
using Android.App;
using Java.Interop;

namespace Alnotor.Warehouse.Compact
{
    public class TagScannedData
    {
        public byte[] Id { get; set; }

        public string TagIdHex { get; set; }

        public IReadOnlyList<string> TechList { get; set; }

        public byte[] NdefData { get; set; }
    }
}
