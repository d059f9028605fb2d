/*
 * Builds, in its constructor, a complete XML document for one shipment or service document from a
 * Document's fields and declared items, plus sender and receiver details read from the parent
 * through Users. The constructor assembles the tree with LINQ to XML in one pass. It adds a file
 * header with the parent's sending info, then the invoice header with seller and buyer, the item
 * table with running totals, the transfer details and the signer block. It then copies the tree
 * into the XmlDocument BodyXML and adds a declaration. One timestamp captured at the start feeds
 * the file name, the dates and the time, so they always agree. Save then writes BodyXML under the
 * document's attachments folder and returns the path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Alnotor.Warehouse.EDO
{
	/// <summary>
	/// Формирует Xml документ "Акт на оказание услуг/выполнение работ"
	/// </summary>
	public class EDOInvoice
	{
	    /// <summary>
	    /// Supplies Users and the sending-info element; the constructor assigns it first because
	    /// every Users read goes through it.
	    /// </summary>
	    public IEDOCommon parent;
        /// <summary>
        /// Read by IsNullOrEmptyDocField, so it is assigned before any optional-field checks run.
        /// </summary>
        private Document _doc;

        /// <summary>
        /// The constructor's result: the finished tree with an XML declaration, written out by
        /// Save.
        /// </summary>
        public XmlDocument BodyXML;
		public string DealDate { get; private set; }

		public TaxComEDOInvoice.UsersInfo Users 
		{
			get { return parent.Users; }
		}

		public string EDORootPath { get; private set; }
		public string DocumentNumber { get; private set; }
		public string DocumentDate { get; private set; }
		/// <summary>
		/// One identifier is shared by the ИдФайл attribute, ExternalIdentifier and NameXML, in the
		/// pattern ON_SCHFDOPPR_{SenderId}_{ReceiverId}_{yyyyMMdd}_{GUID}.
		/// </summary>
		public string NameXMLNoEx;

		public string InternalId;
		public string ExternalIdentifier;
		public string NameXML;
		/// <summary>
		/// Set by Save to the full path of the file it wrote; null until Save runs.
		/// </summary>
		public string path;
        /// <summary>
        /// A new GUID per instance, also used as InternalId, keeps file names distinct for the same
        /// sender, receiver and day.
        /// </summary>
        public string GUID;
		/// <summary>
		/// Its URFaceINN and URName are filled from the sender just before its element is produced.
		/// </summary>
		private EDOPerson signerPerson;

        public EDOInvoice(Document doc, IEDOCommon theParent)
        {
            // Assigned before anything else because Users, read below, delegates to parent.
            parent = theParent;
            _doc = doc;

            EDORootPath = doc.AttachmentsAbsoluteFolder;
            GUID = Guid.NewGuid().ToString();
            InternalId = GUID;
            signerPerson = new EDOPerson(doc);

            // Captured once, so the file name, the info date and time and the invoice date all
            // come from the same moment.
            var dateTime = DateTime.Now;
            DealDate = dateTime.ToString("yyyyMMdd");
            // For example, SenderId "S1" and ReceiverId "R1" give "ON_SCHFDOPPR_S1_R1_" followed
            // by the yyyyMMdd date, an underscore and the GUID.
            NameXMLNoEx = "ON_SCHFDOPPR_" + Users.SenderId + "_" + Users.ReceiverId + "_" + DealDate + "_" + GUID;
            ExternalIdentifier = NameXMLNoEx;
            NameXML = NameXMLNoEx + ".xml";

            XDocument xdoc = new XDocument();

            XElement xfile = new XElement("Файл",
                new XAttribute("ИдФайл", NameXMLNoEx),
                new XAttribute("ВерсФорм", "5.01"));

            XElement xsendinginfo = parent.getSVUchDocObr();

            XElement xdocument = new XElement("Документ",
                new XAttribute("КНД", "1115125"),
                new XAttribute("Функция", "ДОП"),
                new XAttribute("ПоФактХЖ", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)"),
                new XAttribute("НаимДокОпр", "Документ об отгрузке товаров (выполнении работ), передаче имущественных прав (Документ об оказании услуг)"),
                new XAttribute("ДатаИнфПр", dateTime.ToString("dd.MM.yyyy")),
                new XAttribute("ВремИнфПр", dateTime.ToString("HH.mm.ss")),
                new XAttribute("НаимЭконСубСост", Users.ReceiverName));
            
            // НомерСчФ and DocumentNumber both come from the EDOCounter field, so the number in
            // the XML matches the one exposed to callers. EDOCounter must be non-null because
            // ToString is called on it.
            XElement xinvoice = new XElement("СвСчФакт", 
                new XAttribute("НомерСчФ", doc.GetField("EDOCounter").ToString()),
                new XAttribute("ДатаСчФ", dateTime.ToString("dd.MM.yyyy")),
                new XAttribute("КодОКВ", "643")); 
            DocumentNumber = doc.GetField("EDOCounter").ToString();
            DocumentDate = dateTime.ToString("dd.MM.yyyy");

            XElement xsellerinfo = new XElement("СвПрод");
                XElement xsellerinfo_id = new XElement("ИдСв");
                        // A 12-character sender INN selects the individual block with the agent's
                        // surname and name, and any other length selects the organization block
                        // with name and KPP. The surname and name fields must be non-null, since
                        // ToString is called on them.
                        if (Users.SenderINN.Length == 12)
                        {
                            XElement xsellerip = new XElement("СвИП",
                                new XAttribute("ИННФЛ", Users.SenderINN));

                            XElement xFIO = new XElement("ФИО",
                                new XAttribute("Фамилия", doc.GetField("ФамилияАгента").ToString()),
                                new XAttribute("Имя", doc.GetField("ИмяАгента").ToString()));

							// Convert.ToString turns a null field into an empty string, so the
							// patronymic attribute is left out when the field is missing or empty.
							var patronymic = Convert.ToString(doc.GetField("ОтчествоАгента"));
							if (!string.IsNullOrEmpty(patronymic))
								xFIO.SetAttributeValue("Отчество", patronymic);

                            xsellerip.Add(xFIO);
                            xsellerinfo_id.Add(xsellerip);
                        }
                        else
                        {
                            XElement xseller = new XElement("СвЮЛУч",
                                    new XAttribute("ИННЮЛ", Users.SenderINN),
                                    new XAttribute("НаимОрг", Users.SenderName),
                                    new XAttribute("КПП", Users.SenderKPP));
                                xsellerinfo_id.Add(xseller);
                        }
                XElement xselleraddress = new XElement("Адрес");
                    // The region code is mandatory and read with ToString, so a null
                    // АгентКодРегиона throws. Each other address part is added only when its field
                    // is non-null with non-empty text.
                    XElement xselleraddress_rf = new XElement("АдрРФ",
                        new XAttribute("КодРегион", doc.GetField("АгентКодРегиона").ToString()));

                    if (!IsNullOrEmptyDocField("АгентРайон"))
                        xselleraddress_rf.SetAttributeValue("Район", doc.GetField("АгентРайон").ToString());
                    if (!IsNullOrEmptyDocField("АгентГород"))
                        xselleraddress_rf.SetAttributeValue("Город", doc.GetField("АгентГород").ToString());
                    if (!IsNullOrEmptyDocField("АгентНаселПункт"))
                        xselleraddress_rf.SetAttributeValue("НаселПункт", doc.GetField("АгентНаселПункт").ToString());
                    if (!IsNullOrEmptyDocField("АгентУлица"))
                        xselleraddress_rf.SetAttributeValue("Улица", doc.GetField("АгентУлица").ToString());
                    if (!IsNullOrEmptyDocField("АгентДом"))
                        xselleraddress_rf.SetAttributeValue("Дом", doc.GetField("АгентДом").ToString());
                    if (!IsNullOrEmptyDocField("АгентКорпус"))
                        xselleraddress_rf.SetAttributeValue("Корпус", doc.GetField("АгентКорпус").ToString());
                    if (!IsNullOrEmptyDocField("АгентКварт"))
                        xselleraddress_rf.SetAttributeValue("Кварт", doc.GetField("АгентКварт").ToString());

                    xselleraddress.Add(xselleraddress_rf);
                xsellerinfo.Add(xsellerinfo_id, xselleraddress);

            XElement xbuyerinfo = new XElement("СвПокуп");
            XElement xbuyer_id = new XElement("ИдСв");
                // Same rule as for the seller: a 12-character receiver INN gives the individual
                // block built from the counterparty name fields; otherwise the organization block
                // is used.
                if (Users.ReceiverINN.Length == 12)
                {
                    XElement xbuyerip = new XElement("СвИП",
                       new XAttribute("ИННФЛ", Users.ReceiverINN));

                    XElement xFIO = new XElement("ФИО",
                                new XAttribute("Фамилия", doc.GetField("ФамилияКонтрагента").ToString()),
                                new XAttribute("Имя", doc.GetField("ИмяКонтрагента").ToString()));

                    var patronymic = Convert.ToString(doc.GetField("ОтчествоКонтрагента"));
                    if (!string.IsNullOrEmpty(patronymic))
                        xFIO.SetAttributeValue("Отчество", patronymic);

                    xbuyerip.Add(xFIO);
                    xbuyer_id.Add(xbuyerip);
                }
                else
                {
                    XElement xbuyer = new XElement("СвЮЛУч",
                           new XAttribute("ИННЮЛ", Users.ReceiverINN),
                           new XAttribute("НаимОрг", Users.ReceiverName),
                           new XAttribute("КПП", Users.ReceiverKPP));
                    xbuyer_id.Add(xbuyer);
                }
            XElement xbuyeraddress = new XElement("Адрес");
            // Mirrors the seller address: the region code is required, and the optional parts are
            // skipped when null or empty.
            XElement xbuyeraddress_rf = new XElement("АдрРФ",
                new XAttribute("КодРегион", doc.GetField("КонтрагентКодРегиона").ToString()));
            if (!IsNullOrEmptyDocField("КонтрагентРайон"))
                xbuyeraddress_rf.SetAttributeValue("Район", doc.GetField("КонтрагентРайон").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентГород"))
                xbuyeraddress_rf.SetAttributeValue("Город", doc.GetField("КонтрагентГород").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентНаселПункт"))
                xbuyeraddress_rf.SetAttributeValue("НаселПункт", doc.GetField("КонтрагентНаселПункт").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентУлица"))
                xbuyeraddress_rf.SetAttributeValue("Улица", doc.GetField("КонтрагентУлица").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентДом"))
                xbuyeraddress_rf.SetAttributeValue("Дом", doc.GetField("КонтрагентДом").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКорпус"))
                xbuyeraddress_rf.SetAttributeValue("Корпус", doc.GetField("КонтрагентКорпус").ToString());
            if (!IsNullOrEmptyDocField("КонтрагентКварт"))
                xbuyeraddress_rf.SetAttributeValue("Кварт", doc.GetField("КонтрагентКварт").ToString());

            xbuyeraddress.Add(xbuyeraddress_rf);
            xbuyerinfo.Add(xbuyer_id, xbuyeraddress);

            XElement xinfoaddfact = new XElement("ИнфПолФХЖ1");
                XElement xoraddinfo = new XElement("ТекстИнф",
                    new XAttribute("Идентиф", "ТолькоУслуги"),
                    new XAttribute("Значен", "false"));

            xinfoaddfact.Add(xoraddinfo);
            xinvoice.Add(xsellerinfo, xbuyerinfo, xinfoaddfact);

            XElement xtablenvis = new XElement("ТаблСчФакт");
            // i counts only the rows actually written, so row numbers run 1, 2, 3 with no gaps
            // even when items are skipped.
            int i = 1;
            decimal totalprice = 0, totalpricenotax = 0, totaltaxes = 0;
            foreach (DocumentItem docitem in doc.DeclaredItems)
            {
                // An item is written only when its current quantity is positive and its Убрано
                // field is not boolean true; a null or non-boolean Убрано counts as not removed.
                if (docitem.CurrentQuantity > 0)
                { 
                    if (!true.Equals(docitem.GetField("Убрано")))
                    {
                        // These direct casts need the fields to hold boxed decimals; a null or
                        // another numeric type throws here. For example, two rows with
                        // СуммаСНалогом 100 and 50.5 give a СтТовУчНалВсего of "150.5".
                        totalprice += (Decimal)docitem.GetField("СуммаСНалогом");
                        totalpricenotax += (Decimal)docitem.GetField("СуммаБезНалога");
                        totaltaxes += (Decimal)docitem.GetField("СуммаНалога");

                        XElement xtableitem = new XElement("СведТов",
                            new XAttribute("НомСтр", i++),
                            new XAttribute("НаимТов", docitem.ProductName),
                            new XAttribute("ОКЕИ_Тов", GetOKEI(docitem.PackingName)),
                            new XAttribute("КолТов", ToDecimalString(docitem.CurrentQuantity)),
                            new XAttribute("ЦенаТов", ToDecimalString(docitem.GetField("Цена"))),
                            new XAttribute("НалСт", GetTaxRate(ToDecimalString(docitem.GetField("НДС")))),
                            new XAttribute("СтТовБезНДС", ToDecimalString(docitem.GetField("СуммаБезНалога"))),
                            new XAttribute("СтТовУчНал", ToDecimalString(docitem.GetField("СуммаСНалогом"))));

                        XElement xaccise = new XElement("Акциз");
                        XElement xnoaccise = new XElement("БезАкциз", "без акциза");
                        xaccise.Add(xnoaccise);

                        XElement xtax = new XElement("СумНал");
                        // Unlike the totals, this uses Convert.ToDecimal, so any convertible
                        // numeric type works here and a null gives 0.
                        XElement xtacondion1 = new XElement("СумНал", ToDecimalString(Convert.ToDecimal(docitem.GetField("СуммаНалога"))));
                        xtax.Add(xtacondion1);

                        xtableitem.Add(xaccise, xtax);

                        // The row gets an extra ИнфПолФХЖ2 element with Идентиф "cis" only when
                        // the item's Акциз field has non-empty text.
                        if (!IsNullOrEmptyDocItemField("Акциз", docitem))
                        { 
                            XElement xaciseField = new XElement("ИнфПолФХЖ2",
                                    new XAttribute("Идентиф", "cis"),
                                    new XAttribute("Значен", docitem.GetField("Акциз").ToString()));

                            xtableitem.Add(xaciseField);
                        }

                        xtablenvis.Add(xtableitem);
                    }

                }
            }

            // The totals cover exactly the rows written above, because they are accumulated inside
            // the same filters.
            XElement xdonmoneysums = new XElement("ВсегоОпл",
                new XAttribute("СтТовБезНДСВсего", ToDecimalString(totalpricenotax)),
                new XAttribute("СтТовУчНалВсего", ToDecimalString(totalprice)));

            XElement xsumtaxstsums = new XElement("СумНалВсего",
                new XElement("СумНал", ToDecimalString(totaltaxes)));

            xdonmoneysums.Add(xsumtaxstsums);
            xtablenvis.Add(xdonmoneysums);

            XElement xsellerpereditions = new XElement("СвПродПер");                                   
            XElement xsellerid = new XElement("СвПер",
                new XAttribute("СодОпер", "Товары переданы"));

            // Falls back to the literal "Отсутствует", so ОснПер always carries an НаимОсн value.
            if (!IsNullOrEmptyDocField("ДокументОснование"))
            {
                    XElement xbaseopspereds = new XElement("ОснПер",
                       new XAttribute("НаимОсн", doc.GetField("ДокументОснование").ToString()));
                    xsellerid.Add(xbaseopspereds);
            }
            else
            {
                    XElement xbaseopspereds = new XElement("ОснПер",
                       new XAttribute("НаимОсн", "Отсутствует"));
                xsellerid.Add(xbaseopspereds);
            }
            xsellerpereditions.Add(xsellerid);

            // The signer's INN and name are taken from the sender and assigned before its element
            // is produced.
            signerPerson.URFaceINN = Users.SenderINN;
            signerPerson.URName = Users.SenderName;
            var xsignperson = signerPerson.GetXElement();

            // The order of the Add calls sets the element order in the output: invoice header,
            // item table, transfer details, then signer. The file element holds the parent's
            // sending info before the document.
            xdocument.Add(xinvoice, xtablenvis, xsellerpereditions, xsignperson);
            xfile.Add(xsendinginfo, xdocument);
            xdoc.Add(xfile);
            BodyXML = new XmlDocument();
            // The finished XDocument is copied into an XmlDocument through a reader; the XDocument
            // itself is not kept.
            using (var xmlReader = xdoc.CreateReader())
                BodyXML.Load(xmlReader);

            XmlDeclaration xmldecl;
            // The declaration names the encoding of code page 1251, and XmlDocument.Save writes
            // the file in the encoding named there.
            xmldecl = BodyXML.CreateXmlDeclaration("1.0", System.Text.Encoding.GetEncoding(1251).WebName, null);

            XmlElement root = BodyXML.DocumentElement;
            BodyXML.InsertBefore(xmldecl, root);
        }

        /// <summary>
        /// Calls GetField twice and returns true when the field is null or its text is empty, so
        /// whitespace-only values count as present.
        /// </summary>
        private Boolean IsNullOrEmptyDocField(string field)
        {
            return ((_doc.GetField(field) == null) || (_doc.GetField(field).ToString() == ""));
        }

        /// <summary>
        /// Applies the same check as IsNullOrEmptyDocField to a field of a single row.
        /// </summary>
        private Boolean IsNullOrEmptyDocItemField(string field, DocumentItem item)
        {
            return ((item.GetField(field) == null) || (item.GetField(field).ToString() == ""));
        }

        /// <summary>
        /// Matches exact strings: "0", "10", "18" and "20" become "&lt;n&gt;%", "-1" becomes "без
        /// НДС", and "110", "118" and "120" become fractions such as "20/120". Any other string,
        /// including the "" that comes from a null field, returns the default "18%".
        /// </summary>
        private string GetTaxRate(string tax)
        {
            string TaxRate = "18%";
            switch (tax)
            {
                case "0":
                case "10":
                case "18":
                case "20":
                    TaxRate = tax + "%";
                    break;
                case "-1":
                    TaxRate = "без НДС";
                    break;
                case "110":
                    TaxRate = "10/110";
                    break;
                case "118":
                    TaxRate = "18/118";
                    break;
                case "120":
                    TaxRate = "20/120";
                    break;
            }
            return TaxRate;
        }

        /// <summary>
        /// Lower-cases the packing name and tests the prefixes in order, returning the first match.
        /// Because "м" is tested before the later prefixes, any name beginning with м maps to
        /// "006". Unmatched names return "0000", and packingName must not be null.
        /// </summary>
        private string GetOKEI(string packingName)
        {
			string NameOKEI = "0000";
			if (packingName.ToLower().StartsWith("шт"))
            {
                return NameOKEI = "796"; //Штука
            }

            if (packingName.ToLower().StartsWith("м"))
            {
                return NameOKEI = "006"; //Метр
            }

            if (packingName.ToLower().StartsWith("кг"))
            {
                return NameOKEI = "166"; //Килограмм
            }

            if (packingName.ToLower().StartsWith("упак"))
            {
                return NameOKEI = "778"; //Упаковка
            }

            if (packingName.ToLower().StartsWith("пар"))
            {
                return NameOKEI = "715"; //Пара
            }

            return NameOKEI;
        }

        /// <summary>
        /// Null becomes an empty string; anything else is formatted with the invariant culture, so
        /// 1234.5m gives "1234.5" whatever the machine's locale.
        /// </summary>
        private string ToDecimalString(Object obj)
        {
            if (obj == null)
                return "";
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Записывает данные в файл 
        /// </summary>
        /// <returns>Путь к созданному файлу</returns>
        public string Save()
        {
            // Files go into an "Invoice" subfolder of EDORootPath, which is created on first use.
            var invoicesPath = Path.Combine(EDORootPath, "Invoice");
            if (!Directory.Exists(invoicesPath))
                Directory.CreateDirectory(invoicesPath);
            // The path is stored in the public path field as well as returned.
            path = Path.Combine(invoicesPath, NameXML);

            //Удаляем такой же файл при его наличии
            if (File.Exists(path))
                File.Delete(path);

            BodyXML.Save(path);
			return path;
		}

		/// <summary>
		/// Plain holder for the receiver's and sender's identifiers, names, INN and KPP.
		/// </summary>
		public class UsersInfo
		{
			public string ReceiverId;
			public string ReceiverName;
			public string ReceiverINN;
			public string ReceiverKPP;
			public string SenderId;
			public string SenderName;
			public string SenderINN;
			public string SenderKPP;
		}
    }
}
