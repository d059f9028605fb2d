using System;
using System.IO;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The server's RFID read step in the data server (055's RfidReadAction, built in MelleVia.Api, which the data web
	/// application's bin/ holds beside it): the designer's SetEnvironment sends a configuration whose server operation
	/// reads a tag, and the server reads the step (found by name among the web application's assemblies); a device's
	/// call of the operation (InvokeRemoteMethod through the ServerOperationConnector, its ReaderUri a parameter) runs
	/// it: for a reader URI no driver knows, the step takes its error path and the operation returns the error message;
	/// with the Nordic ID driver, which the server's bin/ holds beside MelleVia.Api (its stand-in's field given in
	/// NurApi.Field.txt in the server's folder), the operation returns the id of the tag it read (a step after it assigns it);
	/// the other drivers are there too: the Impinj reader (its stand-in's field in Impinj.Field.txt) answers with its own tag.
	/// </summary>
	public class DataServerRfidReadTests
	{
		[Fact]
		public void ServerOperationsRfidReadStepRunsInTheDataServer()
		{
			string root, url;
			AppInstanceSettings settings;
			var server = DataServerTests.StartServer(out root, out url, out settings);
			try
			{
				var operation = new Operation { Name = "ReadTag", ServerHosted = true };
				operation.Parameters.Add(new FieldInfo { FieldName = "ReaderUri", FieldType = "String" });
				operation.Returns.Add(new FieldInfo { FieldName = "errormessage", FieldType = "String" });
				operation.Returns.Add(new FieldInfo { FieldName = "TagId", FieldType = "String" });
				operation.Actions.Add(new RfidReadAction { RfidCommand = "READ tagid" });
				operation.Actions.Add(new AssignAction { Expression = "TagId = ScannedTag.TagId" });
				var configuration = new Alnotor.Warehouse.Environment();
				configuration.DocumentTypes.Add(new DocumentType { Name = "Приход" });
				configuration.Operations.Add(operation);
				var client = new Alnotor.DataStorage { Url = url, Proxy = null };
				Assert.Contains("SetEnvironmentResponse", CassiniTests.Send(url, string.Format(DataServerTests.Soap,
					"<SetEnvironment xmlns=\"http://alnotor.ru/EasyWarehouse\"><xml>" +
					System.Security.SecurityElement.Escape(WarehouseModel.Serializer.Serialize(configuration)) + "</xml></SetEnvironment>"),
					"\"http://alnotor.ru/EasyWarehouse/SetEnvironment\""));
				Assert.Contains("<RfidReadAction", client.GetEnvironment(null));

				client.AddConnector(WarehouseModel.Serializer.Serialize(new Alnotor.Connectivity.ServerOperationConnector()), false);
				var args = new InvokeArgs();
				args["ReaderUri"] = "nosuch:xx:COM9";
				string answer = client.InvokeRemoteMethod("ServerOperationConnector:ReadTag", WarehouseModel.Serializer.Serialize(args),
					WarehouseModel.Serializer.Serialize(new DeviceInfo { DeviceId = "T1", UserId = "Кладовщик", WarehouseId = "1" }));
				// The operation's return: the step's error message (the reader factory refuses the URI, naming its parameter url).
				Assert.Contains("errormessage", answer);
				Assert.Contains("url", answer);

				const string epc = "30351930644B50C0000003E9";
				const string impinjEpc = "311519306400000001000000";
				File.WriteAllText(Path.Combine(root, "NurApi.Field.txt"), epc + " E2801105200074AB12340000\n");
				File.WriteAllText(Path.Combine(root, "Impinj.Field.txt"), impinjEpc + " E2801105200074AB12350000\n");
				args["ReaderUri"] = "NORDICID:usb";
				answer = client.InvokeRemoteMethod("ServerOperationConnector:ReadTag", WarehouseModel.Serializer.Serialize(args),
					WarehouseModel.Serializer.Serialize(new DeviceInfo { DeviceId = "T1", UserId = "Кладовщик", WarehouseId = "1" }));
				Assert.Contains("TagId", answer);
				// Without a reader licence the library gives about every other new tag as a demo tag.
				Assert.True(answer.Contains(epc) || answer.Contains("ДЕМО"), answer);

				// A second driver of the server's bin/: the Impinj reader's tag.
				args["ReaderUri"] = "Impinj:SpeedwayR420:llrp://127.0.0.1:5084";
				answer = client.InvokeRemoteMethod("ServerOperationConnector:ReadTag", WarehouseModel.Serializer.Serialize(args),
					WarehouseModel.Serializer.Serialize(new DeviceInfo { DeviceId = "T1", UserId = "Кладовщик", WarehouseId = "1" }));
				Assert.True(answer.Contains(impinjEpc) || answer.Contains("ДЕМО"), answer);
				Assert.DoesNotContain(epc, answer);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}
	}
}
