using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The updater (047) merging the configuration an update brings with the installed one.
    /// </summary>
    public class UpdaterTests
    {
        [Fact]
        public void MergeConfigurationsKeepsTheInstalledElementsAndAddsOnlyMissingOnes()
        {
            string root = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
            string installed = Path.Combine(root, "Product", "Server", "Alnotor.Warehouse.Environment.xml");
            string update = Path.Combine(root, "Update", "Server", "Alnotor.Warehouse.Environment.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            Directory.CreateDirectory(Path.GetDirectoryName(update));
            File.WriteAllText(installed, "<Environment><Settings mode=\"installed\" /><Warehouse id=\"w1\" name=\"Main\" /></Environment>");
            File.WriteAllText(update, "<Environment><Settings mode=\"update\" /><Warehouse id=\"w1\" name=\"New\" /><Warehouse id=\"w2\" name=\"Second\" /></Environment>");
            try
            {
                new Alnotor.Update.Product("Product", Path.Combine(root, "Product"), "1.0").MergeConfigurations(update);

                XElement merged = XElement.Load(installed);
                Assert.Equal("installed", merged.Elements("Settings").Single().Attribute("mode").Value);
                Assert.Equal(new[] { "Main", "Second" }, merged.Elements("Warehouse").Select(w => w.Attribute("name").Value));
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
