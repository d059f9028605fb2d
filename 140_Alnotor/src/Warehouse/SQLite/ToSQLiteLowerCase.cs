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
#if !SQLITE_MONO_LAYER
    [SQLiteFunction(Name = "ToSQLiteLowerCase", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class ToSQLiteLowerCase : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return SQLiteField.NetValueToSQLiteLowerCase(args[0] as string);
        }
    }
#endif
}
