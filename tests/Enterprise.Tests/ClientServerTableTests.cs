extern alias client;
using System.Collections;
using Alnotor.Warehouse;
using Xunit;
using ActionSession = client::Alnotor.Warehouse.Compact.ActionSession;
using ClientRow = client::Alnotor.Warehouse.Row;
using ClientCollectionBase = client::Alnotor.Warehouse.CollectionBase;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;

namespace Enterprise.Tests
{
	/// <summary>
	/// A table of the configuration kept on the data server, searched from the handheld client: an operation's
	/// expression names the table (the session finds it, HybridTable), the search goes to the server
	/// (SelectTableLines), and a result of more than a hundred lines comes as a collection the server keeps, which the
	/// client reads page by page (GetCollectionCount, GetCollectionItems).
	/// </summary>
	public class ClientServerTableTests
	{
		[Fact]
		public void ServerMode_AnExpressionsTableSearch_PagesThroughTheServersKeptLines()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				// A table searched on the server only, kept in the server's memory.
				var table = new DocumentTableInfo { Name = "Goods", IsSQLTable = false, ServerSide = true };
				table.Fields.Add(new FieldInfo { FieldName = "Code", FieldType = "String" });
				table.Fields.Add(new FieldInfo { FieldName = "Group", FieldType = "String" });
				var environment = new Environment();
				environment.Tables.Add(table);
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				var rows = new RowCollection();
				for (int i = 0; i < 150; i++)
				{
					var row = new Row();
					row.SetField("Code", "c" + i);
					row.SetField("Group", i < 140 ? "A" : "B");
					rows.Add(row);
				}
				// The server's tables folder, as its installation makes it.
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "db", "Server", "Tables"));
				admin.BeginUploadTable("Goods", true);
				admin.UploadTableRows("Goods", WarehouseModel.Serializer.Serialize(rows));
				admin.EndUploadTable("Goods");

				// 140 lines: kept on the server and paged; 10: answered at once.
				string got = ClientDriverDomain.Get<Runner>().FindOnServer(url, "Ivanov", "Goods.FindByField(\"Group\", \"A\")", "Goods.FindByField(\"Group\", \"B\")");
				Assert.True(got == "True;140;c120|False;10;c140", got);
				// One line by a field's value; none for a value no line has.
				Assert.Equal("A;null", ClientDriverDomain.Get<Runner>().FindLineOnServer(url, "Ivanov", "Goods.Find(\"Code\", \"c5\").Group", "Goods.Find(\"Code\", \"x\")"));
				// The table's line count, as the server holds it; a property the server has none of: null.
				Assert.Equal("150;null", ClientDriverDomain.Get<Runner>().FindLineOnServer(url, "Ivanov", "Goods.Count") + ";" + ClientDriverDomain.Get<Runner>().TablePropertyOnServer("Goods", "Weight"));
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// A second upload of a table while one is running is refused, and the running one goes on to its end.
		/// </summary>
		[Fact]
		public void ServerMode_ASecondUploadOfATable_IsRefusedAndTheFirstGoesOn()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				var table = new DocumentTableInfo { Name = "Goods", IsSQLTable = false, ServerSide = true };
				table.Fields.Add(new FieldInfo { FieldName = "Code", FieldType = "String" });
				var environment = new Environment();
				environment.Tables.Add(table);
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "db", "Server", "Tables"));
				var row = new Row();
				row.SetField("Code", "c1");
				admin.BeginUploadTable("Goods", true);
				Assert.ThrowsAny<System.Exception>(() => admin.BeginUploadTable("Goods", true));
				admin.UploadTableRows("Goods", WarehouseModel.Serializer.Serialize(new RowCollection { row }));
				admin.EndUploadTable("Goods");
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// A SQLite table kept on the data server: its Version, which the client's expression reads from the server
		/// (HybridTable.Version), is its file's; while the server has no file, the client falls back to its own table's.
		/// </summary>
		[Fact]
		public void ServerMode_ASQLiteTablesVersion_IsTheServersFiles()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				var table = new DocumentTableInfo { Name = "Stock", IsSQLTable = true, ServerSide = true };
				table.Fields.Add(new FieldInfo { FieldName = "Code", FieldType = "String" });
				var environment = new Environment();
				environment.Tables.Add(table);
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				string tables = System.IO.Path.Combine(root, "db", "Server", "Tables");
				System.IO.Directory.CreateDirectory(tables);
				string before = ClientDriverDomain.Get<Runner>().FindLineOnServer(url, "Ivanov", "Stock.Version");
				// The table's file as the server's tables exchange leaves it.
				WarehouseModelTests.PlaceSQLiteEngineBesideProvider();
				using (var tableFile = new Alnotor.Warehouse.SQLite.SQLiteTableFile(System.IO.Path.Combine(tables, Alnotor.Warehouse.SQLite.SQLiteTableFile.GetEnvironmentTableFileName("Stock")), Alnotor.Warehouse.SQLite.SQLiteFile.OpenType.ReadWrite, table))
					tableFile.EnvironmentTable.NewVersion("v7");
				string after = ClientDriverDomain.Get<Runner>().FindLineOnServer(url, "Ivanov", "Stock.Version");
				Assert.True(before != "v7" && after == "v7", before + ";" + after);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// A SQLite table uploaded to the data server (BeginUploadTable, UploadTableRows, EndUploadTable) is searched from
		/// the client; a second upload without overwrite adds its rows to the kept ones; rows sent with no upload begun
		/// are refused.
		/// </summary>
		[Fact]
		public void ServerMode_ASQLiteTableUploaded_IsSearchedFromTheClient()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				var table = new DocumentTableInfo { Name = "Stock", IsSQLTable = true, ServerSide = true };
				table.Fields.Add(new FieldInfo { FieldName = "Code", FieldType = "String" });
				table.Fields.Add(new FieldInfo { FieldName = "Place", FieldType = "String" });
				var environment = new Environment();
				environment.Tables.Add(table);
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				for (int upload = 0; upload < 2; upload++)
				{
					var rows = new RowCollection();
					var row = new Row();
					row.SetField("Code", "c" + upload);
					row.SetField("Place", "A" + upload);
					rows.Add(row);
					admin.BeginUploadTable("Stock", upload == 0);
					admin.UploadTableRows("Stock", WarehouseModel.Serializer.Serialize(rows));
					admin.EndUploadTable("Stock");
				}
				Assert.Equal("A0;A1;null", ClientDriverDomain.Get<Runner>().FindLineOnServer(url, "Ivanov", "Stock.Find(\"Code\", \"c0\").Place", "Stock.Find(\"Code\", \"c1\").Place", "Stock.Find(\"Code\", \"x\")"));
				var refused = Assert.ThrowsAny<System.Exception>(() => admin.UploadTableRows("Stock", WarehouseModel.Serializer.Serialize(new RowCollection { new Row() })));
				Assert.Contains("Begin", refused.Message);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>Runs in the client's domain.</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary>
			/// The client's start against the data server, online as the connection check finds it; each expression's
			/// collection: whether the server keeps it, its count and the Code of its 121st line (else its first).
			/// </summary>
			public string FindOnServer(string url, string userName, params string[] expressions)
			{
				ClientExchangeTests.Runner.SignIn(url, userName);
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				var session = new ActionSession((client::Alnotor.Warehouse.Document)null, null, null);
				return string.Join("|", System.Array.ConvertAll(expressions, expression =>
				{
					var lines = (IList)session.EvaluateExpression(expression);
					return ((ClientCollectionBase)lines).IsRemoteProxyCollection + ";" + lines.Count + ";" + ((ClientRow)lines[lines.Count > 120 ? 120 : 0]).GetField("Code");
				}));
			}

			/// <summary>The client's start against the data server; each expression's value ("null" for none).</summary>
			public string FindLineOnServer(string url, string userName, params string[] expressions)
			{
				ClientExchangeTests.Runner.SignIn(url, userName);
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				var session = new ActionSession((client::Alnotor.Warehouse.Document)null, null, null);
				return string.Join(";", System.Array.ConvertAll(expressions, expression => session.EvaluateExpression(expression) ?? "null"));
			}

			/// <summary>A property of a server's table as the signed-in client's data service gives it ("null" for none).</summary>
			public string TablePropertyOnServer(string tableName, string propertyName)
			{
				return (string)MainApp.DataStorageService.GetTablePropertyValue(tableName, propertyName) ?? "null";
			}
		}
	}
}
