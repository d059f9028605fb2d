extern alias client;
using Xunit;
using ClientStrings = client::Alnotor.Warehouse.StringCollection;
using DataExchanging = client::Alnotor.Warehouse.Compact.DataExchanging;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's object text (140's DataExchanging): what the client sends the designer's debugger
	/// compressed, the panel's reader (055's DataExchangingForDebugger) reads back as the desktop model's object.
	/// </summary>
	public class ClientDataExchangingTests
	{
		[Fact]
		public void CompressedValue_IsReadByTheClientAndByTheDebuggerPanel() { ClientDomain.Get<Runner>().CompressedValue_IsReadByTheClientAndByTheDebuggerPanel(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void CompressedValue_IsReadByTheClientAndByTheDebuggerPanel()
			{
				var values = new ClientStrings();
				values.Add("4600000000003");
				values.Add("Приход");

				string text = DataExchanging.SaveObjectToString(values, true);

				Assert.StartsWith("H4s", text);
				var back = (ClientStrings)DataExchanging.LoadObjectFromString(text);
				Assert.Equal(new[] { "4600000000003", "Приход" }, new[] { (string)back[0], (string)back[1] });
				var panel = (Alnotor.Warehouse.StringCollection)Alnotor.Warehouse.Compact.DataExchangingForDebugger.LoadObjectFromString(text);
				Assert.Equal(new[] { "4600000000003", "Приход" }, panel);
			}
		}
	}
}
