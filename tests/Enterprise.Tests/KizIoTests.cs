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

        /// <summary>A page of marked KIZes read as LoadAllStockedMarkedKiz reads it: a record without a marking date is
        /// read with the empty date, beside one that has its date; a waybill (the other copy of the converter) too.</summary>
        [Fact]
        public void MarkedKizWithoutAMarkingDateIsRead()
        {
            var page = Newtonsoft.Json.Linq.JObject.Parse(
                "{\"results\":[{\"kiz\":\"RU-1\",\"markedDate\":null},{\"kiz\":\"RU-2\",\"markedDate\":\"2021-12-14T16:00:00\"}]}");
            var list = page["results"].Select(item => item.ToObject<StockedMarkedKizFromGism>()).ToList();

            Assert.Equal("RU-1", list[0].Kiz);
            Assert.Equal(default(System.DateTime), list[0].MarkedDate);
            Assert.Equal(new System.DateTime(2021, 12, 14, 16, 0, 0), list[1].MarkedDate);
            Assert.Equal(default(System.DateTime), Newtonsoft.Json.JsonConvert.DeserializeObject<WayBillInSingle>("{\"wbid\":1,\"DocRegDate\":\"\"}").DocRegDate);
        }
    }
}
