using System;
using System.IO;
using System.Linq;
using Alnotor.Licensing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.SQLite;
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

        /// <summary>
        /// The test host may run a shadow copy of System.Data.SQLite.dll; its native engine has to sit
        /// beside that copy, as it sits beside the programs in out/. It is a link to the test folder's engine, not
        /// a copy: RfidPrintingTests' print processor domain loads the provider from the test folder, and two copies
        /// of the engine in one process crash (Mono loads native libraries globally and the engine calls its own
        /// exports through its PLT, so the second copy's calls reach the first copy's code and state).
        /// </summary>
        internal static void PlaceSQLiteEngineBesideProvider()
        {
            string providerDir = Path.GetDirectoryName(typeof(System.Data.SQLite.SQLiteConnection).Assembly.Location);
            string engine = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll");
            string target = Path.Combine(providerDir, "SQLite.Interop.dll");
            if (File.Exists(engine) && !File.Exists(target))
                symlink(engine, target);
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int symlink(string target, string linkPath);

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
        public void DocumentLinesRoundTripThroughSQLiteTableFile()
        {
            string dir = TempDir();
            try
            {
                PlaceSQLiteEngineBesideProvider();
                Document document = MakeDocument(3);
                var info = new DocumentTableInfo { Name = "DocLines" };
                info.Fields.Add(new FieldInfo { FieldName = "ProductId", FieldType = "String", IsSQLKeyIndex = true });
                info.Fields.Add(new FieldInfo { FieldName = "PackingId", FieldType = "String" });
                info.Fields.Add(new FieldInfo { FieldName = "Quantity", FieldType = "Decimal" });
                var rows = new RowCollection();
                foreach (DocumentItem item in document.CurrentItems)
                {
                    var row = new Row();
                    row.SetField("ProductId", item.ProductId);
                    row.SetField("PackingId", item.PackingId);
                    row.SetField("Quantity", item.CurrentQuantity);
                    rows.Add(row);
                }
                string fileName = Path.Combine(dir, SQLiteTableFile.GetEnvironmentTableFileName(info.Name));

                using (var tableFile = new SQLiteTableFile(fileName, SQLiteFile.OpenType.ReadWrite, info))
                    tableFile.EnvironmentTable.AddRows(rows);

                using (var tableFile = new SQLiteTableFile(fileName, SQLiteFile.OpenType.ReadOnly, info))
                {
                    foreach (Row row in rows)
                    {
                        Row loaded = tableFile.EnvironmentTable.FindRow(row.Uid);
                        Assert.NotNull(loaded);
                        Assert.Equal(row.GetField("ProductId"), loaded.GetField("ProductId"));
                        Assert.Equal(row.GetField("PackingId"), loaded.GetField("PackingId"));
                        Assert.Equal(Convert.ToDecimal(row.GetField("Quantity")), Convert.ToDecimal(loaded.GetField("Quantity")));
                    }
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // A search over a SQLite table's lines (FindRowByFieldValue) passes a line whose cell is empty (NULL).
        [Fact]
        public void SQLiteTableSearchPassesALineWithAnEmptyCell()
        {
            string dir = TempDir();
            try
            {
                PlaceSQLiteEngineBesideProvider();
                var info = new DocumentTableInfo { Name = "Stock" };
                info.Fields.Add(new FieldInfo { FieldName = "Code", FieldType = "String", IsSQLKeyIndex = true });
                info.Fields.Add(new FieldInfo { FieldName = "Cell", FieldType = "String" });
                var rows = new RowCollection();
                foreach (string cell in new[] { null, "A1" })
                {
                    var row = new Row();
                    row.SetField("Code", "c" + rows.Count);
                    row.SetField("Cell", cell);
                    rows.Add(row);
                }
                using (var tableFile = new SQLiteTableFile(Path.Combine(dir, SQLiteTableFile.GetEnvironmentTableFileName(info.Name)), SQLiteFile.OpenType.ReadWrite, info))
                {
                    tableFile.EnvironmentTable.AddRows(rows);
                    string table = tableFile.EnvironmentTable.TableName.Replace("'", "");
                    using (var retriever = new SQLiteQueryDataPageRetriever(tableFile, tableFile.EnvironmentTable.Fields.Values.ToList(), table, "ROWID", "ROWID", table, false, "", null, null))
                    {
                        int index = -1;
                        Assert.NotNull(retriever.FindRowByFieldValue("Cell", "A1", ref index));
                        Assert.Equal(1, index);
                    }
                }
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

        sealed class OfflinePrinters : Alnotor.Warehouse.Managers.IPrintingManager
        {
            public bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount) { return false; }
            public bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count) { return false; }
            public string FindPrinterId(string warehouseId, string documentTypeName, string userName, string templateName) { return null; }
        }

        // A server operation's print step whose printer fails takes its error direction, the message in the session.
        [Fact]
        public void PrintStepWhosePrinterFailsTakesTheErrorDirection()
        {
            string dir = TempDir();
            var previous = Alnotor.Warehouse.Managers.PrintingContext.Current;
            var previousApp = Main.AppInstance;
            Alnotor.Warehouse.Managers.PrintingContext.Current = new OfflinePrinters();
            Main.AppInstance = new Alnotor.Infrastructure.AppInstance { Name = "Print test", Folder = dir };
            try
            {
                var session = new ActionSession();
                var result = new PrintLabelAction { LabelName = "Label", ErrorDirection = "printFailed" }.Begin(session, null);

                Assert.Equal("printFailed", result.NextActionName);
                Assert.False(string.IsNullOrEmpty(session["errormessage"] as string));
            }
            finally
            {
                Alnotor.Warehouse.Managers.PrintingContext.Current = previous;
                Main.AppInstance = previousApp;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CalcValueSubstitutesNamesAfterANumberAndKeepsLongerNames()
        {
            var session = new ActionSession();
            session["A"] = 1.0;
            session["AB"] = 10.0;

            Assert.Equal(12.0, session.CalcValue("2*A+AB"));
        }

        [Fact]
        public void ScriptCallsASessionFunctionWithOverloads()
        {
            var session = new ActionSession();
            session["A"] = 5.0;

            Assert.Equal(5.0, session.EvaluateExpression("FindTemplateValue(\"{A}\")"));
        }

        sealed class Rows : IDataPageRetriever
        {
            public object[] Data;
            public int Count;
            public object[] SupplyPageOfData(int lower, int rows) { return Data.Skip(lower).Take(rows).ToArray(); }
            public int GetCount() { return Count; }
            public void Dispose() { }
        }

        [Fact]
        public void DataCacheAsksTheSourceForItsCountAgainAfterReset()
        {
            var rows = new Rows { Data = new object[] { "a", "b" }, Count = 3 };
            var cache = new DataCache(rows, 40);
            Assert.IsType<NoDataPageRowObject>(cache.RetrieveElement(2));

            rows.Data = new object[] { "a", "b", "c", "d", "e" };
            rows.Count = 5;
            cache.ResetCache();

            Assert.Equal(5, cache.GetCount());
        }

        [Fact]
        public void CombinedItemsFollowLaterLines()
        {
            Document document = MakeDocument(2);
            Assert.Equal(2, document.CombinedItems.Count);

            document.CurrentItems.Add(new DocumentItem { ProductId = "p3", CurrentQuantity = 3 });

            Assert.Equal(3, document.CombinedItems.Count);
        }

        [Fact]
        public void RotatedLinesShowTheLastLineFirstAndTakeNewLinesWhereInserted()
        {
            Document document = MakeDocument(2);
            var rotated = document.CurrentItems.VirtualRotate();
            var first = new DocumentItem { ProductId = "p3" };
            var last = new DocumentItem { ProductId = "p4" };

            Assert.Equal(-1, rotated.IndexOf(first));
            rotated.Insert(0, first);
            rotated.Insert(rotated.Count, last);

            var shown = new object[rotated.Count];
            rotated.CopyTo(shown, 0);
            Assert.Equal(new[] { "p3", "p2", "p1", "p4" }, shown.Select(line => ((DocumentItem)line).ProductId));
            Assert.Equal(3, rotated.IndexOf(last));
        }

        [Fact]
        public void ProductWhoseLinesWereRemovedHasNoFirstLine()
        {
            Document document = MakeDocument(2);

            document.CurrentItems.Remove(document.CurrentItems.FirstByProductId("p1"));

            Assert.Null(document.CurrentItems.FirstByProductId("p1"));
        }

        private static object ReadWithin(string xml)
        {
            string dir = TempDir();
            try
            {
                string file = Path.Combine(dir, "read.xml");
                File.WriteAllText(file, xml);
                var reading = System.Threading.Tasks.Task.Run(() => WarehouseModel.Serializer.DeserializeFile(file));
                Assert.True(reading.Wait(20000), "the read does not end");
                return reading.Result;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TableOfAnOlderFileWithOnlyServerTableKeepsItsSearchOrder()
        {
            string xml = WarehouseModel.Serializer.Serialize(new DocumentTableInfo { Name = "Stock", ServerSide = true });
            xml = System.Text.RegularExpressions.Regex.Replace(xml, " (serverSide|deviceSide|erpSide|searchOrder)=\"[^\"]*\"", "")
                .Replace(" name=\"Stock\"", " name=\"Stock\" serverTable=\"true\"");
            Assert.Contains("serverTable=", xml);

            var loaded = (DocumentTableInfo)ReadWithin(xml);

            Assert.True(loaded.ServerSide);
        }

        [Fact]
        public void PackingWithAChildNodeOfAnotherKindIsReadPastIt()
        {
            string xml = WarehouseModel.Serializer.Serialize(MakeProduct("p1", "Milk", "4600000000017"))
                .Replace("name=\"piece\" selfVolume=\"0\" selfWeight=\"0\">", "name=\"piece\" selfVolume=\"0\" selfWeight=\"0\"><Extra><Note /></Extra>");
            Assert.Contains("<Extra>", xml);

            var loaded = (Product)ReadWithin(xml);

            Assert.Equal(2, loaded.Packings.Count);
            Assert.Equal(6m, loaded.Packings.FindById("box").UnitsQuantity);
        }

        [Fact]
        public void ProductSchemaWithAChildNodeOfAnotherKindIsReadPastIt()
        {
            string xml = WarehouseModel.Serializer.Serialize(new ProductSchema { ProductsXmlSizeForSupportUpdates = 7 })
                .Replace("</ProductSchema>", "<Extra><Note /></Extra></ProductSchema>");

            var loaded = (ProductSchema)ReadWithin(xml);

            Assert.Equal(7, loaded.ProductsXmlSizeForSupportUpdates);
        }

        // A register's passwords, section names and shift prompts come back from its serialized form.
        [Fact]
        public void CashRegisterKeepsItsPasswordsSectionsAndPromptsThroughSerialization()
        {
            var register = new CashRegister { Id = "kkm1", CashRegisterName = "Till 1", AdminPassword = "30", UserPassword = "1", SectionName1 = "Bakery", SectionName15 = "Dairy", MessageCloseShift = "Close the shift now?" };
            var info = new System.Runtime.Serialization.SerializationInfo(typeof(CashRegister), new System.Runtime.Serialization.FormatterConverter());
            var context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All);
            ((System.Runtime.Serialization.ISerializable)register).GetObjectData(info, context);

            var copy = (CashRegister)Activator.CreateInstance(typeof(CashRegister), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { info, context }, null);

            Assert.Equal("Till 1", copy.CashRegisterName);
            Assert.Equal("30", copy.AdminPassword);
            Assert.Equal("1", copy.UserPassword);
            Assert.Equal("Bakery", copy.SectionName1);
            Assert.Equal("Dairy", copy.SectionName15);
            Assert.Equal("Close the shift now?", copy.MessageCloseShift);
        }

        // A Z report's free fields read as an empty collection.
        [Fact]
        public void ZReportFieldsReadAsAnEmptyCollection()
        {
            Assert.Equal(0, new ZReport().Fields.Count);
        }

        // The Atol, Evotor and Zebra registers each have their own COM class identifier and ProgId.
        [Fact]
        public void CashRegisterClassesHaveTheirOwnComIdentifiers()
        {
            var types = new[] { "Atol", "Evotor", "Zebra" }.Select(n => typeof(CashRegister).Assembly.GetType("Alnotor.Warehouse." + n, true)).ToList();
            var progIds = types.Select(t => ((System.Runtime.InteropServices.ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(System.Runtime.InteropServices.ProgIdAttribute))).Value).ToList();

            Assert.Equal(3, types.Select(t => t.GUID).Distinct().Count());
            Assert.Equal(3, progIds.Distinct().Count());
        }
    }
}
