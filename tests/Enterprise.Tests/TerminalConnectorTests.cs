using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 1C's value table, array, row and column list as the driver calls them late-bound (Количество, Получить, Добавить,
    /// Установить; a table's Колонки, a column's Имя and Заголовок): the test's data, and what the driver writes back.
    /// </summary>
    public class OneCValues
    {
        public readonly List<object> Items = new List<object>();
        public OneCValues Колонки { get; set; }
        public string Имя { get; set; }
        public string Заголовок { get; set; }

        public int Количество() { return Items.Count; }
        public object Получить(int index) { return Items[index]; }
        public object Добавить() { var row = new OneCValues(); Items.Add(row); return row; }
        public object Добавить(string name) { var column = new OneCValues { Имя = name }; Items.Add(column); return column; }
        public void Установить(int index, object value) { while (Items.Count <= index) Items.Add(null); Items[index] = value; }

        public static OneCValues Of(params object[] items) { var values = new OneCValues(); values.Items.AddRange(items); return values; }
    }

    public class TerminalConnectorTests
    {
        static object Call(IReflect connector, string name, params object[] args)
        {
            return connector.InvokeMember(name, BindingFlags.InvokeMethod, null, connector, args, null, null, null);
        }

        static string LastError(IReflect connector)
        {
            object[] error = { "" };
            Call(connector, "GetLastError", error);
            return (string)error[0];
        }

        /// <summary>
        /// The "1C Driver TSD" (AddIn.Cl.TerminalConnector) and the inventory-checking driver (026's AddIn.Inv.TerminalConnector),
        /// each found by its ProgId in its assembly and called late-bound as 1C calls it. With no
        /// device docked Open fails and GetLastError tells why. Opened on an exchange folder (1C's settings array: not the
        /// server, rewrite the book, the folder), it uploads 1C's products table (two rows of one code, two packings) into the
        /// folder's products book; a document of four rows that an unlicensed terminal left there comes back into 1C's
        /// table cut to three rows (the demo cut).
        /// </summary>
        [Theory]
        [InlineData(typeof(TerminalConnector), "AddIn.Cl.TerminalConnector")]
        [InlineData(typeof(Alnotor.InventoryChecking.TerminalConnector), "AddIn.Inv.TerminalConnector")]
        public void OneCUploadsProductsToAnExchangeFolderAndDownloadsADocumentCutForDemo(Type inAssemblyOf, string progId)
        {
            // The shlwapi.dll stand-in sits beside the test host's (shadow) copy of the connector, as beside it in out/
            string shlwapi = Path.Combine(Path.GetDirectoryName(inAssemblyOf.Assembly.Location), "libshlwapi.so");
            if (!File.Exists(shlwapi))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libshlwapi.so"), shlwapi);
            Type type = inAssemblyOf.Assembly.GetTypes().Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            var connector = (IReflect)Activator.CreateInstance(type);
            string folder = Path.Combine(Path.GetTempPath(), "tsd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                object[] open = { null, "" };
                Assert.False((bool)Call(connector, "Open", open));
                Assert.StartsWith("Ошибка при подключении терминала.", LastError(connector));

                open = new object[] { OneCValues.Of(false, true, folder), "" };
                Assert.True((bool)Call(connector, "Open", open), LastError(connector));

                var columns = OneCValues.Of(new OneCValues { Имя = "GoodsCode" }, new OneCValues { Имя = "Name" }, new OneCValues { Имя = "BarCode" }, new OneCValues { Имя = "Unit" });
                var products = new OneCValues { Колонки = columns };
                products.Items.Add(OneCValues.Of("p-1", "Молоко", "4600000000011", "шт"));
                products.Items.Add(OneCValues.Of("p-1", "Молоко", "4600000000028", "уп"));
                Assert.True((bool)Call(connector, "UploadTable", open[1], products, 0), LastError(connector));
                Assert.Contains("4600000000028", File.ReadAllText(Path.Combine(folder, "Alnotor.Warehouse.ProductsBook.xml")));

                // Opened without rewriting the book, each driver merges a second table into the one the folder holds (097's
                // through the model's ProductsBookAsync, with the terminal's configuration that the folder holds)
                File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"), TerminalConnector.SaveObjectToString(new Alnotor.Warehouse.Environment()));
                open = new object[] { OneCValues.Of(false, false, folder), "" };
                Assert.True((bool)Call(connector, "Open", open), LastError(connector));
                products.Items.Clear();
                products.Items.Add(OneCValues.Of("p-2", "Хлеб", "4600000000035", "шт"));
                Assert.True((bool)Call(connector, "UploadTable", open[1], products, 0), LastError(connector));
                string book = File.ReadAllText(Path.Combine(folder, "Alnotor.Warehouse.ProductsBook.xml"));
                Assert.Contains("4600000000028", book);
                Assert.Contains("4600000000035", book);

                var document = new Document { Id = "doc-1", Name = "Инвентаризация 1", DeviceId = "unlicensed-terminal" };
                for (int i = 1; i <= 4; i++)
                {
                    var item = new DocumentItem { CurrentQuantity = i };
                    item.Fields["barcode"] = "460000000001" + i;
                    document.CurrentItems.Add(item);
                }
                File.WriteAllText(Path.Combine(folder, "doc-1.xml"), TerminalConnector.SaveObjectToString(document));

                var download = new OneCValues { Колонки = new OneCValues() };
                Assert.True((bool)Call(connector, "DownloadTable", open[1], 0, 1, download), LastError(connector));
                Assert.Equal(new object[] { "4600000000011", "4600000000012", "4600000000013" }, download.Items.Select(r => ((OneCValues)r).Items[0]));
            }
            finally { Directory.Delete(folder, true); Alnotor.Warehouse.Environment.Instance = null; }
        }

        /// <summary>
        /// A column of 1C's products table with no name (one the user left out of the upload) is skipped: the other columns
        /// still upload.
        /// </summary>
        [Theory]
        [InlineData(typeof(TerminalConnector), "AddIn.Cl.TerminalConnector")]
        [InlineData(typeof(Alnotor.InventoryChecking.TerminalConnector), "AddIn.Inv.TerminalConnector")]
        public void UploadSkipsAColumnWithNoName(Type inAssemblyOf, string progId)
        {
            string shlwapi = Path.Combine(Path.GetDirectoryName(inAssemblyOf.Assembly.Location), "libshlwapi.so");
            if (!File.Exists(shlwapi))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libshlwapi.so"), shlwapi);
            var connector = (IReflect)Activator.CreateInstance(inAssemblyOf.Assembly.GetTypes().Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId));
            string folder = Path.Combine(Path.GetTempPath(), "tsd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                object[] open = { OneCValues.Of(false, true, folder), "" };
                Assert.True((bool)Call(connector, "Open", open), LastError(connector));
                var products = new OneCValues { Колонки = OneCValues.Of(new OneCValues { Имя = "GoodsCode" }, new OneCValues { Имя = "" }, new OneCValues { Имя = "BarCode" }) };
                products.Items.Add(OneCValues.Of("p-1", "не выгружается", "4600000000011"));
                Assert.True((bool)Call(connector, "UploadTable", open[1], products, 0), LastError(connector));
                Assert.Contains("4600000000011", File.ReadAllText(Path.Combine(folder, "Alnotor.Warehouse.ProductsBook.xml")));
            }
            finally { Directory.Delete(folder, true); Alnotor.Warehouse.Environment.Instance = null; }
        }

        /// <summary>
        /// Each driver opened on the data server with a database id that the connector does not know (1C's settings array:
        /// the server, the id, no proxy, no port, rewrite the book) reports the failure and tells why.
        /// </summary>
        [Theory]
        [InlineData(typeof(TerminalConnector))]
        [InlineData(typeof(Alnotor.InventoryChecking.TerminalConnector))]
        public void OpenOnAnUnknownDataServerDatabaseFails(Type type)
        {
            var connector = (IReflect)Activator.CreateInstance(type);
            object[] open = { OneCValues.Of(true, Guid.NewGuid().ToString(), "", 0, true), "" };
            Assert.False((bool)Call(connector, "Open", open));
            Assert.Contains("Не удалось установить соединение с сервером.", LastError(connector));
        }

        /// <summary>
        /// The inventory driver opened on the data server (1C's settings array: the server, the database's id, no proxy, no
        /// port, rewrite the book) uploads 1C's products table to it: the units book, the book emptied, the products in
        /// batches (BeginUploadProducts, UploadProducts, EndUploadProducts); the server's book then holds them. Opened on a
        /// database id that the connector does not know, the upload fails and tells why.
        /// </summary>
        [Fact]
        public void InventoryDriverUploadsProductsToTheDataServer()
        {
            string root, url;
            Alnotor.Infrastructure.AppInstanceSettings settings;
            var server = DataServerTests.StartServer(out root, out url, out settings);
            string database = Path.Combine(root, "db");
            settings.Mode = Alnotor.Infrastructure.AppInstanceMode.Server;
            settings.ServerSettings.DataService.Port = (ushort)new Uri(url).Port;
            Alnotor.Infrastructure.AppInstanceSettings.SaveSettings(settings, database);
            var instance = new Alnotor.Infrastructure.AppInstance { Name = "1C TSD server test", AppId = Alnotor.Infrastructure.Apps.Driver1CWiFiProf.Id, Folder = database };
            new Alnotor.Infrastructure.AppsManager().AddInstance(instance);
            try
            {
                var connector = (IReflect)new Alnotor.InventoryChecking.TerminalConnector();
                var columns = OneCValues.Of(new OneCValues { Имя = "GoodsCode" }, new OneCValues { Имя = "Name" }, new OneCValues { Имя = "BarCode" }, new OneCValues { Имя = "Unit" });
                var products = new OneCValues { Колонки = columns };
                products.Items.Add(OneCValues.Of("p-7", "Сметана", "4600000000073", "шт"));
                object[] open = { OneCValues.Of(true, Guid.NewGuid().ToString(), "", 0, true), "" };
                Call(connector, "Open", open);
                Assert.False((bool)Call(connector, "UploadTable", open[1], products, 0));
                Assert.Contains("The current ZalvaVik database is not installed.", LastError(connector));

                open = new object[] { OneCValues.Of(true, instance.Id, "", 0, true), "" };
                Assert.True((bool)Call(connector, "Open", open), LastError(connector));
                Assert.True((bool)Call(connector, "UploadTable", open[1], products, 0), LastError(connector));
                Assert.Contains("4600000000073", File.ReadAllText(Path.Combine(database, "Server", "Alnotor.Warehouse.ProductsBook.xml")));
                Assert.Contains("шт", File.ReadAllText(Path.Combine(database, "Server", "Alnotor.Warehouse.UnitsBook.xml")));
            }
            finally
            {
                new Alnotor.Infrastructure.AppsManager().RemoveInstance(instance.Id);
                DataServerTests.Stop(server, root);
            }
        }
    }
}
