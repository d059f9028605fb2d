using System.Reflection;
using Xunit;

namespace Enterprise.Tests
{
    public class AddInCydaLixTests
    {
        /// <summary>
        /// 1C creates AddIn.CydaLix, initialises it with its connection, gives the organisation's GLN and password and asks the
        /// GS1 portal for an export file: with no licence for this PC the add-in refuses (no task, the reason in GetLastError),
        /// and the refusal reaches 1C as the exchange message event "СообщениеОбмена" from "CydaLix".
        /// </summary>
        [Fact]
        public void WithoutALicenceTheGs1RequestIsRefusedAndOneCHearsWhy()
        {
            var host = new OneCHost();
            object addIn = OneCHost.CreateAddIn("AddIn.CydaLix.dll", "AddIn.CydaLix");
            ((_1C.IInitDone)addIn).Init(host);
            try
            {
                var addInType = (IReflect)addIn;
                addInType.InvokeMember("Gln", BindingFlags.PutDispProperty, null, addIn, new object[] { "4600000000008" }, null, null, null);
                addInType.InvokeMember("Password", BindingFlags.PutDispProperty, null, addIn, new object[] { "secret" }, null, null, null);

                Assert.Null(OneCHost.Invoke(addIn, "RequestFileForExport"));
                string error = (string)OneCHost.Invoke(addIn, "GetLastError");
                Assert.StartsWith("Ошибка при проверке лицензии", error);
                Assert.Contains("'KIZ-", error);
                Assert.Contains("-4600000000008' работает в демо-режиме!", error);
                lock (host.Events)
                    Assert.Contains(host.Events, e => e[0] == "CydaLix" && e[1] == "СообщениеОбмена" && e[2].StartsWith("Лицензиия не проверена, загрузка файла из ГС1 выполнена не будет."));
            }
            finally
            {
                ((_1C.IInitDone)addIn).Done();
            }
        }
    }
}
