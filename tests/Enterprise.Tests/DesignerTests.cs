using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The configuration designer (Alnotor.ZalvaVik.Design, 073).
    /// </summary>
    public class DesignerTests
    {
        /// <summary>
        /// AdministratorSettings as its COM client reaches it: found by its ProgId (Mono has no COM activation),
        /// created by Activator and called only late-bound by member name, as the host's IDispatch on the AutoDual
        /// class does. A new one shows every section; a section turned off reads back off.
        /// </summary>
        [Fact]
        public void AdministratorSettingsAnswersLateBound()
        {
            Type type = typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "Alnotor.Warehouse.AdministratorSettings");
            object settings = Activator.CreateInstance(type);

            Assert.Equal(true, type.InvokeMember("ShowUsers", BindingFlags.GetProperty, null, settings, null));
            type.InvokeMember("ShowUsers", BindingFlags.SetProperty, null, settings, new object[] { false });
            Assert.Equal(false, type.InvokeMember("ShowUsers", BindingFlags.GetProperty, null, settings, null));
            Assert.Equal(true, type.InvokeMember("ShowLabels", BindingFlags.GetProperty, null, settings, null));
        }
    }
}
