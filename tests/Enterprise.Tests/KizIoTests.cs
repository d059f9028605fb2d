using System.IO;
using System.Linq;
using MelleVia.KIZ.IO;
using MelleVia.KIZ.IO.Helpers;
using Xunit;

namespace Enterprise.Tests
{
    // 038's MelleVia.KIZ.IO: a KIZ's tag text gives the product's EAN-13; the zip export packs the files that exist.
    public class KizIoTests
    {
        [Fact]
        public void SgtinUriInTagTextGivesTheEan13AndOtherTextNone()
        {
            Assert.Equal("4601234123457", KIZHelper.GetGTIN("RU-430302-ABC1234567 urn:epc:id:sgtin:4601234.012345.100 end"));
            Assert.Null(KIZHelper.GetGTIN("RU-430302-ABC1234567"));
        }

        [Fact]
        public void ZipExportSkipsMissingFiles()
        {
            var dir = Path.Combine(Path.GetTempPath(), "kizio-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "waybill.xml");
            File.WriteAllText(file, "<WayBill/>");
            var zip = Path.Combine(dir, "export.zip");

            new ZipService().ToZip(zip, file, Path.Combine(dir, "absent.xml"));

            using (var archive = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "waybill.xml" }, archive.Entries.Select(e => Path.GetFileName(e.FileName)).ToArray());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ProductInfoWithNullTextMemberIsRead()
        {
            var info = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductionInfoFromGISM>("{\"Name\":\" Milk \",\"Brand\":null}");

            Assert.Equal("Milk", info.Name);
            Assert.Null(info.Brand);
        }
    }
}
