/*
 * Signed XML whose reference lookup finds elements by the WS-Security utility wsu:Id attribute
 * anywhere in the document.
 */
namespace MelleVia.KIZ.IO.Marcyronia
{
	public class MarkingSignedXml : System.Security.Cryptography.Xml.SignedXml
	{
		public MarkingSignedXml(System.Xml.XmlDocument document) : base(document)
		{
		}

		public override System.Xml.XmlElement GetIdElement(System.Xml.XmlDocument document, string idValue)
		{
			System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager(document.NameTable);
			namespaceManager.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
			// Returns null when no node matches or when the match is not an element.
			return document.SelectSingleNode("//*[@wsu:Id=\"" + idValue + "\"]", namespaceManager) as System.Xml.XmlElement;
		}
	}
}
