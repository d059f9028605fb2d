extern alias client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Alnotor.Security;
using Xunit;
using AtolDocType = client::ZalvaVik.AtolOnlineDataCashRegister.Enums.DocType;
using AtolOnline = client::Alnotor.Warehouse.AtolOnline;
using CashRegister = client::Alnotor.Warehouse.Compact.CashRegister;
using CashRegPositionArgs = client::Alnotor.Warehouse.Compact.CashRegPositionArgs;
using CRTaxRate = client::Alnotor.Warehouse.Compact.CRTaxRate;
using CRTaxRateRow = client::Alnotor.Warehouse.Compact.CRTaxRateRow;
using CRShtrihTaxTable = client::Alnotor.Compact.Core.CashRegister.Shtrih.CRShtrihTaxTable;
using OpenCheckParameters = client::Alnotor.Warehouse.Compact.OpenCheckParameters;

namespace Enterprise.Tests
{
	/// <summary>
	/// The client's ATOL Online register (140's AtolOnlineDataCashRegister over its AtolOnlineApi) against a loopback
	/// service, the address its settings' BaseURL: it signs in for a token, sends a sale receipt of one position paid
	/// in cash to the group's "sell" and polls the report until the document is done; a receipt that fails its models'
	/// validation is not sent; a refused login fails the check. The register is driven on a thread of its own, as a
	/// cash register action's step thread drives it: the thread the tests run on holds the forms' synchronization
	/// context once a form was made on it (ClientStartTests' splash), and the API's constructor waits for its token
	/// request, whose await goes back to that context, on that thread (the test hung there).
	/// </summary>
	public class ClientAtolOnlineTests
	{
		[Fact]
		public void SaleReceipt_IsSentAndItsReportRead() { ClientDomain.Get<Runner>().SaleReceipt_IsSentAndItsReportRead(); }

		/// <summary>The last receipt's positions carry the discount or markup of their sum against price times quantity.</summary>
		[Fact]
		public void SaleReceipt_PositionsOfSeveralUnitsCarryTheirOwnDiscountOrMarkup() { ClientDomain.Get<Runner>().OnThread("PositionsDiscountAndMarkup"); }

		/// <summary>A receipt the service fails while it is polled is reported as failed, not polled for ever.</summary>
		[Fact]
		public void SaleReceipt_FailedByTheServiceIsReported() { ClientDomain.Get<Runner>().OnThread("FailedReceipt"); }

		/// <summary>A login the service answers with an unsupported protocol version and then with an empty reply fails the check.</summary>
		[Fact]
		public void Login_EmptyReplyToTheSecondTokenRequestIsRefused() { ClientDomain.Get<Runner>().OnThread("EmptySecondToken"); }

		/// <summary>Each ATOL document type is written as its own operation and read back as itself.</summary>
		[Fact]
		public void DocType_EachTypeKeepsItsOwnName() { ClientDomain.Get<Runner>().DocType_EachTypeKeepsItsOwnName(); }

		/// <summary>A Shtrih register's tax table (six rows read from the device, tagged 1 to 6) gives the twenty percent rate
		/// the first row, as eighteen, and its fraction form the fifth, as 18/118.</summary>
		[Fact]
		public void ShtrihTaxTable_TwentyPercentFindsItsRow() { ClientDomain.Get<Runner>().ShtrihTaxTable_TwentyPercentFindsItsRow(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void SaleReceipt_IsSentAndItsReportRead() { OnThread("SaleReceipt"); }

			public void ShtrihTaxTable_TwentyPercentFindsItsRow()
			{
				var table = new CRShtrihTaxTable();
				for (int i = 1; i <= 6; i++)
					table.AddRow(new CRTaxRateRow { Name = "row" + i, Tag = i });
				Assert.Equal(1, table.GetTaxNumber(CRTaxRate.Twenty));
				Assert.Equal(5, table.GetTaxNumber(CRTaxRate.TwentyHundreedTwenty));
			}

			public void DocType_EachTypeKeepsItsOwnName()
			{
				var converter = new Newtonsoft.Json.Converters.StringEnumConverter();
				Assert.Equal("[\"sell\",\"sell_refund\",\"buy\",\"buy_refund\"]", Newtonsoft.Json.JsonConvert.SerializeObject(new[] { AtolDocType.In, AtolDocType.InReturn, AtolDocType.Out, AtolDocType.OutReturn }, converter));
				Assert.Equal(AtolDocType.OutReturn, Newtonsoft.Json.JsonConvert.DeserializeObject<AtolDocType>("\"buy_refund\"", converter));
			}

			void EmptySecondToken()
			{
				var asked = new List<string>();
				AtolOnline settings = Serve(asked, path => asked.Count == 1 ? "{\"error\":{\"code\":21,\"text\":\"unsupported\",\"type\":\"system\"}}" : "", out HttpListener listener);
				try
				{
					CashRegister register = settings.CreateCashRegister();
					Assert.True(register.SetParams(settings));
					Assert.False(register.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
					Assert.Equal(2, asked.Count);
				}
				finally
				{
					listener.Close();
				}
			}

			void SaleReceipt()
			{
				var asked = new List<string>();
				bool refuse = false;
				AtolOnline settings = Serve(asked, path => path.EndsWith("/getToken")
					? (refuse ? "{\"error\":{\"code\":12,\"text\":\"wrong\",\"type\":\"system\"}}" : "{\"token\":\"t1\"}")
					: path.EndsWith("/sell")
						? "{\"uuid\":\"u1\",\"status\":\"wait\",\"timestamp\":\"14.12.2026 02:00:00\"}"
						: "{\"uuid\":\"u1\",\"status\":\"done\",\"device_code\":\"KKT1\",\"timestamp\":\"14.12.2026 02:00:01\",\"payload\":{\"fiscal_receipt_number\":7,\"shift_number\":3,\"total\":20.0,\"ecr_registration_number\":\"RN1\",\"fiscal_document_number\":11,\"fiscal_document_attribute\":12345}}",
					out HttpListener listener);
				try
				{
					CashRegister register = settings.CreateCashRegister();
					Assert.True(register.SetParams(settings));
					Assert.True(register.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
					Assert.True(register.SalePosition(new CashRegPositionArgs { Name = "Milk", Price = 10, Quantity = 2, Sum = 20, TaxRate = CRTaxRate.Twenty }));
					Assert.True(register.CloseCheckBase("", 20, 20, 0, 0, 0, 0, 0, 0, 0, 0, 0));
					Assert.True(register.GetLastDocumentNumber(out long number));
					Assert.Equal(7, number);

					Assert.StartsWith("POST /possystem/v4/getToken  {\"login\":\"user\",\"pass\":\"secret\"}", asked[0]);
					Assert.StartsWith("POST /possystem/v4/group1/sell t1 ", asked[1]);
					Assert.Contains("\"items\":[{\"measure\":0,\"name\":\"Milk\",\"price\":10.0,\"quantity\":2.0,\"sum\":20.0,\"payment_method\":\"full_payment\",\"payment_object\":1,\"vat\":{\"type\":\"vat20\",\"sum\":3.33}}]", asked[1]);
					Assert.Contains("\"payments\":[{\"type\":0,\"sum\":20.0}],\"total\":20.0", asked[1]);
					Assert.StartsWith("GET /possystem/v4/group1/report/u1 t1", asked[2]);

					// A company INN of two digits fails the request's validation: the receipt is not sent.
					settings.INN = "77";
					CashRegister invalid = settings.CreateCashRegister();
					Assert.True(invalid.SetParams(settings));
					Assert.True(invalid.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
					Assert.True(invalid.SalePosition(new CashRegPositionArgs { Name = "Milk", Price = 10, Quantity = 1, Sum = 10 }));
					Assert.False(invalid.CloseCheckBase("", 10, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0));
					Assert.Equal(4, asked.Count);

					refuse = true;
					CashRegister refused = settings.CreateCashRegister();
					Assert.True(refused.SetParams(settings));
					Assert.False(refused.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
				}
				finally
				{
					listener.Close();
				}
			}

			/// <summary>Runs the named job on a thread of its own, as a cash register action's step thread drives the register.</summary>
			public void OnThread(string job)
			{
				Exception error = null;
				var step = new Thread(() => { try { GetType().GetMethod(job, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); } catch (System.Reflection.TargetInvocationException e) { error = e.InnerException; } }) { IsBackground = true };
				step.Start();
				Assert.True(step.Join(60000), "the register did not finish");
				if (error != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
			}

			/// <summary>A loopback service at /possystem/v4/ that answers each request by its path; returns the register's settings.</summary>
			static AtolOnline Serve(List<string> asked, Func<string, string> answer, out HttpListener listener)
			{
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int port = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				var server = listener = new HttpListener();
				server.Prefixes.Add("http://127.0.0.1:" + port + "/possystem/v4/");
				server.Start();
				new Thread(() =>
				{
					try
					{
						while (true)
						{
							HttpListenerContext context = server.GetContext();
							using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
								asked.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["Token"] + " " + reader.ReadToEnd());
							// One connection a request: under Mono a request of this test sometimes never reached this listener
							// (the client waited its timeout, on CI and on two cores here); a kept-alive connection is not reused then.
							context.Response.KeepAlive = false;
							byte[] data = Encoding.UTF8.GetBytes(answer(context.Request.Url.AbsolutePath));
							context.Response.ContentType = "application/json";
							context.Response.OutputStream.Write(data, 0, data.Length);
							context.Response.Close();
						}
					}
					catch (HttpListenerException) { }
					catch (ObjectDisposedException) { }
					catch (InvalidOperationException) { }
				}) { IsBackground = true }.Start();
				return new AtolOnline
				{
					BaseURL = "http://127.0.0.1:" + port + "/possystem/v4/",
					Group = "group1",
					Login = "user",
					Password = Encryptor.EncryptString("secret", "ENCRYPTION_KEY_PLACEHOLDER"),
					INN = "7700000001",
					Email = "shop@example.org",
					PaymentAddress = "shop.example.org",
				};
			}

			const string Done = "{\"uuid\":\"u1\",\"status\":\"done\",\"device_code\":\"KKT1\",\"timestamp\":\"14.12.2026 02:00:01\",\"payload\":{\"fiscal_receipt_number\":7,\"shift_number\":3,\"total\":59.0,\"ecr_registration_number\":\"RN1\",\"fiscal_document_number\":11,\"fiscal_document_attribute\":12345}}";

			void PositionsDiscountAndMarkup()
			{
				var asked = new List<string>();
				AtolOnline settings = Serve(asked, path => path.EndsWith("/getToken") ? "{\"token\":\"t1\"}" : Done, out HttpListener listener);
				try
				{
					CashRegister register = settings.CreateCashRegister();
					Assert.True(register.SetParams(settings));
					Assert.True(register.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
					// two at full price, three sold 3.00 cheaper, one sold 2.00 dearer
					Assert.True(register.SalePosition(new CashRegPositionArgs { Name = "Milk", Price = 10, Quantity = 2, Sum = 20, TaxRate = CRTaxRate.Twenty }));
					Assert.True(register.SalePosition(new CashRegPositionArgs { Name = "Bread", Price = 10, Quantity = 3, Sum = 27, TaxRate = CRTaxRate.Twenty }));
					Assert.True(register.SalePosition(new CashRegPositionArgs { Name = "Kefir", Price = 10, Quantity = 1, Sum = 12, TaxRate = CRTaxRate.Twenty }));
					Assert.True(register.CloseCheckBase("", 59, 59, 0, 0, 0, 0, 0, 0, 0, 0, 0));
					var receipt = new client::Alnotor.Warehouse.Compact.FiscalDataObjects.Receipt();
					Assert.True(register.GetLastReceiptInfo(receipt));
					Assert.Equal(new object[] { 0m, null, 3m, null, null, 2m }, new object[] { receipt.Positions[0].Discount, receipt.Positions[0].Markup,
						receipt.Positions[1].Discount, receipt.Positions[1].Markup, receipt.Positions[2].Discount, receipt.Positions[2].Markup });
				}
				finally
				{
					listener.Close();
				}
			}

			void FailedReceipt()
			{
				var asked = new List<string>();
				AtolOnline settings = Serve(asked, path => path.EndsWith("/getToken") ? "{\"token\":\"t1\"}"
					: path.EndsWith("/sell") ? "{\"uuid\":\"u1\",\"status\":\"wait\",\"timestamp\":\"14.12.2026 02:00:00\"}"
					: "{\"uuid\":\"u1\",\"status\":\"fail\",\"error\":{\"code\":32,\"text\":\"validation failed\",\"type\":\"system\"},\"timestamp\":\"14.12.2026 02:00:01\"}", out HttpListener listener);
				try
				{
					CashRegister register = settings.CreateCashRegister();
					Assert.True(register.SetParams(settings));
					Assert.True(register.OpenCheckBase(new OpenCheckParameters { DocType = CashRegister.DocType.Sale }));
					Assert.True(register.SalePosition(new CashRegPositionArgs { Name = "Milk", Price = 10, Quantity = 2, Sum = 20, TaxRate = CRTaxRate.Twenty }));
					Assert.False(register.CloseCheckBase("", 20, 20, 0, 0, 0, 0, 0, 0, 0, 0, 0));
				}
				finally
				{
					listener.Close();
				}
			}
		}
	}
}
