using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Alnotor.Connectivity;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Xunit;
using static Enterprise.Tests.StorageConnectorTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// 147's EGAIS document processor as a database's document connector add-in (Desktop\Connectors\bin, listed in the
    /// server events book): an EGAIS 3 arrival uploaded through the storage connector passes its DocumentAdding handler,
    /// which rebuilds it into boxes (from the lines' planned parents) and the box/product structure before it is kept.
    /// </summary>
    public class EgaisDocsProcessorTests
    {
        [Fact]
        public void ArrivalAddedIsRestructuredIntoBoxesAndStructure()
        {
            AppInstance instance = AddFolderDatabase("ПоступлениеЕГАИС3");
            try
            {
                string addins = Path.Combine(instance.Folder, "Desktop", "Connectors", "bin");
                Directory.CreateDirectory(addins);
                const string name = "Alnotor.Connectivity.EgaisDocsProcessor.dll";
                File.Copy(Path.Combine(ProgramRunner.OutDir, name), Path.Combine(addins, name));
                IReflect connector = (IReflect)CreateByProgId("Alnotor.Warehouse.StorageConnector");
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                var book = new ServerEvents();
                dynamic processor = Activator.CreateInstance(Assembly.LoadFile(Path.Combine(addins, name))
                    .GetType("Alnotor.Connectivity.EgaisDocsProcessor.EgaisDocsProcessor"));
                processor.Id = "egais";
                processor.Enabled = true;
                book.ConnectivityManager.Connectors.Add((IConnectivityBase)processor);
                Invoke(connector, "SetServerEvents", book);
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);

                var document = (Document)Invoke(connector, "CreateDocument");
                document.Id = "egais-1";
                document.Name = "Поступление 1";
                document.DocumentTypeName = "ПоступлениеЕГАИС3";
                // Two boxes: one of vodka only, one mixed; a third line with no box.
                foreach (var line in new[] { ("v", "Водка", "BOX-0001"), ("v", "Водка", "BOX-0001"), ("w", "Вино", "BOX-0002"), ("v", "Водка", "BOX-0002"), ("w", "Вино", null) })
                {
                    var item = new DocumentItem { ProductId = line.Item1, ProductName = line.Item2, DeclaredQuantity = 1 };
                    if (line.Item3 != null) item.SetField("РодительПлан", line.Item3);
                    document.DeclaredItems.Add(item);
                }
                Invoke(connector, "ВыгрузитьДокумент", document);

                var kept = (Document)Invoke(connector, "GetDocument", "egais-1");
                var boxes = kept.Tables.FindByName("Коробки").Rows.Cast<Row>().ToDictionary(r => (string)r.GetField("Ид"));
                Assert.Equal(new[] { "BOX-0001", "BOX-0002" }, boxes.Keys.OrderBy(k => k));
                Assert.Equal("0001", boxes["BOX-0001"].GetField("СерийныйНомерКоробки"));
                Assert.Equal("Водка", boxes["BOX-0001"].GetField("Номенклатура"));
                Assert.Equal("Смешанная коробка", boxes["BOX-0002"].GetField("Номенклатура"));
                var structure = kept.Tables.FindByName("Структура").Rows.Cast<Row>()
                    .Select(r => r.GetField("Родитель") + "/" + r.GetField("ТоварИд") + "=" + r.GetField("План")).OrderBy(s => s);
                Assert.Equal(new[] { "/w=1", "BOX-0001/v=2", "BOX-0002/v=1", "BOX-0002/w=1" }, structure);
                var byName = kept.Tables.FindByName("КоробкиВНоменклатуре").Rows.Cast<Row>()
                    .ToDictionary(r => (string)r.GetField("Номенклатура"), r => r.GetField("План"));
                Assert.Equal(1, Convert.ToInt32(byName["Водка"]));
                Assert.Equal(1, Convert.ToInt32(byName["Смешанная коробка"]));

                // Working mode 4 keeps the boxes table and only refreshes it; a document that has none yet gets it built.
                var refreshed = (Document)Invoke(connector, "CreateDocument");
                refreshed.Id = "egais-2";
                refreshed.Name = "Поступление 2";
                refreshed.DocumentTypeName = "ПоступлениеЕГАИС3";
                refreshed.SetField("РежимРаботы", 4);
                var boxed = new DocumentItem { ProductId = "v", ProductName = "Водка", DeclaredQuantity = 1 };
                boxed.SetField("РодительПлан", "BOX-0003");
                refreshed.DeclaredItems.Add(boxed);
                Invoke(connector, "ВыгрузитьДокумент", refreshed);
                var keptRefreshed = (Document)Invoke(connector, "GetDocument", "egais-2");
                Assert.Equal("BOX-0003", keptRefreshed.Tables.FindByName("Коробки").Rows.Cast<Row>().Single().GetField("Ид"));
            }
            finally { RemoveDatabase(instance); }
        }
    }
}
