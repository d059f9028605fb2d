/*
 * Maps GS1 company prefixes to their company-prefix lengths, so the prefix of a GTIN can be found.
 * The single instance loads an embedded resource list first, then overlays the lines of a gcp.txt
 * file in the settings folder. Both sources use the format "prefix;length". Entries are grouped by
 * prefix length, which lets a GTIN lookup try the longest prefixes first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia.GS1
{
    [ComVisible(false)]
    public class GCPStorage
    {
        private const string GCP_FILE = "gcp.txt";
        private const string _gcpResFile = "MelleVia.gcp.txt";

        /// <summary>
        /// Created lazily on the first read of Instance; later reads return the same object.
        /// </summary>
        private static GCPStorage _instance;

        public static GCPStorage Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GCPStorage();
                return _instance;
            }
        }

        /// <summary>
        /// The order matters: the file is read after the resource, and AddPrefix overwrites by key,
        /// so a file line replaces the resource length for the same prefix. A missing file is
        /// skipped.
        /// </summary>
        private GCPStorage()
        {
            DateTime t0 = DateTime.Now;
            _loadResourceGCPList();
            double delta = (DateTime.Now - t0).TotalMilliseconds;

            string filePath = Path.Combine(RFIDSettings.GetSettingsPath(), GCP_FILE);
            UpdateFromFile(filePath);
        }

        private void _loadResourceGCPList()
        {
            _comp.Clear();
            Assembly execAssm = typeof(GCPStorage).Assembly;
            string[] lst = execAssm.GetManifestResourceNames();
            string name = _gcpResFile;
            using (Stream s = execAssm.GetManifestResourceStream(name))
            using (StreamReader rd = new StreamReader(s))
            {
                string line;
                while ((line = rd.ReadLine()) != null)
                    _processResourceGCPListLine(line);
            }
        }

        /// <summary>
        /// Shared by the resource and file loaders. Blank lines and lines with fewer than two
        /// columns are ignored, and extra columns are ignored. A non-numeric length throws inside
        /// the try, so only that line is logged and skipped, and loading goes on.
        /// </summary>
        private void _processResourceGCPListLine(string line)
        {
            try
            {
                if (string.IsNullOrEmpty(line))
                    return;
                string[] col = line.Split(splitLineChars);
                if (col.Length < 2)
                    return;
                int length = int.Parse(col[1]);
                AddPrefix(col[0], length);
            }
            catch (Exception exception)
            {
                Log.Write("_processResourceGCPListLine", exception);
            }
        }

        /// <summary>
        /// Exact-match lookup. Returns -1 for an empty prefix, for a prefix longer than any stored
        /// one, or when the prefix is not known.
        /// </summary>
        public int GetGCPLength(string companyPrefix)
        {
            if (string.IsNullOrEmpty(companyPrefix))
                return -1;
            if (companyPrefix.Length >= _comp.Count)
                return -1;
            int val;
            if (_comp[companyPrefix.Length].TryGetValue(companyPrefix, out val))
                return val;
            return -1;
        }

        public int GetGCPLengthByGTIN(string gtin)
        {
            if (string.IsNullOrEmpty(gtin))
                return -1;

            // A 14-digit GTIN loses its first character, leaving 13 digits to match against
            // prefixes.
            if (gtin.Length == 14)
                gtin = gtin.Substring(1);

            // Tries the longest stored prefix length first, down to 1. If both "460" and "4601234"
            // are stored, a GTIN starting "4601234" returns the value stored for the 7-character
            // prefix.
            for (int i = _comp.Count - 1; i >= 1; i--)
            {
                if (gtin.Length < i)
                    break;

                string prefix = gtin.Substring(0, i);
                int val;
                if (_comp[i].TryGetValue(prefix, out val))
                    return val;
            }

            return -1;
        }

        /// <summary>
        /// Pads the list so that its index equals the prefix length. Adding "4601234" to an empty
        /// list creates dictionaries 0 to 7 and stores the entry in dictionary 7.
        /// </summary>
        public void AddPrefix(string companyPrefix, int length)
        {
            if (string.IsNullOrEmpty(companyPrefix))
                return;
            while (_comp.Count <= companyPrefix.Length)
                _comp.Add(new Dictionary<string, int>());
            _comp[companyPrefix.Length][companyPrefix] = length;
        }

        public void UpdateFromFile(string filePath)
        {
            try
            {
                if (!File.Exists((filePath)))
                    return;
                using (var f = new StreamReader(filePath))
                {
                    string line;
                    while ((line = f.ReadLine()) != null)
                        _processResourceGCPListLine(line);
                }
            }
            catch (Exception ex)
            {
                Log.Write("GCPStorage UpdateFromFile", ex);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so _comp and splitLineChars are
        /// ready when the constructor loads the lists.
        /// </summary>
        private List<Dictionary<string, int>> _comp = new List<Dictionary<string, int>>();
        private char[] splitLineChars = new char[] {';'};
    }
}
