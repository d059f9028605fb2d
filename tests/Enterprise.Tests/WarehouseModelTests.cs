using System;
using System.IO;
using Alnotor.Licensing;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
    public class WarehouseModelTests
    {
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "WarehouseModelTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static Product MakeProduct(string id, string name, string barcode)
        {
            var product = new Product { Id = id, Name = name, Barcode = barcode };
            product.Packings.Add(new Packing { Id = "pcs", Name = "piece", UnitsQuantity = 1m, Barcode = barcode });
            product.Packings.Add(new Packing { Id = "box", Name = "box of 6", UnitsQuantity = 6m, Barcode = barcode + "6" });
            return product;
        }

        private static Document MakeDocument(int lines)
        {
            var docType = new DocumentType { Name = "Receipt" };
            var document = new Document(docType) { Id = "doc-1", Name = "Receipt 1" };
            for (int i = 1; i <= lines; i++)
            {
                document.CurrentItems.Add(new DocumentItem
                {
                    ProductId = "p" + i,
                    PackingId = i % 2 == 0 ? "box" : "pcs",
                    CurrentQuantity = i,
                    DeclaredQuantity = i * 2
                });
            }
            return document;
        }

        [Fact]
        public void DocumentAndProductsRoundTripThroughXmlExchangeFile()
        {
            string dir = TempDir();
            try
            {
                Document document = MakeDocument(4);
                Product product = MakeProduct("p1", "Milk", "4600000000017");
                string docFile = Path.Combine(dir, "doc-1.xml");
                string productFile = Path.Combine(dir, "p1.xml");

                WarehouseModel.Serializer.Serialize(document, docFile);
                WarehouseModel.Serializer.Serialize(product, productFile);
                var loaded = (Document)WarehouseModel.Serializer.DeserializeFile(docFile);
                var loadedProduct = (Product)WarehouseModel.Serializer.DeserializeFile(productFile);

                Assert.Equal("doc-1", loaded.Id);
                Assert.Equal("Receipt", loaded.DocumentTypeName);
                Assert.Equal(4, loaded.CurrentItems.Count);
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(document.CurrentItems[i].ProductId, loaded.CurrentItems[i].ProductId);
                    Assert.Equal(document.CurrentItems[i].PackingId, loaded.CurrentItems[i].PackingId);
                    Assert.Equal(document.CurrentItems[i].CurrentQuantity, loaded.CurrentItems[i].CurrentQuantity);
                }
                Assert.Equal("Milk", loadedProduct.Name);
                Assert.Equal(2, loadedProduct.Packings.Count);
                Assert.Equal(6m, loadedProduct.Packings.FindById("box").UnitsQuantity);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithoutLicenceOnlyTheDemoLinesStay()
        {
            string licenceDir = TempDir();
            try
            {
                Document document = MakeDocument(5);
                bool isDemo = LicenseManager.GetLicensedDevices(new[] { licenceDir }, null, LicenseManager.DeviceType.Terminal).Count == 0;

                LicenseManager.ProcessCutDocIfDemoLicense(document, isDemo);

                Assert.True(isDemo);
                Assert.Equal(3, document.CurrentItems.Count);
                Assert.Equal("p3", document.CurrentItems[2].ProductId);
                Assert.Equal(1, document.LicenseStatus);
            }
            finally
            {
                Directory.Delete(licenceDir, true);
            }
        }
    }
}
