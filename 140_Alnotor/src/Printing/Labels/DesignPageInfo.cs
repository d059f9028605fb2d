// Written from its callers (LabelTemplate.IsXML/DesignPageInfo); in no part. The label page the designer (061's
// Alnotor.GlyphDesigner.DesignPageInfo, over the glyph framework) saves, as the handheld client reads it; the page's
// members the label graphics draw from (panels, paper, bindings) come with that framework, which the client lacks.
using System.IO;
using System.Xml.Serialization;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// A label page of the designer, read from its template file.
	/// </summary>
	public class DesignPageInfo
	{
	}

	/// <summary>
	/// Reads a designer's template file: the page the designer's serializer writes (root "Alnotor" in the
	/// "Alnotor.GlyphDesigner" namespace), as the server saves it; another file throws, as the serializer does.
	/// </summary>
	public static class DesignPageInfoReader
	{
		public static DesignPageInfo DeserializeFile(string fileName)
		{
			var serializer = new XmlSerializer(typeof(DesignPageInfo), null, new System.Type[0], new XmlRootAttribute("Alnotor"), "Alnotor.GlyphDesigner");
			// read as text, as the client reads a label's type (PrintHelper.GetTypeLabel): the server writes the designer's
			// code, declared utf-16, in UTF-8 (ExchangeOps.SaveXmlContent), which an XML reader of the bytes refuses
			using (var reader = File.OpenText(fileName))
			{
				return (DesignPageInfo)serializer.Deserialize(reader);
			}
		}
	}
}
