/*
 * Builds the XML container description that lists the invoice file, and optionally a customer
 * file, inside one DocFlow carrying the given id and request time. The constructor fills in the
 * invoice file description and generates BodyXML. Save rebuilds it from the current fields before
 * writing meta.xml, so a customerFile set after construction is included.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Alnotor.Warehouse.EDO
{
	public class EDOMeta
	{
    public XmlDocument BodyXML;
    public EDODocumentDescription invoiceFile = new EDODocumentDescription();
		public string invoiceName;
		public EDODocumentDescription customerFile;

		private string _id;
		private string requestTime;
		private List<string> signatureFiles = new List<string>();

		public EDOMeta(string docPath, string id, string requestTime)
		{
			if (invoiceName == null)
				invoiceName = docPath;

			this.requestTime = requestTime;
			invoiceFile.MainImage = docPath + ".xml";
			invoiceFile.externalCard = "card.xml";
			invoiceFile.ReglamentCode = "Invoice";
			invoiceFile.TransactionCode = "Invoice";
			invoiceFile.CommonPath = "Invoice";
			CreateXml(invoiceName, id);

		}

		private void CreateXml(string docPath, string id)
		{
			this._id = id;
			XDocument xdoc = new XDocument();

			XElement xeDdescription = new XElement("ContainerDescription");

			xeDdescription.Add(new XAttribute("xmlns", "http://api-invoice.taxcom.ru/meta"));
			xeDdescription.Add(new XAttribute("RequestDateTime", requestTime));
			XElement xDocflow = new XElement("DocFlow", new XAttribute("Id", id));

			XElement xdocuments = new XElement("Documents");

			// When a customer file is present, the invoice's ReglamentCode becomes
			// "TracingTransfer" and the customer file is listed after the invoice.
			if (customerFile != null)
				invoiceFile.ReglamentCode = "TracingTransfer";

			xdocuments.Add(invoiceFile.getXelement(false));

			if (customerFile != null)
				xdocuments.Add(customerFile.getXelement(true));

			xDocflow.Add(xdocuments);

			xeDdescription.Add(xDocflow);
			xdoc.Add(xeDdescription);

			BodyXML = new XmlDocument();

			using (var xmlReader = xdoc.CreateReader())
				BodyXML.Load(xmlReader);

			XmlDeclaration xmldecl;
			xmldecl = BodyXML.CreateXmlDeclaration("1.0", Encoding.GetEncoding(1251).WebName, null);

			var root = BodyXML.DocumentElement;
			BodyXML.InsertBefore(xmldecl, root);
		}

		/// <summary>
		/// Rebuilds the XML with the id stored by the first CreateXml call, then replaces any
		/// existing meta.xml in docFolder.
		/// </summary>
		public void Save(string docFolder)
		{
			CreateXml(docFolder, _id);
			var metaPath = Path.Combine(docFolder, "meta.xml");

			if (File.Exists(metaPath))
				File.Delete(metaPath);
			BodyXML.Save(metaPath);
		}
	}
}
