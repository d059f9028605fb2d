/*
 * Declares the contracts and enums that other warehouse code builds on: label printing, plugins
 * that expose API groups with create, read, update and delete calls, SQLite column and
 * query-expression kinds, scheduled job states, a parser mode, an RPC server call and an int
 * indexer. Only interface members, enum values and Win32 interop signatures appear, so every
 * behaviour lives in the implementers. The Win32 part declares the native calls a registry save
 * and restore needs, together with their flag values.
 */
using Alnotor.Connectivity;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Managers;
using Alnotor.Warehouse.Plugins;
using Alnotor.Warehouse.Plugins.APIExtender;
using Alnotor.Warehouse.SQLite;
using Alnotor.Warehouse.SQLite.Queryable;
using Alnotor.Warehouse.Scheduler;
using MathParser;
using RegistryExtension;
using ServerRPC;
using SuffixArray;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Alnotor.Warehouse.Managers
{
    /// <summary>
    /// FindPrinterId takes the same four lookup arguments as PrintLabelWithMapping, whereas
    /// PrintLabel takes a printer id directly.
    /// </summary>
    public interface IPrintingManager
    {
        bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount);
        bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count);

        string FindPrinterId(string warehouseId, string documentTypeName, string userName, string templateName);
    }
}

namespace Alnotor.Warehouse.Plugins
{
    public interface IApiExtenderPlugin : IPlugin
    {
        IList<IApiGroup> ApiGroup { get; }

    }

    public interface IPluginManager
    {
        DataCollection.Xml.XmlSerializer ConnectivitySerializer { get; }
        IEnumerable<IPlugin> AllPlugins { get; }
    }
}

namespace Alnotor.Warehouse.Plugins.APIExtender
{
    /// <summary>
    /// Get, Put and Delete address an entity by string id, while Post takes a body alone.
    /// GetEntityIdFieldName names the field that holds that id.
    /// </summary>
    public interface IApiGroup
    {
        string Id { get; }
        string ApiDescription { get; }
        object CreateNewEntity();
        string GetEntityIdFieldName();
        IEnumerable<object> GetList();
        object Get(string id);
        object Post(object input);
        object Put(string id, object input);
        void Delete(string id);
    }
}

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// UNKNOWN is 0, so an unset field of this type reads as UNKNOWN.
    /// </summary>
    [ComVisible(false)]
    public enum SQLiteFieldType
    {
        UNKNOWN = 0,
        TEXT = 1,
        INTEGER = 2,
        REAL = 3,
        BLOB = 4,
        DECIMAL = 5
    }

    [ComVisible(false)]
    public enum SQLiteOrderDirection
    {
        ASC,
        DESC
    }
}

namespace Alnotor.Warehouse.SQLite.Queryable
{

    /// <summary>
    /// Unlike SQLiteFieldType, this enum has no unknown or decimal member, so its default value is
    /// Integer.
    /// </summary>
    public enum DataType
    {
        Integer,
        Real,
        Text,
        Blob
    }

    /// <summary>
    /// The names match the SQL foreign-key actions used in ON DELETE and ON UPDATE clauses.
    /// </summary>
    public enum OnAction
    {
        SetNull,
        SetDefault,
        Cascade,
        Restrict,
        NoAction
    }

}

namespace Alnotor.Warehouse.SQLite.Queryable.Expressions
{

    enum AggregateType
    {
        Count,
        Min,
        Max,
        Sum,
        Average
    }

    /// <summary>
    /// Numbering starts at 1000, so Column is 1001 and HostParameter is 1011. This keeps these
    /// values apart from System.Linq.Expressions.ExpressionType, while Convert reuses that enum's
    /// value 10.
    /// </summary>
    enum DbExpressionType
    {
        Table = 1000,
        Column,
        Select,
        Projection,
        Join,
        Aggregate,
        In,
        Scalar,
        Exists,
        RawQuery,
        Function,
        HostParameter,
        // ExpressionType values
        Convert = 10
    }

    enum JoinType
    {
        CrossJoin,
        InnerJoin,
        OuterJoin
    }

    enum OrderType
    {
        Ascending,
        Descending
    }

}

namespace Alnotor.Warehouse.SQLite.Queryable.Helpers
{
    public interface IFieldReader
    {
        T Get<T>(string columnName);
    }
}

namespace Alnotor.Warehouse.Scheduler
{
    /// <summary>
    /// Unknown is -1, so a default value of this type is Created, not Unknown.
    /// </summary>
    public enum ScheduledJobStatus
    {
        Unknown = -1,
        Created = 0,
        Scheduled = 1,
        NotSchelduled = 2,
        JobRunning = 3,
        JobStopped = 4,
        JobSuccesfullyCompleted = 5,
        JobErrorCompleted = 6

    };
}

namespace MathParser
{
    /// <summary>
    /// The default value of this enum is RAD.
    /// </summary>
    public enum Mode
    {
        RAD,
        DEG,
        GRAD
    }
}

namespace RegistryExtension
{
    public static class Win32Native
    {
        // Win32 constants (winnt.h, winbase.h) used by the registry backup helper.
        public const int TOKEN_ADJUST_PRIVILEGES = 0x0020;
        public const int TOKEN_QUERY = 0x0008;
        public const int SE_PRIVILEGE_ENABLED = 0x0002;
        public const int FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;

        /// <summary>
        /// The registry functions return a Win32 status code, where 0 means success, rather than
        /// using SetLastError. FormatMessage with FORMAT_MESSAGE_FROM_SYSTEM can turn that code
        /// into text.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegSaveKeyEx(SafeHandle hKey, string fileName, IntPtr lpSecurityAttributes, int flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegRestoreKey(SafeHandle hKey, string fileName, int flags);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UInt32 FormatMessage(UInt32 dwFlags, IntPtr lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, [Out] StringBuilder lpBuffer, UInt32 nSize, string[] arguments);

        /// <summary>
        /// To enable a privilege, first open the process token with TOKEN_ADJUST_PRIVILEGES |
        /// TOKEN_QUERY. Then look up the LUID for a name from LookupPrivilegeValues, and finally
        /// pass a TokPriv1Luid to this call.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        /// <summary>
        /// Pack = 1 lays out 4 + 8 + 4 = 16 bytes, matching a TOKEN_PRIVILEGES structure with one
        /// LUID entry. Count is the entry count and Attr carries SE_PRIVILEGE_ENABLED.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        public static class Consts
        {
            /// <summary>
            /// These hold the same values as the top-level constants above, so editing one set
            /// leaves the other unchanged.
            /// </summary>
            public const int SePrivilegeEnabled = 0x00000002;
            public const int TokenQuery = 0x00000008;
            public const int TokenAdjustPrivileges = 0x00000020;

            public const UInt32 FormatMessageFromSystem = 0x00001000;
        }

        /// <summary>
        /// These are flag values for the flags argument of RegSaveKeyEx.
        /// </summary>
        public enum ExportKeyFormat
        {
            RegStandardFormat = 1,
            RegLatestFormat = 2,
            RegNoCompression = 4
        }

        public static class LookupPrivilegeValues
        {
            public const string SeBackupName = "SeBackupPrivilege";
            public const string SeRestoreName = "SeRestorePrivilege";
        }

        /// <summary>
        /// These are flag values for the flags argument of RegRestoreKey.
        /// </summary>
        public enum RestoreKeyFormat
        {
            RegForceRestore = 8,
            RegWholeHiveVolatile = 1,
        }
    }
}

namespace ServerRPC
{
    /// <summary>
    /// The byte base type keeps each value to one byte.
    /// </summary>
    public enum CallMethod : byte { CallFunc, CloseServer }

    public interface ITargetServer
    {
        /// <summary>
        /// Success comes back as the bool result, with result and Error returned through out
        /// parameters.
        /// </summary>
        bool TryInvokeMember(String name, object[] argsOrig, out object result,
            List<int> OutParams, out string Error);
    }
}

namespace SuffixArray
{
    interface BaseArray
    {
        /// <summary>
        /// The indexer is read-write and both the index and the element are int.
        /// </summary>
        int this[int i] { get; set; }
    }
}
