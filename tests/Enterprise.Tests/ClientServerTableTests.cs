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

				string got = ClientDriverDomain.Get<Runner>().FindOnServer(url, "Ivanov", "Goods.FindByField(\"Group\", \"A\")"); Assert.True(got == "True;140;c120", got);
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
			/// The client's start against the data server, online as the connection check finds it; the expression's
			/// collection: whether the server keeps it, its count and its 121st line's Code.
			/// </summary>
			public string FindOnServer(string url, string userName, string expression)
			{
				ClientExchangeTests.Runner.SignIn(url, userName);
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				var lines = (IList)new ActionSession((client::Alnotor.Warehouse.Document)null, null, null).EvaluateExpression(expression);
				return ((ClientCollectionBase)lines).IsRemoteProxyCollection + ";" + lines.Count + ";" + ((ClientRow)lines[120]).GetField("Code");
			}
		}
	}
}
