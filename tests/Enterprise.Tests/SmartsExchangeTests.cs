using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Alnotor.ArmEgaisClasses.ArmEgaisService;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Egais;
using Alnotor.Warehouse;
using SmartsExchange;
using Xunit;
using WhEnvironment = Alnotor.Warehouse.Environment;

namespace Enterprise.Tests
{
    public class SmartsExchangeTests
    {
        static ProductInfo_v2_Alnotor EgaisProduct(string alcCode, string name, string ean) => new ProductInfo_v2_Alnotor
        {
            AlcCode = alcCode,
            FullName = name,
            ProductEAN = ean,
            Producer = new OrgInfo_v2 { Item = new ULType { FullName = "Distillery JSC", INN = "7700000001", KPP = "770001001" } }
        };

        static boxamcType_Alnotor MarkBox(string box, params string[] pdfs) => new boxamcType_Alnotor
        {
            boxnumber = box,
            Barcode = box,
            amclist = pdfs.Select(p => new amcType_Alnotor { BarcodePDF417 = p, BarcodeDataMatrix = "DM-" + p, Status = StatusProduct.wait }).ToList()
        };

        static boxtype_Alnotor TreeBox(string num, params boxtype_Alnotor[] items) => new boxtype_Alnotor
        {
            boxnum = new boxnum_Alnotor { boxnum = num, Barcode = num, Status = StatusContentBox.wait },
            Items = items.Length == 0 ? null : items.ToList()
        };

        static GroupDocument_Alnotor Arrival(params PositionType_Alnotor[] positions)
        {
            var waybill = new WayBillType_v3_Alnotor
            {
                Identity = "wb-1",
                RegId = "TTN-0000017",
                Header = new WayBillType_v3Header
                {
                    NUMBER = "17",
                    Date = new DateTime(2024, 3, 5),
                    DateD = new DateTime(2024, 3, 6),
                    Shipper = new OrgInfoRus_v2 { Item = new ULType { FullName = "Wholesale LLC" } },
                },
                Content = positions.ToList(),
            };
            var egDoc = new Documents_Alnotor { Document = new DocBody_Alnotor { Item = waybill } };
            return new GroupDocument_Alnotor { Document = new Order_V3_Alnotor { Identity = "g-1", Documents = new List<Documents_Alnotor> { egDoc } } };
        }

        static Product CatalogProduct(string id, string name, string packingBarcode)
        {
            var product = new Product { Id = id, Name = name, BasePackingId = "pcs" };
            product.Packings.Add(new Packing { Id = "pcs", Name = "pcs", UnitsQuantity = 1m, Barcode = packingBarcode });
            return product;
        }

        /// <summary>
        /// What the server host (DataStorage) sets up before the catalog is used: the data reader and
        /// a warehouse.
        /// </summary>
        static void EnsureWarehouse()
        {
            if (SerializationContext.DefaultReader == null)
                SerializationContext.DefaultReader = new XmlSerializationReader(Path.Combine(Path.GetTempPath(), "SmartsExchangeTests"));
            if (WhEnvironment.Instance == null)
                WhEnvironment.Instance = new WhEnvironment();
            if (WhEnvironment.Instance.Warehouses.Count == 0)
                WhEnvironment.Instance.Warehouses.Add(new Warehouse { Id = "wh-main", Name = "Main" });
        }

        /// <summary>
        /// A waybill position with marks in two boxes on a pallet, and one without marks: the document
        /// gets one line a mark (box, Form A, bottling date) and one line for the unmarked quantity,
        /// products are matched in the catalog by EAN and by alcohol code, and the box tree becomes the
        /// box table with content counts and the pallet flag.
        /// </summary>
        [Fact]
        public void EgaisArrivalBecomesWarehouseDocumentWithBoxesAndMarks()
        {
            EnsureWarehouse();
            var byEan = CatalogProduct("sx-p1", "Vodka 0.5", "4600000000178");
            var byAlcCode = CatalogProduct("sx-p2", "Wine 0.75", "0300000000000000002");
            ProductsBook.Products.Add(byEan);
            ProductsBook.Products.Add(byAlcCode);
            try
            {
                var marked = new PositionType_Alnotor
                {
                    Identity = "1",
                    Product = EgaisProduct("0300000000000000001", "ВОДКА", "4600000000178"),
                    Quantity = 3,
                    FARegId = new FARegIdClass { Id = "FA-1", DateOfBottling = new DateTime(2024, 1, 15) },
                    InformF2 = new InformF2TypeItemBC_Alnotor { F2RegId = "FB-1", MarkInfo = new List<boxamcType_Alnotor> { MarkBox("BOX-1", "PDF-1", "PDF-2"), MarkBox("BOX-2", "PDF-3") } },
                    boxInfo = new List<boxtype_Alnotor> { TreeBox("PAL-1", TreeBox("BOX-1"), TreeBox("BOX-2")) },
                };
                var unmarked = new PositionType_Alnotor
                {
                    Identity = "2",
                    Product = EgaisProduct("0300000000000000002", "ВИНО", null),
                    Quantity = 5,
                    FARegId = new FARegIdClass { Id = "FA-2" },
                    InformF2 = new InformF2TypeItemBC_Alnotor { F2RegId = "FB-2" },
                };

                Document doc = ExchangeForSmarts.CreateDocumentFromEgaisDocuments(Arrival(marked, unmarked), "doc-17");

                Assert.Equal("doc-17", doc.Id);
                Assert.Equal("Поступление 17 от 05.03.24  из Wholesale LLC", doc.Name);
                Assert.Equal(new DateTime(2024, 3, 6), doc.CreateDate);
                Assert.Equal(WhEnvironment.Instance.Warehouses[0].Id, doc.WarehouseId);

                var items = doc.DeclaredItems.Cast<DocumentItem>().ToList();
                Assert.Equal(4, items.Count);
                var marks = items.Where(i => i.GetField("АлкоПДФ") != null).ToList();
                Assert.Equal(new[] { "PDF-1", "PDF-2", "PDF-3" }, marks.Select(i => (string)i.GetField("АлкоПДФ")));
                Assert.Equal(new[] { "BOX-1", "BOX-1", "BOX-2" }, marks.Select(i => (string)i.GetField("РодительПлан")));
                Assert.All(marks, i =>
                {
                    Assert.Equal(1m, i.DeclaredQuantity);
                    Assert.Equal("sx-p1", i.ProductId);
                    Assert.Equal("FA-1", i.GetField("КодФормыА"));
                    Assert.Equal(new DateTime(2024, 1, 15), i.GetField("ДатаРозлива"));
                    Assert.Equal("новая", i.GetField("ПоПлану"));
                });
                var rest = items.Single(i => i.GetField("АлкоПДФ") == null);
                Assert.Equal(5m, rest.DeclaredQuantity);
                Assert.Equal("sx-p2", rest.ProductId);
                Assert.Equal("pcs", rest.PackingId);
                Assert.Equal("FA-2", rest.GetField("КодФормыА"));

                var boxes = doc.Tables.FindByName("Коробки").Rows.Cast<Row>().ToList();
                Assert.Equal(new[] { "BOX-1", "BOX-2", "PAL-1" }, boxes.Select(r => (string)r.GetField("Ид")));
                Assert.Equal(new object[] { 2, 1, 0 }, boxes.Select(r => r.GetField("Содержит")));
                Assert.Equal(new object[] { "PAL-1", "PAL-1", null }, boxes.Select(r => r.GetField("РодительПлан")));
                Assert.Equal(true, boxes[2].GetField("ЭтоПалета"));
                Assert.Null(boxes[0].GetField("ЭтоПалета"));
            }
            finally
            {
                ProductsBook.Products.Remove(byEan);
                ProductsBook.Products.Remove(byAlcCode);
            }
        }

        /// <summary>
        /// A shipment whose scanned marks of two positions lie in one box: the positions are rebuilt from the lines, and
        /// each position's box entry holds that position's own marks.
        /// </summary>
        [Fact]
        public void ShipmentPositionsSharingABoxKeepTheirOwnMarks()
        {
            LineDoc Mark(string alcCode, string pdf) => new LineDoc { AlcCode = alcCode, FARegId = "FA-" + alcCode, FB = "FB-" + alcCode, BoxNumber = "BOX-1", BarcodePDF417 = pdf, Status = StatusProduct.ok };
            var egDoc = new Documents_Alnotor { Document = new DocBody_Alnotor { Item = new Picking_v3_Alnotor { Content = new List<PositionType_Alnotor>() } } };
            var scanned = new EgaisAggregation.AggregationDocument
            {
                CurrentItems = new List<LineDoc> { Mark("A", "PDF-1"), Mark("B", "PDF-2"), Mark("A", "PDF-3") },
                CurrentBoxes = new List<EgaisAggregation.Box>(),
                BoxesFact = new Dictionary<string, EgaisAggregation.Box>(),
            };

            ExchangeForSmarts.FillTTNFromSmart(egDoc, null, null, null, null, scanned);

            var positions = egDoc.Document.Item.Content;
            Assert.Equal(new[] { "PDF-1", "PDF-3" }, positions.Single(p => p.Product.AlcCode == "A").InformF2.MarkInfo.SelectMany(b => b.amclist).Select(m => m.BarcodePDF417));
            Assert.Equal(new[] { "PDF-2" }, positions.Single(p => p.Product.AlcCode == "B").InformF2.MarkInfo.SelectMany(b => b.amclist).Select(m => m.BarcodePDF417));
            Assert.Equal(2m, positions.Single(p => p.Product.AlcCode == "A").Quantity);
        }

        /// <summary>
        /// An arrival without positions gives a document with no lines; the arrival validation marks it
        /// as an error and says why.
        /// </summary>
        [Fact]
        public void ArrivalWithoutPositionsFailsValidation()
        {
            EnsureWarehouse();
            var type = new DocumentType { Name = "Поступление" };
            var egDoc = Arrival().Document.Documents[0];

            Document doc = ExchangeForSmarts.CreateDocumentFromEgais(egDoc, "doc-empty", type);
            DocumentValidator.ValidateDocument(doc);

            Assert.Equal(0, doc.DeclaredItems.Count);
            Assert.Equal((int)SimpleDocumentValidator.DocumentValidationState.Error, doc.GetField(SimpleDocumentValidator.StateFieldName));
            Assert.Contains("DeclaredItems", (string)doc.GetField(SimpleDocumentValidator.MessageFieldNmae));
        }

        /// <summary>
        /// The stock service's reply to a query by box (a loopback listener plays it) becomes one row a record,
        /// with the mark, product code and forms A and B.
        /// </summary>
        [Fact]
        public void StockQueryRepliesBecomeRows()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/arm/");
            listener.Start();
            Task server = Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                new StreamReader(ctx.Request.InputStream).ReadToEnd();
                string rest(string pdf) => "<rest><barcode>" + pdf + "</barcode><alcode>0300000000000000001</alcode><alcname>ВОДКА</alcname><formaId>FA-1</formaId><formbId>FB-1</formbId></rest>";
                byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                    + "<queryRestsResponse xmlns=\"http://tempuri.org/\"><queryRestsResult>" + rest("PDF-1") + rest("PDF-2") + "</queryRestsResult></queryRestsResponse></s:Body></s:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            });
            try
            {
                var client = new WarehouseClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:" + port + "/arm/Warehouse.svc"));

                var rows = ResultQuery.GetRowsFromQuery(client, "boxnumber", "BOX-1").Cast<Row>().ToList();

                Assert.True(server.Wait(5000));
                Assert.Equal(new[] { "PDF-1", "PDF-2" }, rows.Select(r => (string)r.GetField("АлкоПДФ")));
                Assert.All(rows, r =>
                {
                    Assert.Equal("0300000000000000001", r.GetField("АлкоКод"));
                    Assert.Equal("FA-1", r.GetField("ФА"));
                    Assert.Equal("FB-1", r.GetField("ФБ"));
                });
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
