/*
 * Plain holder pairing a SQLiteFieldDict of fields with a multi-column search index list string,
 * both settable properties with no logic.
 */
using System.Data.SQLite;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.SQLite
{
    public class TableFieldsCache
    {
        public string MultiColumnSearchIndexList { get; set; }
        public SQLiteFieldDict Fields { get; set; }
    }
}
