/*
 * Keeps one static base directory and builds the printer error log path and the label template
 * folder from it on each read, so changing MainPath redirects both.
 */
using System;
using System.IO;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik
{
    public sealed class PathConfiguration
    {
        private PathConfiguration() { }

        static string mainPath = String.Empty;

        public static string MainPath
        {
            get { return mainPath; }
            set 
            {
                // Null is stored as empty, so the derived paths become bare relative names such as
                // printer_errors.log.
                if(value == null)
                {
                    mainPath = String.Empty;
                    return;
                }

                mainPath = value; 
            }
        }

        public static string LogPath
        {
            get { return Path.Combine(MainPath, "printer_errors.log"); }
        }

        public static string LabelTemplatesPath
        {
            get { return Path.Combine(MainPath, "LabelTemplates"); }
        }
    }
}
