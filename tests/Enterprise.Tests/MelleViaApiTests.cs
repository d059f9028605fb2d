using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// MelleVia.Api as a COM client uses it (Mono has no COM activation): the class found by its ProgId, created, and
    /// called only late-bound. Its static set-up loads the reader plug-ins (MelleVia.*.dll beside it in out/).
    /// </summary>
    public class MelleViaApiTests
    {
        [Fact]
        public void UnknownReaderUrlTakesTheErrorPath()
        {
            Assembly asm = Assembly.LoadFrom(System.IO.Path.Combine(ProgramRunner.OutDir, "MelleVia.Api.dll"));
            Type apiType = asm.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                .Cast<ProgIdAttribute>().Any(p => p.Value == "MelleVia.Api"));
            object api = Activator.CreateInstance(apiType);

            var e = Assert.Throws<TargetInvocationException>(() =>
                apiType.InvokeMember("ConnectToReader", BindingFlags.InvokeMethod, null, api, new object[] { "nosuch:xx:COM9" }));
            var inner = Assert.IsType<ArgumentException>(e.InnerException);
            Assert.Equal("url", inner.ParamName);
        }
    }
}
