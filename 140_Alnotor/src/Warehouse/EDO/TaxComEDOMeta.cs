/*
 * Builds the meta.xml container description for an invoice exchange. The root ContainerDescription
 * carries RequestDateTime, and a DocFlow with the given id lists the invoice entry and, if
 * customerFile is set, a customer entry. Each entry is an EDODocumentDescription whose file-name
 * setters keep only the file name. getXelement later combines those names with CommonPath. The
 * constructor builds the XML once, and Save rebuilds it from the current fields before writing
 * meta.xml, so entries changed after construction are included.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Text;
using System.Collections.Generic;

namespace Alnotor.Warehouse.EDO
{
    /// <summary>
    /// One document entry with its codes and three file references.
    /// </summary>
    public class EDODocumentDescription
    {
        public String TransactionCode = "Invoice";
        public String ReglamentCode = "Invoice";
        public String AdditionalDocId = "";

        private string _mainImage = "";
        /// <summary>
        /// The setters keep only the file name. For example, a value of dir\a.xml is stored as
        /// a.xml, and getXelement later prefixes it with CommonPath.
        /// </summary>
        public string MainImage { get { return _mainImage; } set { _mainImage = System.IO.Path.GetFileName(value); } }
        private string _mainImageSignature = "";
        public string MainImageSignature { get { return _mainImageSignature; } set { _mainImageSignature = System.IO.Path.GetFileName(value); } }
        private string _externalCard = "";
        public string externalCard { get { return _externalCard; } set { _externalCard = System.IO.Path.GetFileName(value); } }

        /// <summary>
        /// Must be set before getXelement, because Path.Combine throws on null; the internal setter
        /// limits who can assign it.
        /// </summary>
        public String CommonPath { get; internal set; }

        /// <summary>
        /// removeCodes drops both code attributes, and empty codes or an empty AdditionalDocId are
        /// left out anyway. All three file elements are always written; an empty file name yields
        /// just CommonPath.
        /// </summary>
        public XElement getXelement(Boolean removeCodes = false)
        {
            XElement ret = new XElement("Document");
            if (!removeCodes)
            {
                if (!String.IsNullOrEmpty(TransactionCode))
                    ret.Add(new XAttribute("TransactionCode", TransactionCode));
                if (!String.IsNullOrEmpty(ReglamentCode))
                    ret.Add(new XAttribute("ReglamentCode", ReglamentCode));
            }
            if (!String.IsNullOrEmpty(AdditionalDocId))
                ret.Add(new XAttribute("AdditionalDocId", AdditionalDocId));

            XElement filesNode = new XElement("Files");
            ret.Add(filesNode);

            filesNode.Add(new XElement("MainImage", new XAttribute("Path", Path.Combine(CommonPath, this.MainImage))));
            filesNode.Add(new XElement("MainImageSignature", new XAttribute("Path", Path.Combine(CommonPath, this.MainImageSignature))));
            filesNode.Add(new XElement("ExternalCard", new XAttribute("Path", Path.Combine(CommonPath, this.externalCard))));
            return ret;
        }

    }

    public class TaxComEDOMeta
    {
        public XmlDocument BodyXML;
        public String invoiceName;
        private String _id;
        private String requestTime;
        public EDODocumentDescription customerFile;
        private List<String> signatureFiles = new List<string>();
        public EDODocumentDescription invoiceFile = new EDODocumentDescription();

        /// <summary>
        /// docPath is a name without extension, and MainImage gets ".xml" appended. invoiceName is
        /// always null at this point, so it always takes docPath. MainImageSignature stays empty,
        /// so its Path is just "Invoice".
        /// </summary>
        public TaxComEDOMeta(string docPath, string id, string requestTime)
        {
            if (invoiceName == null) invoiceName = docPath;
            this.requestTime = requestTime;
            this.invoiceFile.MainImage = docPath + ".xml";
            this.invoiceFile.externalCard = "card.xml";

            this.invoiceFile.ReglamentCode = "Invoice";
            this.invoiceFile.TransactionCode = "Invoice";
            this.invoiceFile.CommonPath = "Invoice";


            // customerFile has not been set yet at this point, so the first build lists only the
            // invoice entry.
            CreateXml(invoiceName, id);
        }


        private void CreateXml(String docPath, String id)
        {
            _id = id;
            XDocument document = new XDocument();
            XElement element = new XElement("ContainerDescription");
            element.Add(new XAttribute("xmlns", "http://api-invoice.taxcom.ru/meta"));
            element.Add(new XAttribute("RequestDateTime", requestTime));
            XElement nodeDocFlow = new XElement("DocFlow", new XAttribute("Id", id));
            XElement nodeDocuments = new XElement("Documents");
            // With a customer entry present, the invoice's ReglamentCode becomes TracingTransfer,
            // and this change remains on invoiceFile afterwards.
            if(customerFile != null)
            {
                invoiceFile.ReglamentCode = "TracingTransfer";
            }
            nodeDocuments.Add(invoiceFile.getXelement());
            if (customerFile != null)
            {
                // The customer entry is written without TransactionCode and ReglamentCode.
                nodeDocuments.Add(customerFile.getXelement(true));
            }

            nodeDocFlow.Add(nodeDocuments);
            element.Add(nodeDocFlow);
            document.Add(element);
            BodyXML = new XmlDocument();
            using (XmlReader reader = document.CreateReader())
            {
                BodyXML.Load(reader);
            }


            var docNode = BodyXML.CreateXmlDeclaration("1.0", Encoding.GetEncoding(1251).WebName, null);
            var root = BodyXML.DocumentElement;
            BodyXML.InsertBefore(docNode, root);
        }

        /// <summary>
        /// Rebuilds from the current fields with the stored id, then replaces any existing meta.xml
        /// in docFolder.
        /// </summary>
        public void Save(String docFolder)
        {
            CreateXml(docFolder, _id);
            var path = Path.Combine(docFolder, "meta.xml");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            BodyXML.Save(path);

        }

    }
}
