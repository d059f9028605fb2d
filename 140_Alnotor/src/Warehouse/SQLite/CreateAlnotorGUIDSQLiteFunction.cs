using System;
using System.Runtime.InteropServices;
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
    [SQLiteFunction(Name = "CreateAlnotorGUID", Arguments = 0, FuncType = FunctionType.Scalar)]
    public class CreateAlnotorGUIDSQLiteFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return Guid.NewGuid().ToString();
        }
    }
#endif
}
