/*
 * Builds and signs an electronic invoice container on disk from a warehouse document. The full
 * constructor copies the sender and receiver from the document and builds the invoice, card and
 * meta objects, in that order. It then clears the documents folder and writes them there. Signing
 * goes through the remote plugin connection in two stages, tracked by FirstSignatureDone: first
 * the whole folder, then a customer-information file in its own subfolder. Each stage records the
 * signature file name in the meta file. EDOPerson and EDORabOrgPokPerson turn signer fields read
 * from the document into XML elements.
 */
using System;
using System.IO;
using static Alnotor.Warehouse.EDO.TaxComEDOInvoice;
using System.Linq;
using System.Xml.Linq;
using Com.Alnotor.Plugin;

namespace Alnotor.Warehouse.EDO
{
    /// <summary>
    /// Контейнер файлов электронного документа (счет-фактура, карточка, мета-файл, сведения покупателя)
    /// </summary>
    class TaxComEDOFileContainer : IFileContainer,IEDOCommon
    {
        /// <summary>
        /// Source document; stays null when the container is built from a root path, which shifts
        /// DocumentsFolder to the next fallback.
        /// </summary>
        Alnotor.Warehouse.Document doc;
        TaxComEDOInvoice invoice;
	    /// <summary>
	    /// Plugin connection used for every signing call; it must be set through
	    /// SetRemoteConnection first, or ApplySignature throws.
	    /// </summary>
	    IPluginInterop _remote;
        /// <summary>
        /// Relative name of the subfolder, under DocumentsFolder, that holds the
        /// customer-information file, its second card and its signature.
        /// </summary>
        const string byerFileDirectory = "CustomerInformation";
        TaxComEDOByerFile customerFile;
        string _rootFolder;
        EDOCard cardFile;
        EDOCard secondCardFile;

        /// <summary>
        /// Only the document-building constructor creates this, so the signature and meta-update
        /// methods rely on that constructor having run.
        /// </summary>
        TaxComEDOMeta metaFile;

        /// <summary>
        /// Maps a function code to a localized document title; "СЧФ" and any unknown code both
        /// yield an empty string.
        /// </summary>
        public string GetDocNameFromFunction(string function)
        {
            switch (function)
            {
                // выставление счет-фактуры в электронном виде
                case "СЧФ":
                    return "";
                case "СЧФДОП":
                    return Alnotor.LR.Get("Invoice and document on the shipment of goods (performance of works), transfer of property rights (document on the provision of services)");
                // выставление документа об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)
                case "ДОП":
                    return Alnotor.LR.Get("Document on the shipment of goods (performance of works), transfer of property rights (Document on the provision of services)");
                default:
                    return "";

            }
        }


        #region IEDOCommon

        public string IdEDO { get; set; }
        public string IdOtpr { get; set; }
        public string INNUL { get; set; }
        public string NaimOrg { get; set; }
        public string IdPol    { get ; set ;}

        /// <summary>
        /// Builds the participant element from the current Users sender and receiver ids, with a
        /// nested operator element holding fixed values that match those stored by
        /// SaveCommonFields.
        /// </summary>
        public XElement getSVUchDocObr()
        {
            // СвУчДокОбор - Сведения об участнике электронного документооборота
            XElement svUchDocOb = new XElement("СвУчДокОбор",
                                               new XAttribute("ИдОтпр", Users.SenderId),
                                                new XAttribute("ИдПол", Users.ReceiverId)
                                               );
            // СвОЭДОтпр - Сведения об операторе электронного документооборота
            XElement svOedo = new XElement("СвОЭДОтпр",
                        new XAttribute("НаимОрг", "ООО \"Такском\""),
                        new XAttribute("ИННЮЛ", "7704211201"),
                        new XAttribute("ИдЭДО", "2AL"));
            svUchDocOb.Add(svOedo);
            return svUchDocOb;
        }

        #endregion



        public Alnotor.Warehouse.Document Document
        {
            get
            {
                return doc;
            }
        }


        /// <summary>
        /// Filled by SaveCommonFields from the document's counterparty and agent fields; it starts
        /// as an empty UsersInfo for the other constructors.
        /// </summary>
        public UsersInfo Users { get; set; } = new UsersInfo();

        bool saved = true;
        /// <summary>
        /// Конструктор для загрузки старой версии
        /// </summary>
        /// <param name="rootPath">Корневая папка</param>
        /// <param name="LoadOld">Загружаем ли старую версию</param>
        public TaxComEDOFileContainer(string rootPath, bool LoadOld)
        {
            try
            {
                _rootFolder = rootPath;
            }
            catch
            {
              
            }        
        }

        /// <summary>
        /// Attaches the document without building or writing any files; DocumentsFolder then
        /// resolves to the document's attachments folder.
        /// </summary>
        public TaxComEDOFileContainer(Document doc, bool LoadOld)
        {
            try
            {
                this.doc = doc;
            }
            catch
            {
           
            }

        }



        public TaxComEDOFileContainer(Alnotor.Warehouse.Document doc)
        {
            // The context text is replaced before each stage, so a failure is rethrown with the
            // stage that failed and the original exception as inner exception.
            string context = Alnotor.LR.Get(" when creating an invoice");
            try
            {
                this.doc = doc;
                // The order matters: the card and meta files dereference the invoice, so calling
                // them before CreateInvoiceFromDocument would throw.
                SaveCommonFields(doc);
                CreateInvoiceFromDocument();
                context = Alnotor.LR.Get(" when creating a card file");
                CreateCardFile();
                context = Alnotor.LR.Get(" when creating a meta file");
                CreateMetaFile();
                saved = false;
                context = Alnotor.LR.Get(" when writing container files");
                SaveSimpleContainer();
            }
            catch (Exception ex)
            {
                throw new Exception(context, ex);
            }
        }


        public void SetRemoteConnection(IPluginInterop remote)
        {
            _remote = remote;
        }

        /// <summary>
        /// The first call signs the seller's container; every later call writes the customer file,
        /// signs it as a second signature and returns that result instead.
        /// </summary>
        public string[] ApplySignature(CertificateInfo cert, byte[] pin)
        {
            if (FirstSignatureDone==false)
            {
                // The flag is set after the plugin call, so if signing throws, the next call
                // retries the seller's signature.
                string[] signatureFile = ApplySignature(DocumentsFolder, cert, pin);
                FirstSignatureDone = true;
                if (signatureFile!=null && signatureFile.Length>0)
                {
                    // Only the first returned name is used: its bytes become the base64
                    // InvoiceFileSignature, and the path goes into the meta file.
                    byte[] buffer = File.ReadAllBytes(signatureFile[0]);
                    InvoiceFileSignature = Convert.ToBase64String(buffer);
                    SetInvoiceSignature(signatureFile[0]);
                }
                return signatureFile;
            }
            else
            {
                // The customer file must exist on disk before ApplySecondSignature signs its
                // folder and builds the second card from customerFile.
                CreateCustomerInformationFile(Path.Combine(DocumentsFolder, byerFileDirectory));
                string[] results= ApplySecondSignature(cert, pin);
                if (results != null && results.Length > 0)
                    SetCustomerSignature(results[0]);
                return results;
            }
        }

        /// <summary>
        /// Этот метод подписывает документы в контейнере и возвращает имя файла с подписью ЭЦП
        /// Если при выполнении операции SIGNCONTAINER возникнет ошибка - сообщение о ней будет проброшено в исключении.
        /// </summary>
        public string[] ApplySignature(string documentsFolder, CertificateInfo cert, byte[] pin)
        {
            if (_remote == null)
                throw new Exception(Alnotor.LR.Get("Communication error with the EDO service"));

            string result = _remote.Invoke("signcontainer", new string[] { documentsFolder, cert.ToBase64(), Convert.ToBase64String(pin) });
            if (result != "OK")
            {
                // Reply handling, worked through: "OK" alone returns null; "OK|sig.p7s" splits
                // into two parts and returns ["sig.p7s"]; "ERR|text|code" has three parts and
                // throws "text"; any other reply throws with the whole string.
                string[] rxs = result.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                Log.Write("error executing SIGNCONTAINER");
                if (rxs.Length == 2 && rxs[0].ToUpper() == "OK")
                    return rxs.Where(member => member.ToUpper() != "OK").ToList().ToArray();
                else if (rxs.Length > 2)
                    throw new Exception(rxs[1]);
                else
                    throw new Exception(result);
            }
            return null;
        }
        /*Подписываем файл о покупателе, то есть добавляем вторую подпись*/
        private string[] ApplySecondSignature(CertificateInfo cert, byte[] pin)
        {
            string byerFileFullDirectory= Path.Combine(DocumentsFolder , byerFileDirectory);
            string[] applySignatureFile = ApplySignature(byerFileFullDirectory, cert, pin);

            CreateSecondCard(byerFileFullDirectory);

            // Passes the relative subfolder name, not the full path, as the meta entry's path; an
            // empty signature name is stored when the plugin returned none.
            UpdateMetaFile(byerFileDirectory, applySignatureFile != null && applySignatureFile.Length > 0 ? applySignatureFile[0] : "");
            return applySignatureFile;
        }

        /// <summary>
        /// Each field is converted with ToString, so a missing counterparty or agent field throws
        /// here, and the constructor wraps that error with its "creating an invoice" context.
        /// </summary>
        private void SaveCommonFields(Alnotor.Warehouse.Document doc)
        {
            Users.ReceiverId = doc.GetField("КонтрагентИд").ToString();
            Users.ReceiverName = doc.GetField("КонтрагентИмя").ToString();
            Users.ReceiverINN = doc.GetField("КонтрагентИНН").ToString();
            Users.ReceiverKPP = doc.GetField("КонтрагентКПП").ToString();

            Users.SenderId = doc.GetField("АгентИд").ToString();
            Users.SenderName = doc.GetField("АгентИмя").ToString();
            Users.SenderINN = doc.GetField("АгентИНН").ToString();
            Users.SenderKPP = doc.GetField("АгентКПП").ToString();

            IdEDO = "2AL";
            INNUL = "7704211201";
            NaimOrg = "ООО \"Такском\"";
            // Идентификатор получателя
            IdPol = Users.ReceiverId;
            // Идентификатор отправителя
            IdOtpr = Users.SenderId;
        }


        /// <summary>
        /// Empties the folder first so files from an earlier build do not remain, then writes the
        /// invoice, the card into the "Invoice" subfolder, and the meta file at the root.
        /// </summary>
        private void SaveSimpleContainer()
        {
            ClearDirectory(DocumentsFolder);
           
            FileInfo fi= new FileInfo(invoice.Save());
            // The date and time come from the saved invoice file's creation time; a file created
            // at 14:05:09 gives InvoiceFileTime "14.05.09".
            InvoiceFileDate = fi.CreationTime.ToString( "dd.MM.yyyy");
            InvoiceFileTime = fi.CreationTime.ToString("HH.mm.ss");
            cardFile.Save(Path.Combine(DocumentsFolder, "Invoice"));
            metaFile.Save(DocumentsFolder);
        }

        /// <summary>
        /// Recursively deletes files only; subdirectories are emptied but left in place, and a
        /// missing folder is ignored.
        /// </summary>
        private void ClearDirectory(string dirName)
        {
            if (Directory.Exists(dirName))
            {
                foreach (var d in Directory.EnumerateDirectories(dirName))
                {
                    ClearDirectory(d);
                }
                foreach(string file in Directory.EnumerateFiles(dirName))
                    File.Delete(file);
            }
        }
        /// <summary>
        /// Создаем файл счет-фактуру, на основе полученных параметров при создании класса TaxComEDO
        /// </summary>
        private void CreateInvoiceFromDocument()
        {
            invoice = new TaxComEDOInvoice(doc, this);
        }


        #region IFileContainer



        /// <summary>
        /// Resolution order: the document's attachments folder, then the root path given to the
        /// constructor, then an "EDO" folder under the configuration path.
        /// </summary>
        public string DocumentsFolder
        {
            get
            {
                if (doc != null)
                {
                    return doc.AttachmentsAbsoluteFolder;
                }
                else if (_rootFolder != null)
                {
                    return _rootFolder;
                }
                else
                {
                    return Path.Combine(PathConfiguration.DatabaseConfigurationPath, "EDO");
                }
            }
            // Assignments are ignored; the folder is always derived as described above.
            set
            {

            }
        }



        public string InvoiceFileTime
        {
            get;
            set;
        }

        public string InvoiceFileDate
        {
            get;
            set;
        }

        public object InvoiceFileNameNoExt
        {
            get
            {
                if (invoice!=null)
                {
                    return invoice.NameXMLNoEx;
                }
                else
                {
                    return "";
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// Base64 text of the first signature file, set by the first ApplySignature call; it stays
        /// null until then.
        /// </summary>
        public string InvoiceFileSignature
        {
            get;
            set;
        }

        public string DocumentDate
        {
            get
            {
                if (invoice != null)
                {
                    return invoice.DocumentDate;
                }
                else
                {
                    return "";
                }
            }
            set
            {
            }
        }

        public string DocumentNumber
        {
            get
            {
                if (invoice != null)
                {
                    return invoice.DocumentNumber;
                }
                else
                {
                    return "";
                }
            }
            set
            {
            }
        }

        // the invoice's date, as OperationDate gives it
        public string DealDate
        {
            get { return OperationDate; }
        }

        public string OperationDate
        {
            get
            {
                if (invoice != null)
                {
                    return invoice.DealDate;
                }
                else
                {
                    return "";
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// Reads the receiver id from the invoice's own Users, while CustomerName reads this
        /// container's Users.
        /// </summary>
        public string CustomerID
        {
            get
            {
                if (invoice != null)
                {
                    return invoice.Users.ReceiverId;
                }
                else
                {
                    return "";
                }
            }
        }

        public string SellerID
        {
            get
            {
                if (invoice != null)
                {
                    return invoice.Users.SenderId;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Chooses the branch in ApplySignature; it is set only after the first plugin call
        /// returns.
        /// </summary>
        public bool FirstSignatureDone { get; set ; } = false;



        /// <summary>
        /// The invoice check gates the result, so a container built without a document returns an
        /// empty string even if Users was filled.
        /// </summary>
        public string CustomerName
        {
            get
            {
                if (invoice != null)
                {
                    return Users.ReceiverName;
                }
                else
                {
                    return "";
                }
            }
        }

        public void AddDocumentFile(object doc)
        {
        }

        /// <summary>
        /// The card takes the invoice's users and identifiers, with a null card type, unlike the
        /// customer card.
        /// </summary>
        public void CreateCardFile()
        {
            cardFile = new EDOCard(invoice.Users, invoice.InternalId, invoice.ExternalIdentifier, null);
        }

        public void CreateMetaFile()
        {
            // Timestamp of meta creation in local time, with milliseconds, e.g. "2-digit" parts
            // joined as yyyy-MM-dd HH:mm:ss.fff.
            string documentDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            metaFile = new TaxComEDOMeta(invoice.NameXMLNoEx, invoice.InternalId, documentDate);
        }


        /// <summary>
        /// Adds the flag only when no "Signed" field exists, so repeated calls add no duplicate and
        /// leave an existing value unchanged.
        /// </summary>
        public void MarkDocAsSigned()
        {
            if (doc != null && doc.Fields.FindByFieldName("Signed") == null)
                doc.Fields.Add(new Alnotor.Warehouse.FieldValue("Signed", true));
        }

        public void MarkDocAsSent()
        {
            if (doc != null && doc.Fields.FindByFieldName("Sent") == null)
                doc.Fields.Add(new Alnotor.Warehouse.FieldValue("Sent", true));
        }

        /// <summary>
        /// Этот метод считывает сертификат из файла, полученного при распаковке контейнера
        /// </summary>
        public CertificateInfo ReadCertificate()
        {
            string certFilePath = Path.Combine(DocumentsFolder, "certificate.cer"); 
            CertificateInfo result = new CertificateInfo();
            if (File.Exists(certFilePath))
            {
                result.Certificate = File.ReadAllBytes(certFilePath);              
                return result;
            }
            else
            {
                throw new FileNotFoundException(Alnotor.LR.Get("The certificate file was not found in the container."));
            }
        }

        /// <summary>
        /// Replaces any earlier customerFile object and saves it into the given folder;
        /// CreateSecondCard and UpdateMetaFile read its id and name afterwards.
        /// </summary>
        public void CreateCustomerInformationFile(string byerFileDirectory)
        {
            customerFile = new TaxComEDOByerFile(this);
            customerFile.Save(byerFileDirectory);
        }



        /// <summary>
        /// Uses this container's Users with the customer file's id and name; customerFile must have
        /// been created first.
        /// </summary>
        public void CreateSecondCard(string byerFileDirectory)
        {
            secondCardFile = new EDOCard(this.Users, customerFile.theID, customerFile.NameXmlNoEx, "ExpInvoiceAndPrimaryAccountingDocumentCustomer");
            secondCardFile.Save(byerFileDirectory);
        }

        /// <summary>
        /// Stores the signature path returned by the plugin in the invoice entry and rewrites the
        /// meta file at once.
        /// </summary>
        public void SetInvoiceSignature(string signatureFileName)
        {
            metaFile.invoiceFile.MainImageSignature = signatureFileName;
            metaFile.Save(DocumentsFolder);
        }

        /// <summary>
        /// Replaces any existing customer entry with a new description that points at the
        /// subfolder, the customer XML file, "card.xml" and the signature; then saves.
        /// </summary>
        public void UpdateMetaFile(string byerFileDirectory, string signaturename)
        {
            metaFile.customerFile = new EDODocumentDescription();
            metaFile.customerFile.CommonPath = byerFileDirectory;
            metaFile.customerFile.MainImageSignature = signaturename;
            metaFile.customerFile.AdditionalDocId = customerFile.theID;
            metaFile.customerFile.MainImage = customerFile.NameXmlNoEx + ".xml";
            metaFile.customerFile.externalCard = "card.xml";
            metaFile.Save(DocumentsFolder);
        }

        /// <summary>
        /// Changes only the in-memory entry; the meta file is not saved again here, so the value
        /// written by UpdateMetaFile stays on disk until a later save.
        /// </summary>
        public void SetCustomerSignature(string v)
        {
            metaFile.customerFile.MainImageSignature = v;
        }
        #endregion

    }


    /// <summary>
    /// Информация о реквизитах руководителя организации или иного лица, уполномоченного подписывать счет-фактуру
    /// </summary>
    public class EDORabOrgPokPerson : EDOPerson
    {
        /// <summary>
        /// Reads the seller-side signer fields; the authority and status casts unbox, so those
        /// fields must hold boxed ints or an InvalidCastException is thrown.
        /// </summary>
        public EDORabOrgPokPerson(Document doc)
        {
            SignerLastName = doc.GetField("ПодписантФамилия").ToString();
            SignerFirstName = doc.GetField("ПодписантИмя").ToString();
            SignerMiddleName = IsNullOrEmptyDocField("ПодписантОтчество", doc) ? "" : doc.GetField("ПодписантОтчество").ToString();
            SignerPosition = doc.GetField("ПодписантДолжность").ToString();
            SignerAuthorityFoundation = IsNullOrEmptyDocField("ПодписантОснованиеПолномочий", doc) ? "" : doc.GetField("ПодписантОснованиеПолномочий").ToString();
            SignerAuthority = (int)doc.GetField("ПодписантПолномочия");
            SignerStatus = (int)doc.GetField("ПодписантСтатус");
        }


        /// <summary>
        /// Этот метод формирует XML сведений о лице, принявшем товар
        /// </summary>
        public override XElement GetXElement()
        {
            XElement result = new XElement("СвЛицПрин");

            XElement rabOrgPokElement = new XElement("РабОргПок",
                                                    new XAttribute("ОснПолн", "Должностные обязанности"),
                                                    new XAttribute("Должность", SignerPosition));


            // Unlike the base element, the middle name attribute is always written, as an empty
            // string when the field was blank.
            XElement rabOrgPokFIO = new XElement("ФИО",
                                                 new XAttribute("Отчество", SignerMiddleName),
                                                 new XAttribute("Имя", SignerFirstName),
                                                 new XAttribute("Фамилия", SignerLastName));

            rabOrgPokElement.Add(rabOrgPokFIO);
            result.Add(rabOrgPokElement);

            return result;
        }
    }

    /// <summary>
    /// Signer data for the "Подписант" element; URFaceINN and URName are not read from the document
    /// and must be assigned before GetXElement, since a null XAttribute value throws.
    /// </summary>
    public class EDOPerson
    {
        protected string SignerLastName;
        protected string SignerFirstName;
        protected string SignerMiddleName;
        protected string SignerPosition;
        protected string SignerAuthorityFoundation;
        protected int  SignerAuthority;
        protected int SignerStatus;

        public string URFaceINN;
        public string URName;

        public EDOPerson()
        {
        }
        /// <summary>
        /// Reads the seller-side "Подписант…" fields; only the middle name and authority foundation
        /// may be null or empty, and they become "".
        /// </summary>
        public EDOPerson(Document doc)
        {
            SignerLastName = doc.GetField("ПодписантФамилия").ToString();
            SignerFirstName = doc.GetField("ПодписантИмя").ToString();
            SignerMiddleName = IsNullOrEmptyDocField("ПодписантОтчество", doc) ? "" : doc.GetField("ПодписантОтчество").ToString();
            SignerPosition = doc.GetField("ПодписантДолжность").ToString();
            SignerAuthorityFoundation = IsNullOrEmptyDocField("ПодписантОснованиеПолномочий", doc) ? "" : doc.GetField("ПодписантОснованиеПолномочий").ToString();
            SignerAuthority = (int)doc.GetField("ПодписантПолномочия");
            SignerStatus = (int)doc.GetField("ПодписантСтатус");
        }

        /// <summary>
        /// Reads the customer-side "КлиентПодписант…" fields and records the current field name so
        /// a failure can be logged against it.
        /// </summary>
        public EDOPerson(Document doc, bool isTheCustomer)
        {
            string docField = "";
            try
            {
                docField = "КлиентПодписантФамилия";
                SignerLastName = doc.GetField(docField).ToString();


                docField = "КлиентПодписантИмя";
                SignerFirstName = doc.GetField(docField).ToString();


                docField = "КлиентПодписантОтчество";
                SignerMiddleName = IsNullOrEmptyDocField(docField, doc) ? "" : doc.GetField("КлиентПодписантОтчество").ToString();


                docField = "КлиентПодписантДолжность";
                SignerPosition = doc.GetField(docField).ToString();


                docField = "КлиентПодписантОснованиеПолномочий";
                SignerAuthorityFoundation = IsNullOrEmptyDocField(docField, doc) ? "" : doc.GetField("КлиентПодписантОснованиеПолномочий").ToString();


                docField = "КлиентПодписантПолномочия";
                SignerAuthority = (int)doc.GetField(docField);


                docField = "КлиентПодписантСтатус";
                SignerStatus = (int)doc.GetField(docField);
            }
            catch (Exception)
            {
                // The error is swallowed: fields after the failing one keep their defaults, null
                // strings and zero ints, and the object is still usable.
                Log.Write("error processing document field '" + docField + "' in EDO.PERSON constructor");
            }
        }

        /// <summary>
        /// Treats a null field and one whose text form is empty as the same case.
        /// </summary>
        protected bool IsNullOrEmptyDocField(string field, Document doc)
        {
            return doc.GetField(field) == null || doc.GetField(field).ToString() == "";
        }

        public virtual XElement GetXElement()
        {
            XElement result = new XElement("Подписант", new XAttribute("ОблПолн", SignerAuthority),
                                                        new XAttribute("Статус", SignerStatus));
            // Status 4 puts the document's foundation in ОснПолн; status 3 uses the fixed duties
            // text there and moves the foundation to ОснПолнОрг; any other status uses only the
            // fixed text.
            if (SignerStatus == 4)
            {
                result.SetAttributeValue("ОснПолн", SignerAuthorityFoundation);
            }
            else if (SignerStatus == 3)
            {
                result.SetAttributeValue("ОснПолн", "Должностные обязанности");
                result.SetAttributeValue("ОснПолнОрг", SignerAuthorityFoundation);
            }
            else
            {
                result.SetAttributeValue("ОснПолн", "Должностные обязанности");
            }


            // Groups the organisation's tax number, name and the signer's position, with the name
            // element nested inside.
            XElement ur= new XElement("ЮЛ", new XAttribute("ИННЮЛ", URFaceINN),
                                            new XAttribute("НаимОрг", URName),
                                            new XAttribute("Должн", SignerPosition));
            XElement fio = new XElement("ФИО",
                                        new XAttribute("Фамилия", SignerLastName),
                                        new XAttribute("Имя", SignerFirstName));
            // The middle name attribute is added only when present, so a blank middle name leaves
            // it out.
            if (!string.IsNullOrEmpty(SignerMiddleName))
            {
                fio.SetAttributeValue("Отчество", SignerMiddleName);
            }

            ur.Add(fio);
            result.Add(ur);
            return result;
        }


    }
}
