using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 1CBaseSelector's list of intermediate configurations: "Авто" takes the newest installed platform within the
    /// range a configuration's Base.xml gives.
    /// </summary>
    public class BaseSelectorTests
    {
        [Fact]
        public void AutoTakesTheNewestPlatformWithinTheConfigurationsRange()
        {
            Assembly selector = Assembly.Load("1CBaseSelector");
            Type instanceType = selector.GetType("_1CBaseSelector.OneCInstance");
            IList platforms = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(instanceType));
            foreach (string version in new[] { "8.3.10.2580", "8.2.19.130" })
            {
                object platform = Activator.CreateInstance(instanceType);
                instanceType.GetProperty("Version").SetValue(platform, new Version(version));
                platforms.Add(platform);
            }
            string folder = Path.Combine(Path.GetTempPath(), "bases-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Trade"));
            File.WriteAllText(Path.Combine(folder, "Trade", "Connect.epf"), "");
            File.WriteAllText(Path.Combine(folder, "Trade", "Base.xml"), "<Base minVersion=\"8.2\" maxVersion=\"8.2\" description=\"Trade 10\" />");
            try
            {
                MethodInfo load = selector.GetType("_1CBaseSelector.MainForm").GetMethod("LoadBases", BindingFlags.NonPublic | BindingFlags.Static);
                dynamic trade = ((IList)load.Invoke(null, new object[] { folder, platforms }))[0];

                Assert.Equal("Trade 10", trade.Description);
                Assert.Equal("Авто (8.2.19.130)", trade.Alternatives[0].ToString());
                Assert.Equal(2, trade.Alternatives.Count);
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
