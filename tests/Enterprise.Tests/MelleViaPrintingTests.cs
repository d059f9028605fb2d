using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using static Enterprise.Tests.MelleViaApiTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The RFID label printing data API (096) as a COM client (the 1C add-in) uses it: RFIDPrintingApi found by its
    /// ProgId and called late-bound over a label base that the test fills as the print side would.
    /// </summary>
    public class MelleViaPrintingTests
    {
        /// <summary>
        /// The label base RFIDPrinterDB.db as the print side leaves it: one printed label (job 7, uid A1B2) not yet loaded
        /// to the ERP. Returns MelleVia.Printing's assembly.
        /// </summary>
        internal static Assembly FillLabelBase()
        {
            Assembly asm = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"));
            string dbPath = (string)asm.GetType("MelleVia.Printing.DataAccess.LabelDataDB")
                .GetMethod("GetDBPath", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            WarehouseModelTests.PlaceSQLiteEngineBesideProvider();
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
            File.Delete(dbPath);
            using (var conn = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;UseUTF16Encoding=True;"))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(ProgramRunner.OutDir, "RFIDPrinterDB.sql")) +
                        "INSERT INTO Job (JobID, PrinterName, JobName) VALUES (7, 'ZDesigner ZT411R-203dpi ZPL', 'labels.zpl');" +
                        "INSERT INTO Labels (LabelID, JobID, LabelUid, PrintingDate, TID, EPC, EPCDescription, LoadedToERP) VALUES " +
                        "(1, 7, 'A1B2', @date, 'E2801105200074AB', '30351930644B50C0000003E9', 'sgtin 4607001.077123.1001', 0);" +
                        "INSERT INTO LabelEncBarcodes (LabelID, Barcode) VALUES (1, '04607001771234');" +
                        "INSERT INTO LabelAllBarcodes (LabelID, Barcode) VALUES (1, '04607001771234'), (1, '1001');";
                    cmd.Parameters.AddWithValue("@date", DateTime.Now.ToOADate());
                    cmd.ExecuteNonQuery();
                }
            }
            return asm;
        }

        [Fact]
        public void PrintedLabelIsListedMarkedLoadedAndAnnounced()
        {
            Assembly asm = FillLabelBase();

            Type apiType = asm.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                .Cast<ProgIdAttribute>().Any(p => p.Value == "Alnotor.RFIDPrintingApi"));
            object api = Activator.CreateInstance(apiType);
            try
            {
                Call(api, "GetAllLabels");
                Assert.Equal(1, Get(api, "LabelCount"));
                Assert.Equal("A1B2", Call(api, "GetLabelUid", 0));
                Assert.Equal("30351930644B50C0000003E9", Call(api, "GetLabelEPC", 0));
                Assert.Equal("E2801105200074AB", Call(api, "GetLabelTID", 0));
                Assert.Equal("04607001771234", Call(api, "GetLabelEncodedBarcode", 0, 0));
                Assert.Equal("04607001771234;1001;", Call(api, "GetAllBarcodesOnLabel", 0, ";"));

                Call(api, "SetLabelLoadedToERP", "A1B2");
                Call(api, "GetAllLabels");
                Assert.Equal(0, Get(api, "LabelCount"));

                // The print side announces printed labels through two named events.
                var announced = new ManualResetEvent(false);
                var ev = apiType.GetEvent("LabelsPrinted");
                Action set = () => announced.Set();
                ev.AddEventHandler(api, Expression.Lambda(ev.EventHandlerType, Expression.Invoke(Expression.Constant(set))).Compile());
                using (var printed = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\MelleVia.Printing.LabelsPrinted.630E4648-CCB8-4236-B2FA-23A6C2E7773F"))
                using (var canWait = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\MelleVia.Printing.LabelsPrintedCanWait.C9A6AB06-D12E-45ad-B8C8-845A4CB34A1F"))
                {
                    printed.Set();
                    canWait.Set();
                    Assert.True(announced.WaitOne(5000));
                    printed.Reset();
                    canWait.Reset();
                }
            }
            finally
            {
                Call(api, "Dispose");
            }
        }
    }
}
