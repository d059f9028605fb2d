using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Alnotor.Egais;
using Xunit;

namespace Enterprise.Tests
{
	public class EgaisTests
	{
		static string DataFile(string name) =>
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "egais", name);

		// Namespace declarations differ only by prefix; compare names, attributes and text.
		static XElement Strip(XElement e)
		{
			e.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
			foreach (var c in e.Descendants())
				c.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
			return e;
		}

		[Fact]
		public void WaybillRoundTripsThroughXmlSerializer()
		{
			var serializer = new XmlSerializer(typeof(Documents_Alnotor));
			Documents_Alnotor doc;
			using (var r = File.OpenText(DataFile("waybill.xml")))
				doc = (Documents_Alnotor)serializer.Deserialize(r);

			var wb = Assert.IsType<WayBillType_v3_Alnotor>(doc.Document.Item);
			Assert.Equal("TTN-0012345678", wb.RegId);
			var pos = wb.Content.Single();
			Assert.Equal(2m, pos.Quantity);
			Assert.Equal(StatusProduct.New, pos.InformF2.MarkInfo[0].amclist[1].Status);
			Assert.Equal(StatusContentBox.wait, pos.boxInfo[0].Items[0].boxnum.Status);
			Assert.Equal("Winery Ltd", ((ULType)wb.Header.Shipper.Item).FullName);
			Assert.Single(wb.CurrentContent);

			var sw = new StringWriter();
			serializer.Serialize(sw, doc);
			var expected = Strip(XElement.Load(DataFile("waybill.xml")));
			var actual = Strip(XElement.Parse(sw.ToString()));
			Assert.True(XNode.DeepEquals(expected, actual), sw.ToString());
		}

		[Fact]
		public void PickingElementGivesPickingDocument()
		{
			const string xml = "<Documents xmlns='http://fsrar.ru/WEGAIS/WB_DOC_SINGLE_01'><Document>" +
				"<Picking_v3><Identity xmlns='http://fsrar.ru/WEGAIS/TTNSingle_v3'>7</Identity></Picking_v3>" +
				"</Document></Documents>";
			var doc = (Documents_Alnotor)new XmlSerializer(typeof(Documents_Alnotor)).Deserialize(new StringReader(xml));
			var picking = Assert.IsType<Picking_v3_Alnotor>(doc.Document.Item);
			Assert.Equal("7", picking.Identity);
			Assert.Equal("1.0", doc.Version);
		}
	}
}
