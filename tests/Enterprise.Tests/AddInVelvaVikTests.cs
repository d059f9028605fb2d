using System.Reflection;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    public class AddInVelvaVikTests
    {
        /// <summary>
        /// 1C creates AddIn.VelvaVik and initialises it with its connection; through the add-in's late-bound face it reads the
        /// label the print side left in RFIDPrinterDB.db and marks it loaded. When the print side announces printed labels
        /// (its two named events), 1C receives the external event "ПечатьЭтикетокОкончена" from "VelvaVik".
        /// </summary>
        [Fact]
        public void OneCReadsPrintedLabelsAndHearsThatPrintingEnded()
        {
            MelleViaPrintingTests.FillLabelBase();
            var host = new OneCHost();
            object addIn = OneCHost.CreateAddIn("AddIn.VelvaVik.dll", "AddIn.VelvaVik");
            ((_1C.IInitDone)addIn).Init(host);
            try
            {
                OneCHost.Invoke(addIn, "GetAllLabels");
                Assert.Equal(1, ((IReflect)addIn).InvokeMember("LabelCount", BindingFlags.GetProperty, null, addIn, new object[0], null, null, null));
                Assert.Equal("30351930644B50C0000003E9", OneCHost.Invoke(addIn, "GetLabelEPC", 0));
                OneCHost.Invoke(addIn, "SetLabelLoadedToERP", "A1B2");
                OneCHost.Invoke(addIn, "GetAllLabels");
                Assert.Equal(0, ((IReflect)addIn).InvokeMember("LabelCount", BindingFlags.GetProperty, null, addIn, new object[0], null, null, null));

                using (var printed = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\MelleVia.Printing.LabelsPrinted.630E4648-CCB8-4236-B2FA-23A6C2E7773F"))
                using (var canWait = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\MelleVia.Printing.LabelsPrintedCanWait.C9A6AB06-D12E-45ad-B8C8-845A4CB34A1F"))
                {
                    printed.Set();
                    canWait.Set();
                    for (int i = 0; i < 50 && host.Events.Count == 0; i++) Thread.Sleep(100);
                    printed.Reset();
                    canWait.Reset();
                }
                lock (host.Events)
                    Assert.Contains(host.Events, e => e[0] == "VelvaVik" && e[1] == "ПечатьЭтикетокОкончена");
            }
            finally
            {
                ((_1C.IInitDone)addIn).Done();
                OneCHost.Invoke(addIn, "ЗавершитьРаботуСКомпонентой");
            }
        }
    }
}
