/*
 * Groups two file names with a download end time, defaulting to DateTime.MaxValue.
 */
using System;

namespace Alnotor.Warehouse
{
    class TablesContainer
    {
        public string FileName;
        public string RealFileName;
        public DateTime EndDownloadTime = DateTime.MaxValue;
    }
}
