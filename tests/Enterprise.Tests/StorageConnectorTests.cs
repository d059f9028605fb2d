using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 1C's late-bound calls on the COM objects of Alnotor.Warehouse.Com: the type is found by its [ProgId] in the
    /// loaded assembly (Type.GetTypeFromProgID does not work on Mono), created by Activator and called only through
    /// IReflect.InvokeMember, as the host's IDispatch does.
    /// </summary>
    public class StorageConnectorTests
    {
        private static object CreateByProgId(string progId)
        {
            Type type = typeof(Alnotor.Warehouse.BusinessObject).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// A licensing info object (a BusinessObject, so its type loads the assembly's alias table first) takes a
        /// property set under the Russian alias its code gives ("Ид") and reads it back under the real name; a name
        /// the type does not have ends in the dispatch failure (COMException) the host reports. A property put comes
        /// as PutDispProperty, the flag COM interop gives a DISPATCH_PROPERTYPUT.
        /// </summary>
        [Fact]
        public void LicensingInfoAnswersLateBoundCallsUnderAliasAndRealName()
        {
            IReflect info = (IReflect)CreateByProgId("Alnotor.Licensing.LicensingInfo");

            info.InvokeMember("Ид", BindingFlags.PutDispProperty, null, info, new object[] { "lic-1" }, null, null, null);
            Assert.Equal("lic-1", info.InvokeMember("Uid", BindingFlags.GetProperty, null, info, new object[0], null, null, null));

            var wrong = Assert.Throws<COMException>(() =>
                info.InvokeMember("НетТакогоСвойства", BindingFlags.GetProperty, null, info, new object[0], null, null, null));
            Assert.Contains("НетТакогоСвойства", wrong.Message);
        }
    }
}
