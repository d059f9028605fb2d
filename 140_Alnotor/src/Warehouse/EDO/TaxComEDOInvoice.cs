/*
 * Builds two XML documents for a TaxCom electronic invoice exchange: EDOCard builds a card with
 * identifiers, document type and sender and receiver abonents, and TaxComEDOInvoice turns a
 * warehouse Document into a Файл/Документ tree with seller, buyer, goods table, totals, transfer
 * basis and signer. Both construct the whole tree in their constructor as an XDocument. They load
 * it into the XmlDocument BodyXML and insert a declaration naming the windows-1251 encoding before
 * the root. Party data comes from UsersInfo, which the invoice reads through its parent. Each Save
 * deletes any existing file of the same name before writing BodyXML.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Globalization;
using System.Text;

namespace Alnotor.Warehouse.EDO
{
    /// <summary>
    /// Card describing one outgoing document; everything is built in the constructor, and Save only
    /// writes the result.
    /// </summary>
    public class EDOCard
    {
        /// <summary>
        /// Holds the finished card, declaration included; it is non-null once the constructor
        /// returns.
        /// </summary>
        public XmlDocument BodyXML;
        /// <summary>
        /// Default document type, replaced only when the constructor receives a non-empty docType.
        /// </summary>
        private String DocumentType = "ExpInvoiceAndPrimaryAccountingDocumentVendor"; 
        public String path;

        /// <summary>
        /// A null or empty docType keeps the default type, so callers may omit it.
        /// </summary>
        public EDOCard( TaxComEDOInvoice.UsersInfo users, string id, string ExternalIdentifier, String docType = null)
        {
            if (!String.IsNullOrEmpty(docType))
                DocumentType = docType;
            XDocument document = new XDocument();
            XElement element = new XElement("Card", new XAttribute("xmlns", "http://api-invoice.taxcom.ru/card"));
            XElement identifiers = new XElement("Identifiers", new XAttribute("InternalId", id),new XAttribute("ExternalIdentifier", ExternalIdentifier));
            XElement type = new XElement(
                "Type", 
                new XAttribute("Name", DocumentType),
                new XAttribute("ResignRequired", "true")
            );
            // DateTime.Now.Date drops the time of day, and the 12-hour hh pattern renders midnight
            // as 12, so the time part is always 12:00:00; Title is always empty.
            XElement description = new XElement("Description", new XAttribute("Date", DateTime.Now.Date.ToString("dd.MM.yyyy hh:mm:ss")), new XAttribute("Title", ""));
            XElement sender = new XElement("Sender");
            XElement receiver = new XElement("Receiver");
            // XAttribute rejects a null value, so all eight UsersInfo fields must be non-null or
            // the constructor throws.
            XElement senderAbonent = new XElement("Abonent", new XAttribute("Id", users.SenderId), new XAttribute("Name", users.SenderName), new XAttribute("Inn", users.SenderINN), new XAttribute("Kpp", users.SenderKPP));
            XElement receiverAbonent = new XElement("Abonent", new XAttribute("Id", users.ReceiverId), new XAttribute("Name", users.ReceiverName), new XAttribute("Inn", users.ReceiverINN), new XAttribute("Kpp", users.ReceiverKPP));
            sender.Add(senderAbonent);
            receiver.Add(receiverAbonent);
            element.Add(identifiers, type, description, sender, receiver);
            document.Add(element);
            BodyXML = new XmlDocument();
            // Loading through the LINQ reader converts the tree into an XmlDocument, which allows
            // the declaration to be inserted as a node.
            using (XmlReader reader = document.CreateReader())
            {
                BodyXML.Load(reader);
            }

            var docNode = BodyXML.CreateXmlDeclaration("1.0", Encoding.GetEncoding(1251).WebName, null);
            var root = BodyXML.DocumentElement;
            // Inserting before the root makes the declaration the first node, and XmlDocument.Save
            // to a file path then writes in the encoding the declaration names.
            BodyXML.InsertBefore(docNode, root);
        }

        /// <summary>
        /// The argument is a folder; the file is always called card.xml, and an existing one is
        /// deleted first so that it is replaced. Only the local parameter is reassigned, so the
        /// public path field is left unchanged.
        /// </summary>
        public void Save(String path)
        {
            path = System.IO.Path.Combine(path, "card.xml");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            BodyXML.Save(path);
        }
    }

    /// <summary>
    /// Builds the invoice XML from a Document when constructed; Save writes it under the document's
    /// attachments folder and returns the full file path.
    /// </summary>
    public class TaxComEDOInvoice
    {
        public XmlDocument BodyXML;

        /// <summary>
        /// Plain holder for party identity. An INN of exactly 12 characters selects the individual
        /// branch for seller or buyer, and any other length selects the organization branch.
        /// </summary>
        public class UsersInfo
        {
            public String ReceiverId;
            public String ReceiverName;
            public String ReceiverINN;
            public String ReceiverKPP;
            public String SenderId;
            public String SenderName;
            public String SenderINN;
            public String SenderKPP;

        }

        
        /// <summary>
        /// Creation date in yyyyMMdd form, embedded in the file name.
        /// </summary>
        public string DealDate { get; private set; }
        /// <summary>
        /// Delegates to parent on every read, so parent must be assigned before Users is used; the
        /// constructor assigns it first.
        /// </summary>
        public UsersInfo Users { get { return parent.Users;  } }
        
        /// <summary>
        /// File identifier without extension. The same value becomes the ИдФайл attribute and
        /// ExternalIdentifier, and NameXML adds ".xml" to it.
        /// </summary>
        public String NameXMLNoEx;
        /// <summary>
        /// InternalId equals GUID, and ExternalIdentifier equals NameXMLNoEx; both are set in the
        /// constructor.
        /// </summary>
        public String InternalId, ExternalIdentifier;
        public String NameXML;
        /// <summary>
        /// Taken from doc.AttachmentsAbsoluteFolder; Save writes into its Invoice subfolder.
        /// </summary>
        public String EDORootPath { get; private set; }
        /// <summary>
        /// DocumentNumber and DocumentDate repeat the НомерСчФ and ДатаСчФ values written into
        /// СвСчФакт.
        /// </summary>
        public String DocumentNumber { get; private set; }
        public String DocumentDate { get; private set; }


        /// <summary>
        /// Set by Save to the full path it wrote; it stays null until Save is called.
        /// </summary>
        public String path;

        /// <summary>
        /// A new GUID for every instance, so two invoices built from the same document and day
        /// still get different file names.
        /// </summary>
        public String GUID;
        public IEDOCommon parent;

        /// <summary>
        /// Kept so that the IsNullOrEmptyDocField helper can test optional fields.
        /// </summary>
        private Document _doc;
        /// <summary>
        /// Built from the document at construction; it receives the sender INN and name only just
        /// before its element is produced.
        /// </summary>
        EDOPerson signerPerson;
        
        

        /// <summary>
        /// The whole tree is built here in one pass. Required document fields (EDOCounter, both
        /// КодРегиона fields, and the surname and first name of any 12-character-INN party) are
        /// read with ToString() and throw if null. Optional fields are guarded by
        /// IsNullOrEmptyDocField.
        /// </summary>
        public TaxComEDOInvoice(Document doc, IEDOCommon theParent)
        {
            parent = theParent;
            _doc = doc;
            EDORootPath = doc.AttachmentsAbsoluteFolder;
            GUID =Guid.NewGuid().ToString();
            InternalId = GUID;
            signerPerson = new EDOPerson(doc);
            

            // One snapshot of the time is used for DealDate, ДатаИнфПр, ВремИнфПр and ДатаСчФ, so
            // all of them agree.
            DateTime date = DateTime.Now;
            DealDate = date.ToString("yyyyMMdd");
            // For example, sender id S1 and receiver id R1 give
            // ON_SCHFDOPPR_S1_R1_<yyyyMMdd>_<guid>.
            NameXMLNoEx = "ON_SCHFDOPPR_" + Users.SenderId + "_" + Users.ReceiverId + "_" + DealDate + "_" + GUID;
            ExternalIdentifier = NameXMLNoEx;
            NameXML = NameXMLNoEx + ".xml";

            XDocument document = new XDocument();
            XElement element = new XElement("Файл", 
                new XAttribute("ИдФайл", NameXMLNoEx), 
                new XAttribute("ВерсФорм", "5.01")
            );
            // The participants element comes from the parent and is placed before Документ when
            // the root is assembled.
            XElement participants = parent.getSVUchDocObr();
            // ВремИнфПр uses 24-hour HH with dots as separators, while the dates use dd.MM.yyyy.
            XElement documentElement = new XElement("Документ", 
                new XAttribute("КНД", "1115125"),
                new XAttribute("Функция", "ДОП"),
                new XAttribute("ПоФактХЖ", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)"),
                new XAttribute("НаимДокОпр", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (Документ об оказании услуг)"),
                new XAttribute("ДатаИнфПр", date.ToString("dd.MM.yyyy")),
                new XAttribute("ВремИнфПр", date.ToString("HH.mm.ss")),
                new XAttribute("НаимЭконСубСост", Users.ReceiverName)
            );
            // EDOCounter is read again a few lines down for DocumentNumber, so both values come
            // from the same field.
            XElement invoiceInfo = new XElement("СвСчФакт",
                new XAttribute("НомерСчФ", doc.GetField("EDOCounter").ToString()),
                new XAttribute("ДатаСчФ", date.ToString("dd.MM.yyyy")),
                new XAttribute("КодОКВ", "643")
            );
            DocumentNumber = doc.GetField("EDOCounter").ToString();
            DocumentDate = date.ToString("dd.MM.yyyy");
            
            XElement seller = new XElement("СвПрод");
            XElement sellerId = new XElement("ИдСв");
            
            // A null SenderINN throws here because Length is read without a check. A 12-character
            // INN writes СвИП with the agent's name fields from the document, and any other length
            // writes СвЮЛУч from UsersInfo.
            if(Users.SenderINN.Length == 12)
            {
                XElement IdSvIP = new XElement("СвИП",
                    new XAttribute("ИННФЛ", Users.SenderINN)
                );

                XElement sellerFullName = new XElement("ФИО",
                    new XAttribute("Фамилия", doc.GetField("ФамилияАгента").ToString()),
                    new XAttribute("Имя", doc.GetField("ИмяАгента").ToString())
                );

                // Convert.ToString turns null into an empty string, so a missing patronymic leaves
                // out the Отчество attribute instead of throwing.
                String otchestvo = Convert.ToString(doc.GetField("ОтчествоАгента"));
                if(!String.IsNullOrEmpty(otchestvo))
                {
                    sellerFullName.SetAttributeValue("Отчество", otchestvo);
                }

                IdSvIP.Add(sellerFullName);
                sellerId.Add(IdSvIP);
            }
            else
            {
                XElement sellerOrganization = new XElement("СвЮЛУч",
                new XAttribute("ИННЮЛ", Users.SenderINN),
                new XAttribute("НаимОрг", Users.SenderName),
                new XAttribute("КПП", Users.SenderKPP)
                );
                sellerId.Add(sellerOrganization);
            }

            XElement sellerAddress = new XElement("Адрес");
            
            // КодРегион is mandatory. Each later address part is added only when its field is
            // non-null and not an empty string; a whitespace-only value still counts as present.
            XElement sellerAddressRF = new XElement("АдрРФ",new XAttribute("КодРегион", doc.GetField("АгентКодРегиона").ToString()));

            if (!IsNullOrEmptyDocField("АгентРайон"))
                sellerAddressRF.SetAttributeValue("Район", doc.GetField("АгентРайон").ToString());
            if (!IsNullOrEmptyDocField("АгентГород"))
                sellerAddressRF.SetAttributeValue("Город", doc.GetField("АгентГород").ToString());
            if (!IsNullOrEmptyDocField("АгентНаселПункт"))
                sellerAddressRF.SetAttributeValue("НаселПункт", doc.GetField("АгентНаселПункт").ToString());
            if (!IsNullOrEmptyDocField("АгентУлица"))
                sellerAddressRF.SetAttributeValue("Улица", doc.GetField("АгентУлица").ToString());
            if (!IsNullOrEmptyDocField("АгентДом"))
                sellerAddressRF.SetAttributeValue("Дом", doc.GetField("АгентДом").ToString());
            if (!IsNullOrEmptyDocField("АгентКорпус"))
                sellerAddressRF.SetAttributeValue("Корпус", doc.GetField("АгентКорпус").ToString());
            if (!IsNullOrEmptyDocField("АгентКварт"))
                sellerAddressRF.SetAttributeValue("Кварт", doc.GetField("АгентКварт").ToString());
            
            sellerAddress.Add(sellerAddressRF);
            seller.Add(sellerId, sellerAddress);

            XElement buyer = new XElement("СвПокуп");
            XElement buyerId = new XElement("ИдСв");

            // Mirrors the seller branch, using the receiver INN and the Контрагент fields of the
            // document.
            if(Users.ReceiverINN.Length == 12)
            {
                XElement IdSvIP = new XElement("СвИП",
                    new XAttribute("ИННФЛ", Users.ReceiverINN)
                );

                XElement buyerFullName = new XElement("ФИО",
                    new XAttribute("Фамилия", doc.GetField("ФамилияКонтрагента").ToString()),
                    new XAttribute("Имя", doc.GetField("ИмяКонтрагента").ToString())
                );

                String otchestvo = Convert.ToString(doc.GetField("ОтчествоКонтрагента"));
                if (!String.IsNullOrEmpty(otchestvo))
                {
                    buyerFullName.SetAttributeValue("Отчество", otchestvo);
                }

                IdSvIP.Add(buyerFullName);
                buyerId.Add(IdSvIP);
            }
            else
            {
                XElement buyerOrganization = new XElement("СвЮЛУч",
                    new XAttribute("ИННЮЛ", Users.ReceiverINN),
                    new XAttribute("НаимОрг", Users.ReceiverName),
                    new XAttribute("КПП", Users.ReceiverKPP)
                );
                buyerId.Add(buyerOrganization);
            }
            
            XElement buyerAddress = new XElement("Адрес");

            XElement buyerAddressRF = new XElement("АдрРФ", 
                new XAttribute("КодРегион", doc.GetField("КонтрагентКодРегиона").ToString())
            );

            if (!IsNullOrEmptyDocField("КонтрагентРайон"))
                buyerAddressRF.SetAttributeValue("Район", doc.GetField("КонтрагентРайон").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентГород"))
                buyerAddressRF.SetAttributeValue("Город", doc.GetField("КонтрагентГород").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентНаселПункт"))
                buyerAddressRF.SetAttributeValue("НаселПункт", doc.GetField("КонтрагентНаселПункт").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентУлица"))
                buyerAddressRF.SetAttributeValue("Улица", doc.GetField("КонтрагентУлица").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентДом"))
                buyerAddressRF.SetAttributeValue("Дом", doc.GetField("КонтрагентДом").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКорпус"))
                buyerAddressRF.SetAttributeValue("Корпус", doc.GetField("КонтрагентКорпус").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКварт"))
                buyerAddressRF.SetAttributeValue("Кварт", doc.GetField("КонтрагентКварт").ToString());

            buyerAddress.Add(buyerAddressRF);
            buyer.Add(buyerId, buyerAddress);

            // Fixed ТекстИнф entry with Идентиф ТолькоУслуги and Значен false, written for every
            // invoice.
            XElement extraInfo = new XElement("ИнфПолФХЖ1");
            XElement onlyServicesInfo = new XElement("ТекстИнф", 
                new XAttribute("Идентиф", "ТолькоУслуги"),
                new XAttribute("Значен", "false")
            );
            
            extraInfo.Add(onlyServicesInfo);
            // Seller, buyer and extra info are nested inside СвСчФакт in that order.
            invoiceInfo.Add(seller, buyer, extraInfo);

            XElement table = new XElement("ТаблСчФакт");
            
            // Incremented only when a line is emitted, so numbering stays contiguous after skipped
            // items.
            int lineNumber = 1;
            decimal suma_s_nalogom = 0;
            decimal suma_b_nalogov = 0;
            decimal suma_nalog = 0;

            // Only items with positive CurrentQuantity and without Убрано set to true are written
            // and added to the totals. For example, quantities 2, 0 and 5 where the third is
            // marked Убрано give a single line, НомСтр 1, and totals equal to that item's sums.
            foreach (var item in doc.DeclaredItems)
            {
                if(item.CurrentQuantity > 0)
                {
                    // true.Equals matches only a boxed bool true, so a null or false Убрано field
                    // keeps the item.
                    if (true.Equals(item.GetField("Убрано"))) continue;
                    // Direct unboxing casts require the three sum fields to hold boxed decimals; a
                    // null field or another numeric type throws here.
                    suma_s_nalogom += (decimal)item.GetField("СуммаСНалогом");
                    suma_b_nalogov += (decimal)item.GetField("СуммаБезНалога");
                    suma_nalog += +(decimal)item.GetField("СуммаНалога");

                    // ОКЕИ_Тов comes from the packing name. НалСт is the НДС field turned into an
                    // invariant string and then mapped by GetTaxRate. For example, an НДС of 20
                    // becomes "20" and then "20%".
                    XElement line = new XElement("СведТов",
                        new XAttribute("НомСтр", lineNumber++),
                        new XAttribute("НаимТов", item.ProductName),
                        new XAttribute("ОКЕИ_Тов", GetOKEI(item.PackingName)),
                        new XAttribute("КолТов", ToDecimalString(item.CurrentQuantity)),
                        new XAttribute("ЦенаТов", ToDecimalString(item.GetField("Цена"))),
                        new XAttribute("НалСт", GetTaxRate(ToDecimalString(item.GetField("НДС")))),
                        new XAttribute("СтТовБезНДС", ToDecimalString(item.GetField("СуммаБезНалога"))),
                        new XAttribute("СтТовУчНал", ToDecimalString(item.GetField("СуммаСНалогом")))
                    );
                    // Every emitted line gets the same fixed БезАкциз text, whatever the item's
                    // Акциз field holds.
                    XElement excise = new XElement("Акциз");
                    XElement noExcise = new XElement("БезАкциз", "без акциза");
                    excise.Add(noExcise);

                    // An outer СумНал wraps an inner СумНал that carries the line's tax amount.
                    XElement lineTax = new XElement("СумНал");
                    XElement lineTaxSum = new XElement("СумНал", ToDecimalString(Convert.ToDecimal(item.GetField("СуммаНалога"))));
                    lineTax.Add(lineTaxSum);

                    line.Add(excise,lineTax);


                    // A non-empty Акциз field on the item adds an ИнфПолФХЖ2 entry with Идентиф
                    // "cis" and that value.
                    if (!IsNullOrEmptyDocItemField("Акциз", item))
                    {
                        XElement cisInfo = new XElement("ИнфПолФХЖ2",
                            new XAttribute("Идентиф", "cis"),
                            new XAttribute("Значен", item.GetField("Акциз").ToString())
                        );
                        line.Add(cisInfo);
                    }
                    table.Add(line);

                }
            }

            // Totals come from the sums of the emitted lines only and are appended after all
            // СведТов lines.
            XElement totals = new XElement("ВсегоОпл",
                new XAttribute("СтТовБезНДСВсего", ToDecimalString(suma_b_nalogov)),
                new XAttribute("СтТовУчНалВсего", ToDecimalString(suma_s_nalogom))
            );
            XElement totalTax = new XElement("СумНалВсего",new XElement("СумНал", ToDecimalString(suma_nalog)));
            totals.Add(totalTax);
            table.Add(totals);


            XElement transfer = new XElement("СвПродПер");
            XElement transferInfo = new XElement("СвПер",
                new XAttribute("СодОпер", "Товары переданы")
            );
            // The basis name is ДокументОснование when it is filled, and the literal "Отсутствует"
            // otherwise, so ОснПер is always present.
            if (!IsNullOrEmptyDocField("ДокументОснование"))
            {
                XElement transferBasis = new XElement("ОснПер",
                    new XAttribute("НаимОсн", doc.GetField("ДокументОснование").ToString())
                );
                transferInfo.Add(transferBasis);
            }
            else
            {
                XElement transferBasis = new XElement("ОснПер",
                    new XAttribute("НаимОсн", "Отсутствует")
                );
                transferInfo.Add(transferBasis);
            }
            
            transfer.Add(transferInfo);
            

            // The sender's INN and name are assigned before GetXElement is called, so the signer
            // element is built with them.
            signerPerson.URFaceINN = Users.SenderINN;
            signerPerson.URName = Users.SenderName;
            XElement signer = signerPerson.GetXElement();
            // The order of the children of Документ is fixed here: invoice info, table, transfer
            // and then signer.
            documentElement.Add(invoiceInfo, table, transfer, signer);

            // Participants go before Документ under the Файл root.
            element.Add(participants, documentElement);
            document.Add(element);
            // The same reader-based conversion and declaration insertion as in EDOCard.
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
        /// True for a null field or one whose ToString() is an empty string; the field is read
        /// twice.
        /// </summary>
        private bool IsNullOrEmptyDocField(string field)
        {
            return _doc.GetField(field) == null || _doc.GetField(field).ToString() == "";
        }

        private bool IsNullOrEmptyDocItemField(string field, DocumentItem item)
        {
            return item.GetField(field) == null || item.GetField(field).ToString() == "";
        }


 
        /// <summary>
        /// The input must match a case string exactly, and anything else, null included, yields
        /// "18%". For example, "-1" gives "без НДС", "118" gives "18/118", and a rate rendered as
        /// "20.00" matches nothing and falls to "18%".
        /// </summary>
        private String GetTaxRate( String tax)
        {
            String ReturnStr = "18%";
            switch (tax)
            {
                case "0":
                case "10":
                case "18":
                case "20":
                    ReturnStr = tax + "%";
                    break;

                case "-1":
                    ReturnStr = "без НДС";
                    break;

                case "110":
                    ReturnStr = "10/110";
                    break;

                case "118":
                    ReturnStr = "18/118";
                    break;

                case "120":
                    ReturnStr = "20/120";
                    break;
            }

            return ReturnStr;
        }

        /// <summary>
        /// Prefixes are tested in order on the lower-cased name, and the first match returns. Any
        /// name starting with "м" maps to "006", and a name matching no prefix returns "0000". A
        /// null packingName throws.
        /// </summary>
        private String GetOKEI(string packingName)
        {
            String ReturnStr = "0000";
            String packing = packingName.ToLower();
            if (packing.StartsWith("шт"))
                return ReturnStr = "796";
            if (packing.StartsWith("м"))
                return ReturnStr = "006";
            if (packing.StartsWith("кг"))
                return ReturnStr = "166";
            if (packing.StartsWith("упак"))
                return ReturnStr = "778";
            if (packing.StartsWith("пар"))
                return ReturnStr = "715";
            return ReturnStr;
        }

        /// <summary>
        /// Null becomes an empty attribute value, and everything else is formatted with the
        /// invariant culture. For example, 12.5 is written as "12.5" whatever the current culture
        /// is.
        /// </summary>
        private String ToDecimalString(object obj)
        {
            if (obj == null) return "";
            
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Creates the Invoice subfolder if needed, replaces any existing file named NameXML,
        /// stores the full path in the path field and returns it.
        /// </summary>
        public String Save()
        {
            String docPath = Path.Combine(EDORootPath,"Invoice");
            if (!Directory.Exists(docPath))
                Directory.CreateDirectory(docPath);
            
            path = Path.Combine(docPath, NameXML);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            BodyXML.Save(path);

            return path;
        }

    }
}
