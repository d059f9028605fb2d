/*
 * Declares msi.dll entry points for opening an installer database, querying it through views,
 * fetching records and reading summary properties, plus a helper that returns one record field as
 * text. The native calls return 0 on success and hand back IntPtr handles, which are released with
 * MsiCloseHandle. A typical path opens the database, opens and executes a view, fetches records,
 * reads fields with GetRecord, then closes the view and the handles.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MSI
{
    public class Common
    {
        /// <summary>
        /// GetRecord reuses this single 1024-character buffer on every call, so each result is
        /// copied out with ToString before the next call overwrites it.
        /// </summary>
        private static StringBuilder _stringBuilder = new StringBuilder(1024);


        #region DLL

        [DllImport("msi.dll", EntryPoint = "MsiGetSummaryInformation")]
        public static extern uint MsiGetSummaryInformation(IntPtr hDatabase, string szDatabasePath, uint uiUpdateCount, out IntPtr phSummaryInfo);

        [DllImport("msi.dll", EntryPoint = "MsiSummaryInfoGetProperty")]
        public static extern uint MsiSummaryInfoGetProperty(IntPtr hSummaryInfo, UInt32 uiProperty, out uint puiDataType, IntPtr piValue, ref System.Runtime.InteropServices.ComTypes.FILETIME pftValue, StringBuilder szValueBuf, ref int pcchValueBuf);

        [DllImport("msi.dll", EntryPoint = "MsiOpenDatabase")]
        public static extern uint MsiOpenDatabase(string szDatabasePath, string szPersist, out IntPtr phDatabase);

        [DllImport("msi.dll", EntryPoint = "MsiCloseHandle")]
        public static extern uint MsiCloseHandle(IntPtr hAny);

        [DllImport("msi.dll", EntryPoint = "MsiDatabaseOpenView")]
        public static extern uint MsiDatabaseOpenView(IntPtr hDatabase, string szQuery, out IntPtr phView);

        [DllImport("msi.dll", EntryPoint = "MsiViewExecute")]
        public static extern uint MsiViewExecute(IntPtr hView, IntPtr hRecord);

        [DllImport("msi.dll", EntryPoint = "MsiViewClose")]
        public static extern uint MsiViewClose(IntPtr hView);

        /// <summary>
        /// Each call yields the record handle of the next row of an executed view, and returns a
        /// nonzero code once no rows remain.
        /// </summary>
        [DllImport("msi.dll", EntryPoint = "MsiViewFetch")]
        public static extern uint MsiViewFetch(IntPtr hView, out IntPtr phRecord);

        [DllImport("msi.dll", EntryPoint = "MsiRecordDataSize")]
        public static extern uint MsiRecordDataSize(IntPtr hRecord, uint iField);

        [DllImport("msi.dll", EntryPoint = "MsiRecordGetString")]
        public static extern uint MsiRecordGetString(IntPtr hRecord, uint iField, StringBuilder szValueBuf, ref int pcchValueBuf);

        [DllImport("msi.dll", EntryPoint = "MsiRecordReadStream")]
        public static extern uint MsiRecordReadStream(IntPtr hRecord, uint iField, byte[] szDataBuf, ref int pcbDataBuf);


        #endregion

        public static string GetRecord(IntPtr hRecord, uint nFieldId)
        {
            try
            {
                // size goes in as the buffer capacity in characters and comes back as the count
                // written. A field longer than the 1024-character capacity makes the call return a
                // nonzero code, because the buffer is never grown here.
                int size = _stringBuilder.Capacity;
                uint ret = MsiRecordGetString(hRecord, nFieldId, _stringBuilder, ref size);
                // Any nonzero code, such as one from a bad handle or a value that is too long,
                // becomes an exception carrying that code.
                if (ret != 0)
                    throw new Exception("MsiRecordGetString failed: " + ret);
                return _stringBuilder.ToString();
            }
            catch
            {
                throw;
            }
        }

    }
}
