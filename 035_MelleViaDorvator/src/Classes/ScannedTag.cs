/*
 * Builds tag records either from reader results or from raw strings, and wraps them in event
 * arguments for tag-read notifications. Each record also carries mutable sighting data that
 * callers fill in.
 */
using System;
using System.Globalization;
using ReaderAPI.UHF.Entity;

namespace MelleVia.Dorvator.Classes
{
    public class TagReadEventArgs : EventArgs
    {
        public ScannedTag Tag;

        public TagReadEventArgs(ScannedTag tag)
        {
            Tag = tag;
        }
    }

    public class ScannedTag
    {
        public string Epc;
        public string Pc;
        public string Tid;
        public int Antenna;
        public int Rssi;

        /// <summary>
        /// Allocated with the record and never replaced; its fields are left for callers to set.
        /// </summary>
        public readonly MiscData Data = new MiscData();

        public ScannedTag(UHFTAGInfo tagInfo)
        {
            // Throws on null or non-numeric text; parsing uses the invariant culture.
            var fRssi = double.Parse(tagInfo.Rssi, CultureInfo.InvariantCulture);
            // Floor, then negate: an Rssi text of 65.7 floors to 65 and is stored as -65.
            var rssi = (int)Math.Floor(fRssi);
            Pc = tagInfo.Pc;
            Epc = tagInfo.Epc;
            Tid = tagInfo.Tid;
            Antenna = Convert.ToInt32(tagInfo.Ant);
            Rssi = -rssi;
        }

        public ScannedTag(string epc, string tid, string rssi, string ant, string pc)
        {
            Pc = pc;
            Epc = epc;
            Tid = tid;
            // Accepts integer text only, so "65.7" throws here, unlike the other constructor; the
            // value is negated the same way.
            Rssi = -int.Parse(rssi);
            Antenna = int.Parse(ant);
        }

        public class MiscData
        {
            public DateTime LastSeen;
            public DateTime FirstSeen;
            public int SeenCount;
        }
    }
}
