using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Globalization;
using System.Text;

namespace Alnotor.Warehouse.EDO
{
    public class EDOCard
    {
        public XmlDocument BodyXML;
        private String DocumentType = "ExpInvoiceAndPrimaryAccountingDocumentVendor"; 
        public String path;

        /// <summary>
        /// An empty or null docType keeps the default document type name.
        /// </summary>
        public EDOCard( TaxComEDOInvoice.UsersInfo users, string id, string ExternalIdentifier, String docType = null)
        {
            if (!String.IsNullOrEmpty(docType))
                DocumentType = docType;
            XDocument document = new XDocument();
            XElement element = new XElement("Card", new XAttribute("xmlns", "http://api-invoice.taxcom.ru/card"));
            XElement obj = new XElement("Identifiers", new XAttribute("InternalId", id),new XAttribute("ExternalIdentifier", ExternalIdentifier));
            XElement obj2 = new XElement(
                "Type", 
                new XAttribute("Name", DocumentType),
                new XAttribute("ResignRequired", "true")
            );
            // The time part of DateTime.Now.Date is midnight, so the time always reads 12:00:00
            // with this 12-hour pattern.
            XElement obj3 = new XElement("Description", new XAttribute("Date", DateTime.Now.Date.ToString("dd.MM.yyyy hh:mm:ss")), new XAttribute("Title", ""));
            XElement obj4 = new XElement("Sender");
            XElement obj5 = new XElement("Receiver");
            XElement obj6 = new XElement("Abonent", new XAttribute("Id", users.SenderId), new XAttribute("Name", users.SenderName), new XAttribute("Inn", users.SenderINN), new XAttribute("Kpp", users.SenderKPP));
            XElement obj7 = new XElement("Abonent", new XAttribute("Id", users.ReceiverId), new XAttribute("Name", users.ReceiverName), new XAttribute("Inn", users.ReceiverINN), new XAttribute("Kpp", users.ReceiverKPP));
            obj4.Add(obj6);
            obj5.Add(obj7);
            element.Add(obj, obj2, obj3, obj4, obj5);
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
        /// Always writes card.xml in the given folder, replacing any existing file.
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

    public class TaxComEDOInvoice
    {
        public XmlDocument BodyXML;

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

        
        public string DealDate { get; private set; }
        /// <summary>
        /// Reads through parent on every access, so parent must be set before Users is used in the
        /// constructor.
        /// </summary>
        public UsersInfo Users { get { return parent.Users;  } }
        
        public String NameXMLNoEx;
        public String InternalId, ExternalIdentifier;
        public String NameXML;
        public String EDORootPath { get; private set; }
        public String DocumentNumber { get; private set; }
        public String DocumentDate { get; private set; }


        public String path;

        public String GUID;
        public IEDOCommon parent;

        private Document _doc;
        EDOPerson signerPerson;
        
        

        public TaxComEDOInvoice(Document doc, IEDOCommon theParent)
        {
            // parent is assigned first because the file name and party sections below read Users
            // from it.
            parent = theParent;
            _doc = doc;
            EDORootPath = doc.AttachmentsAbsoluteFolder;
            GUID =Guid.NewGuid().ToString();
            InternalId = GUID;
            // The signer is created from the document here but only gets its INN and name from
            // Users near the end.
            signerPerson = new EDOPerson(doc);
            

            DateTime date = DateTime.Now;
            DealDate = date.ToString("yyyyMMdd");
            // File id is sender, receiver, date and a fresh GUID, e.g.
            // ON_SCHFDOPPR_A_B_20240105_<guid>; it doubles as ExternalIdentifier and, with ".xml",
            // as the file name.
            NameXMLNoEx = "ON_SCHFDOPPR_" + Users.SenderId + "_" + Users.ReceiverId + "_" + DealDate + "_" + GUID;
            ExternalIdentifier = NameXMLNoEx;
            NameXML = NameXMLNoEx + ".xml";

            XDocument document = new XDocument();
            XElement element = new XElement("Файл", 
                new XAttribute("ИдФайл", NameXMLNoEx), 
                new XAttribute("ВерсФорм", "5.01")
            );
            XElement obj = parent.getSVUchDocObr();
            XElement obj3 = new XElement("Документ", 
                new XAttribute("КНД", "1115125"),
                new XAttribute("Функция", "ДОП"),
                new XAttribute("ПоФактХЖ", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)"),
                new XAttribute("НаимДокОпр", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (Документ об оказании услуг)"),
                new XAttribute("ДатаИнфПр", date.ToString("dd.MM.yyyy")),
                new XAttribute("ВремИнфПр", date.ToString("HH.mm.ss")),
                new XAttribute("НаимЭконСубСост", Users.ReceiverName)
            );
            // The invoice number comes from the document's EDOCounter field; a null field throws
            // on ToString.
            XElement obj4 = new XElement("СвСчФакт",
                new XAttribute("НомерСчФ", doc.GetField("EDOCounter").ToString()),
                new XAttribute("ДатаСчФ", date.ToString("dd.MM.yyyy")),
                new XAttribute("КодОКВ", "643")
            );
            DocumentNumber = doc.GetField("EDOCounter").ToString();
            DocumentDate = date.ToString("dd.MM.yyyy");
            
            XElement obj5 = new XElement("СвПрод");
            XElement obj6 = new XElement("ИдСв");
            
            // A 12-character INN takes the individual-entrepreneur branch with a personal name;
            // any other length is written as an organisation with KPP.
            if(Users.SenderINN.Length == 12)
            {
                XElement IdSvIP = new XElement("СвИП",
                    new XAttribute("ИННФЛ", Users.SenderINN)
                );

                XElement obj8 = new XElement("ФИО",
                    new XAttribute("Фамилия", doc.GetField("ФамилияАгента").ToString()),
                    new XAttribute("Имя", doc.GetField("ИмяАгента").ToString())
                );

                // Patronymic is optional and is added only when non-empty.
                String otchestvo = Convert.ToString(doc.GetField("ОтчествоАгента"));
                if(!String.IsNullOrEmpty(otchestvo))
                {
                    obj8.SetAttributeValue("Отчество", otchestvo);
                }

                IdSvIP.Add(obj8);
                obj6.Add(IdSvIP);
            }
            else
            {
                XElement obj7 = new XElement("СвЮЛУч",
                new XAttribute("ИННЮЛ", Users.SenderINN),
                new XAttribute("НаимОрг", Users.SenderName),
                new XAttribute("КПП", Users.SenderKPP)
                );
                obj6.Add(obj7);
            }

            XElement obj9 = new XElement("Адрес");
            
            // Region code is always written; the remaining address parts are added only when
            // present in the document.
            XElement obj10 = new XElement("АдрРФ",new XAttribute("КодРегион", doc.GetField("АгентКодРегиона").ToString()));

            if (!IsNullOrEmptyDocField("АгентРайон"))
                obj10.SetAttributeValue("Район", doc.GetField("АгентРайон").ToString());
            if (!IsNullOrEmptyDocField("АгентГород"))
                obj10.SetAttributeValue("Город", doc.GetField("АгентГород").ToString());
            if (!IsNullOrEmptyDocField("АгентНаселПункт"))
                obj10.SetAttributeValue("НаселПункт", doc.GetField("АгентНаселПункт").ToString());
            if (!IsNullOrEmptyDocField("АгентУлица"))
                obj10.SetAttributeValue("Улица", doc.GetField("АгентУлица").ToString());
            if (!IsNullOrEmptyDocField("АгентДом"))
                obj10.SetAttributeValue("Дом", doc.GetField("АгентДом").ToString());
            if (!IsNullOrEmptyDocField("АгентКорпус"))
                obj10.SetAttributeValue("Корпус", doc.GetField("АгентКорпус").ToString());
            if (!IsNullOrEmptyDocField("АгентКварт"))
                obj10.SetAttributeValue("Кварт", doc.GetField("АгентКварт").ToString());
            
            obj9.Add(obj10);
            obj5.Add(obj6, obj9);

            XElement obj11 = new XElement("СвПокуп");
            XElement obj12 = new XElement("ИдСв");

            // Same INN-length rule as for the seller, applied to the receiver with counterparty
            // name fields.
            if(Users.ReceiverINN.Length == 12)
            {
                XElement IdSvIP = new XElement("СвИП",
                    new XAttribute("ИННФЛ", Users.ReceiverINN)
                );

                XElement obj13 = new XElement("ФИО",
                    new XAttribute("Фамилия", doc.GetField("ФамилияКонтрагента").ToString()),
                    new XAttribute("Имя", doc.GetField("ИмяКонтрагента").ToString())
                );

                String otchestvo = Convert.ToString(doc.GetField("ОтчествоКонтрагента"));
                if (!String.IsNullOrEmpty(otchestvo))
                {
                    obj13.SetAttributeValue("Отчество", otchestvo);
                }

                IdSvIP.Add(obj13);
                obj12.Add(IdSvIP);
            }
            else
            {
                XElement obj14 = new XElement("СвЮЛУч",
                    new XAttribute("ИННЮЛ", Users.ReceiverINN),
                    new XAttribute("НаимОрг", Users.ReceiverName),
                    new XAttribute("КПП", Users.ReceiverKPP)
                );
                obj12.Add(obj14);
            }
            
            XElement obj15 = new XElement("Адрес");

            XElement obj16 = new XElement("АдрРФ", 
                new XAttribute("КодРегион", doc.GetField("КонтрагентКодРегиона").ToString())
            );

            if (!IsNullOrEmptyDocField("КонтрагентРайон"))
                obj16.SetAttributeValue("Район", doc.GetField("КонтрагентРайон").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентГород"))
                obj16.SetAttributeValue("Город", doc.GetField("КонтрагентГород").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентНаселПункт"))
                obj16.SetAttributeValue("НаселПункт", doc.GetField("КонтрагентНаселПункт").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентУлица"))
                obj16.SetAttributeValue("Улица", doc.GetField("КонтрагентУлица").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентДом"))
                obj16.SetAttributeValue("Дом", doc.GetField("КонтрагентДом").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКорпус"))
                obj16.SetAttributeValue("Корпус", doc.GetField("КонтрагентКорпус").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКварт"))
                obj16.SetAttributeValue("Кварт", doc.GetField("КонтрагентКварт").ToString());

            obj15.Add(obj16);
            obj11.Add(obj12, obj15);

            XElement obj17 = new XElement("ИнфПолФХЖ1");
            XElement obj18 = new XElement("ТекстИнф", 
                new XAttribute("Идентиф", "ТолькоУслуги"),
                new XAttribute("Значен", "false")
            );
            
            obj17.Add(obj18);
            obj4.Add(obj5, obj11, obj17);

            XElement obj19 = new XElement("ТаблСчФакт");
            
            int num = 1;
            decimal suma_s_nalogom = 0;
            decimal suma_b_nalogov = 0;
            decimal suma_nalog = 0;

            foreach (var item in doc.DeclaredItems)
            {
                // Only lines with a positive actual quantity and not flagged as removed reach the
                // table and the totals.
                if(item.CurrentQuantity > 0)
                {
                    // Comparing true.Equals(...) avoids a cast failure when the flag is null or
                    // not a bool.
                    if (true.Equals(item.GetField("Убрано"))) continue;
                    // Direct casts require these fields to be boxed decimals; any other type
                    // throws InvalidCastException.
                    suma_s_nalogom += (decimal)item.GetField("СуммаСНалогом");
                    suma_b_nalogov += (decimal)item.GetField("СуммаБезНалога");
                    suma_nalog += +(decimal)item.GetField("СуммаНалога");

                    // Line numbers count only emitted lines, so skipped lines leave no gaps.
                    XElement obj20 = new XElement("СведТов",
                        new XAttribute("НомСтр", num++),
                        new XAttribute("НаимТов", item.ProductName),
                        new XAttribute("ОКЕИ_Тов", GetOKEI(item.PackingName)),
                        new XAttribute("КолТов", ToDecimalString(item.CurrentQuantity)),
                        new XAttribute("ЦенаТов", ToDecimalString(item.GetField("Цена"))),
                        new XAttribute("НалСт", GetTaxRate(ToDecimalString(item.GetField("НДС")))),
                        new XAttribute("СтТовБезНДС", ToDecimalString(item.GetField("СуммаБезНалога"))),
                        new XAttribute("СтТовУчНал", ToDecimalString(item.GetField("СуммаСНалогом")))
                    );
                    XElement obj21 = new XElement("Акциз");
                    XElement obj22 = new XElement("БезАкциз", "без акциза");
                    obj21.Add(obj22);

                    XElement obj23 = new XElement("СумНал");
                    // Unlike the totals, this value goes through Convert.ToDecimal, so non-decimal
                    // numeric types are accepted here.
                    XElement obj_23_1 = new XElement("СумНал", ToDecimalString(Convert.ToDecimal(item.GetField("СуммаНалога"))));
                    obj23.Add(obj_23_1);

                    obj20.Add(obj21,obj23);


                    // A non-empty excise field is written as an additional "cis" info entry on the
                    // line.
                    if (!IsNullOrEmptyDocItemField("Акциз", item))
                    {
                        XElement obj24 = new XElement("ИнфПолФХЖ2",
                            new XAttribute("Идентиф", "cis"),
                            new XAttribute("Значен", item.GetField("Акциз").ToString())
                        );
                        obj20.Add(obj24);
                    }
                    obj19.Add(obj20);

                }
            }

            // Totals are the sums of the emitted lines, so they match the table even when lines
            // are skipped.
            XElement obj27 = new XElement("ВсегоОпл",
                new XAttribute("СтТовБезНДСВсего", ToDecimalString(suma_b_nalogov)),
                new XAttribute("СтТовУчНалВсего", ToDecimalString(suma_s_nalogom))
            );
            XElement obj28 = new XElement("СумНалВсего",new XElement("СумНал", ToDecimalString(suma_nalog)));
            obj27.Add(obj28);
            obj19.Add(obj27);


            XElement obj29 = new XElement("СвПродПер");
            XElement obj30 = new XElement("СвПер",
                new XAttribute("СодОпер", "Товары переданы")
            );
            // The document basis is required in the output, so "Отсутствует" is written when the
            // field is empty.
            if (!IsNullOrEmptyDocField("ДокументОснование"))
            {
                XElement obj31 = new XElement("ОснПер",
                    new XAttribute("НаимОсн", doc.GetField("ДокументОснование").ToString())
                );
                obj30.Add(obj31);
            }
            else
            {
                XElement obj31 = new XElement("ОснПер",
                    new XAttribute("НаимОсн", "Отсутствует")
                );
                obj30.Add(obj31);
            }
            
            obj29.Add(obj30);
            

            signerPerson.URFaceINN = Users.SenderINN;
            signerPerson.URName = Users.SenderName;
            XElement obj32 = signerPerson.GetXElement();
            // Child order here fixes element order in the file: invoice details, table, transfer
            // info, signer.
            obj3.Add(obj4, obj19, obj29, obj32);

            element.Add(obj, obj3);
            document.Add(element);
            BodyXML = new XmlDocument();
            using (XmlReader reader = document.CreateReader())
            {
                BodyXML.Load(reader);
            }

            // The declaration names windows-1251; Save then writes the document in that encoding.
            var docNode = BodyXML.CreateXmlDeclaration("1.0", Encoding.GetEncoding(1251).WebName, null);
            var root = BodyXML.DocumentElement;
            BodyXML.InsertBefore(docNode, root);
            
        }
        

        private bool IsNullOrEmptyDocField(string field)
        {
            // Treats both null and a value whose string form is empty as absent.
            return _doc.GetField(field) == null || _doc.GetField(field).ToString() == "";
        }

        private bool IsNullOrEmptyDocItemField(string field, DocumentItem item)
        {
            return item.GetField(field) == null || item.GetField(field).ToString() == "";
        }


 
        /// <summary>
        /// Unrecognised rates, including null, fall back to "18%"; -1 means no VAT and 110/118/120
        /// map to fractional rates.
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
        /// Matched by prefix in order; "м" is tested before "кг" and catches any unit starting with
        /// that letter. Unknown units give "0000". A null name throws.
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
        /// Invariant culture keeps a dot as decimal separator regardless of device locale; null
        /// becomes an empty string.
        /// </summary>
        private String ToDecimalString(object obj)
        {
            if (obj == null) return "";
            
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes into an "Invoice" subfolder of the attachments folder, replacing an existing file
        /// of the same name, and returns the full path.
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
