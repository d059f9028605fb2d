/*
 * Plain result holder with public fields for a success flag, a query string, a
 * HashCodeObjectsCalculator checksum, an old version string and a force-new-version flag; the
 * constructor starts flags false and references null.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class ResultCheckSummTable
    {
        public bool Successfully;
        public string StrQuery;
        public Alnotor.HashCodeObjectsCalculator CheckSum;
        public string OldVersion;
        public bool ForceNewVersion;

        public ResultCheckSummTable()
        {
            ForceNewVersion = false;
            Successfully = false;
            StrQuery = null;
            CheckSum = null;
            OldVersion = null;
        }
    }
}
