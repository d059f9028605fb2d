using System.IO;
using System.Xml.Serialization;
using Alnotor.Egais;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>The first commit's EGAIS document mapping (143): a Picking_v3 element gives the picking document.</summary>
	public class EgaisTests
	{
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
