using System.Reflection;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    public class AddInCydaLixTests
    {
        /// <summary>
        /// 1C creates AddIn.CydaLix, initialises it with its connection, gives the organisation's GLN and GS1 password and
        /// asks for a GS1 export file. Without a licence for this machine the add-in refuses: no request id, the licence
        /// error in GetLastError, and the exchange service's message reaches 1C as "СообщениеОбмена" from "CydaLix".
        /// </summary>
        [Fact]
        public void GS1RequestWithoutLicenceIsRefusedAndOneCHearsWhy()
        {
            var host = new OneCHost();
            object addIn = OneCHost.CreateAddIn("AddIn.CydaLix.dll", "AddIn.CydaLix");
            ((_1C.IInitDone)addIn).Init(host);
            try
            {
                ((IReflect)addIn).InvokeMember("Gln", BindingFlags.PutDispProperty, null, addIn, new object[] { "4600000000008" }, null, null, null);
                ((IReflect)addIn).InvokeMember("Password", BindingFlags.PutDispProperty, null, addIn, new object[] { "secret" }, null, null, null);

                Assert.Null(OneCHost.Invoke(addIn, "RequestFileForExport"));
                Assert.StartsWith("Ошибка при проверке лицензии", (string)OneCHost.Invoke(addIn, "GetLastError"));
                for (int i = 0; i < 50 && host.Events.Count == 0; i++) Thread.Sleep(100);
                lock (host.Events)
                    Assert.Contains(host.Events, e => e[0] == "CydaLix" && e[1] == "СообщениеОбмена"
                        && e[2].StartsWith("Лицензиия не проверена, загрузка файла из ГС1 выполнена не будет."));
            }
            finally
            {
                ((_1C.IInitDone)addIn).Done();
            }
        }
    }
}
