/*
 * Joins encoding names into one pipe-separated string; for example, CodeA and CodeB become
 * "CodeA|CodeB", and an empty list gives an empty string.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    public class ScanEncodings
    {
        public ScanEncodings(List<string>? usedEncodings)
        {
            string encodings = string.Empty;
            foreach (string encoding in usedEncodings)
            {
                encodings += encoding + "|";
            }
            encodings = encodings.TrimEnd('|');
            EncodingsString = encodings;
        }

        public string EncodingsString { get; private set; }
    }
}
