using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Alnotor.Windows.Controls (049) is WPF, which Mono lacks; the spreadsheet's column settings store
    /// (SpreadsheetProperties) uses no WPF type, so it runs here, in a domain of its own as in EafTests.
    /// </summary>
    public class WindowsControlsTests
    {
        public class Runner : MarshalByRefObject
        {
            public string Run(string path)
            {
                Assembly controls = Assembly.LoadFrom(path);
                Type propertyType = controls.GetType("Alnotor.Windows.Controls.SpreadsheetProperty");
                Type storeType = controls.GetType("Alnotor.Windows.Controls.SpreadsheetProperties");
                object width = Activator.CreateInstance(propertyType, "ColumnWidth", (object)100d);
                object store = Activator.CreateInstance(storeType);
                MethodInfo get = storeType.GetMethod("GetPropertyValue").MakeGenericMethod(typeof(double));
                MethodInfo set = storeType.GetMethod("SetPropertyValue").MakeGenericMethod(typeof(double));
                // The spreadsheet's first and third columns swapped: spreadsheet column 0 shows data source column 2.
                var map = new Dictionary<int, int> { { 0, 2 }, { 2, 0 } };
                storeType.GetMethod("OverrideIndexRenumeration", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(store, new object[] { map });
                object first = set.Invoke(store, new object[] { width, 0, 150d });
                object second = set.Invoke(store, new object[] { width, 0, 180d });
                object swapped = get.Invoke(store, new object[] { width, 0 });
                map.Clear();
                object unswapped = get.Invoke(store, new object[] { width, 2 });
                object other = get.Invoke(store, new object[] { width, 0 });
                set.Invoke(store, new object[] { width, 2, 100d });
                object reset = get.Invoke(store, new object[] { width, 2 });
                return string.Join("|", first, second, swapped, unswapped, other, reset);
            }
        }

        [Fact]
        public void ColumnSettingsFollowTheDataSourceColumnWhenColumnsAreReordered()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain = AppDomain.CreateDomain("controls", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                // Each set returns the value before it (the default first); the width set through spreadsheet column 0
                // belongs to data source column 2 and stays with it once the columns are back in order; setting the
                // default again gives the default.
                Assert.Equal("100|150|180|180|100|100", runner.Run(Path.Combine(bin, "Alnotor.Windows.Controls.dll")));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
