/*
 * Declares an empty public class with no members, holding no data and no behaviour.
 */
using System.Data.SQLite;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.OSBridge;

namespace Alnotor.Warehouse.SQLite
{
    public class SQLiteFileInfo
    {
    }
}
