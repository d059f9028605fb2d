using System;
using System.Xml.Linq;
using System.Xml;
using System.Text;
using System.IO;

namespace Alnotor.Warehouse.EDO
{	
	/// <summary>
	/// Builds the buyer's signed acknowledgement XML for an invoice, and takes most field values
	/// from the parent.
	/// </summary>
	internal class TaxComEDOByerFile
	{
		private IEDOCommon parent;
		private const string prefix = "ON_SCHFDOPPOK";

		
		private const string FileVersion = "5.01"; //Версия формы

		private string IdFile
		{
			get { return prefix; }

		}

		private string IdPol
		{
			get { return parent.IdPol; } //Идентификатор организации, которой предназначается счет-фактура получателя
		}

		private string IdOtpr
		{
			get { return parent.IdOtpr; } //Идентификатор организации, отправившей информацию о покупке
		}

		private string IdEdo
		{
			get { return parent.IdEDO; }
		}

		private string INNUL
		{
			get { return parent.INNUL; } //Заполняется для организаций
		}

		private string NaimOrg
		{
			get { return parent.NaimOrg; } //заполняется для организаций
		}

		private string KND { get; set; }
		private string NaimEconSubSost { get; set; } //Наименование экономического субъекта – отправителя извещения
		private string Function { get; set; }

		/// <summary>
		/// Captured once at construction, so the time in the file is when the object was made, not
		/// when Save runs.
		/// </summary>
		private System.DateTime infPok = System.DateTime.Now;
		private string VremInfPok { get { return infPok.ToString("HH.mm.ss"); } }
		private string DataInfPok { get { return infPok.ToString("dd.MM.yyyy"); } }

		private string VremFileInfPR { get { return parent.InvoiceFileTime; } } //Время формирования файла счета-фактуры
		private string DateFileInfPR { get { return parent.InvoiceFileDate; } } //Дата формирования файла счета-фактуры
		private string IdFileInfPR { get { return string.Format("{0}", parent.InvoiceFileNameNoExt);} } //Идентификатор файла счета-фактуры отправителя файла. 
		private string EP { get { return parent.InvoiceFileSignature; } } //Цифровая подпись подписанта, в base64 
		private string DateSChFInfPR { get { return parent.DocumentDate; } } //Дата составления исходного документа
		private string NomSChFInfPR { get { return parent.DocumentNumber; } } //Номер исходного документа.
		private string NaimDocOprPr {get { return parent.GetDocNameFromFunction(this.Function); } } //"Наименование документа, определенное отправителем файла документа
		private string DatePrin  { get { return parent.OperationDate ; } } //Дата приемки товаров (работ, услуг, имущественных прав)	
		private string SodOper { get; set; } //Содержание операции
		private string KodItiga { get; set; } //Код итога приемки; «1» - путем сверки полученных товаров с товарными документами в полном соответствии

	public TaxComEDOByerFile(IEDOCommon theParent)
		{
		parent = theParent;
			KND = "1115126";

			NaimEconSubSost = theParent.CustomerName;

			Function = "СЧФДОП";

			SodOper = Alnotor.LR.Get("Accepted the goods without complaints");

			KodItiga = "1";
		}
		
		public string NameXmlNoEx
		{
			
			get 
			{ 
				// The file name is made from customer, seller, operation date and a per-instance
				// GUID. The same value is also the ИдФайл attribute.
				return "ON_SCHFDOPPOK_" + this.CustomerID + "_" + this.SellerID + "_" + DealDate + "_" + theID;
                }
		}
		/// <summary>
		/// Fixed per instance, so repeated saves of one object give the same name.
		/// </summary>
		private	string _theID = Guid.NewGuid().ToString();
        public string theID
		{
			get
			{
				return _theID;
			}
		}

		public string CustomerID
		{
			get { return parent.CustomerID; }
		}

		public string SellerID
		{
			get { return parent.SellerID; }
		}

		public string DealDate
		{
			get { return parent.OperationDate; }
		}

/// <summary>
/// Creates the folder if needed, otherwise deletes every file already in it, so the folder always
/// ends up holding only this one XML.
/// </summary>
public void Save(string byerFilePath)
{
	Java.IO.File byerFile = new Java.IO.File(byerFilePath);
				string exPath;
				if (!byerFile.IsDirectory)
					byerFile.Mkdirs();
				else
				{
					var listFiles = byerFile.ListFiles();

					foreach (Java.IO.File f in listFiles)
					{
						// Only plain files are removed. Delete fails on a non-empty subfolder and
						// its result is not checked.
						f.Delete();
					}
				}

				// The name is built from the same NameXmlNoEx as ИдФайл, so the file name and the
				// attribute always agree.
				exPath = System.IO.Path.Combine(byerFilePath, NameXmlNoEx) + ".xml";
				var byers = CreateXML();
				byers.Save(exPath);
			}

		private System.Xml.XmlDocument CreateXML()
		{
			System.Xml.Linq.XElement xFile = new System.Xml.Linq.XElement("Файл");
			xFile.Add(new System.Xml.Linq.XAttribute("ИдФайл", this.NameXmlNoEx));
			xFile.Add(new System.Xml.Linq.XAttribute("ВерсФорм", FileVersion));
		
			XElement ИнФПр = parent.getSVUchDocObr(); //Сведения об участниках электронного документооборота
			xFile.Add(ИнФПр);

			XElement ИФП = new XElement("ИнфПок");
			ИФП.Add(new XAttribute("КНД", this.KND));
			ИФП.Add(new XAttribute("ДатаИнфПок", DataInfPok));
			ИФП.Add(new XAttribute("ВремИнфПок", VremInfPok));
			ИФП.Add(new XAttribute("НаимЭконСубСост", NaimEconSubSost));
			xFile.Add(ИФП);


			XElement ИдИС = new XElement("ИдИнфПрод");
			ИдИС.Add(new XAttribute("ИдФайлИнфПр", IdFileInfPR));
			ИдИС.Add(new XAttribute("ДатаФайлИнфПр", DateFileInfPR)); //Дата формирования файла счета-фактуры
			ИдИС.Add(new XAttribute("ВремФайлИнфПр", VremFileInfPR)); //Время формирования файла счета-фактуры

			XElement СФПрод = new XElement("СодФХЖ4",
				new XAttribute("НаимДокОпрПр", NaimDocOprPr),
				new XAttribute("НомСчФИнфПр", NomSChFInfPR),
				new XAttribute("ДатаСчФИнфПр", DateSChFInfPR));

			XElement Прин = new XElement("СвПрин",
				new XAttribute("СодОпер", SodOper),
				new XAttribute("ДатаПрин", DatePrin));
				
			// Children are attached in the order they must appear: ИдИнфПрод, then СодФХЖ4, then
			// the signer.
			ИФП.Add(ИдИС);
			// The signature element goes after the three attributes have been set on ИдИнфПрод.
			ИдИС.Add(new XElement("ЭП", EP));

			ИФП.Add(СФПрод);
			СФПрод.Add(Прин);

			// Errors while filling the signer are logged and then passed on to the caller, so no
			// file is made with missing signer data.
			EDOPerson ИНС = null;
			try
			{
				ИНС = new EDOPerson(parent.Document, true);
				ИНС.URFaceINN = parent.Users.ReceiverINN;
				ИНС.URName = parent.Users.ReceiverName;
			}
			catch(Exception ex)
			{
				Alnotor.Log.Write($"Error assigning fields to signer: parent=({parent}) users={parent?.Users} inn={parent?.Users?.ReceiverINN}, recieverName= {parent?.Users?.ReceiverName}");
				Alnotor.Log.Write(ex);
				throw;
            }

			XElement xmlICT = ИНС.GetXElement();
			ИФП.Add(xmlICT);

			System.Xml.XmlDocument byer = new System.Xml.XmlDocument();

			using (System.Xml.XmlReader byerReader =  xFile.CreateReader())
				byer.Load(byerReader);


			// The declaration names windows-1251 only, while the actual encoding used depends on
			// how the caller saves the document.
			System.Xml.XmlDeclaration byerDeclaration = byer.CreateXmlDeclaration("1.0",
				Encoding.GetEncoding(1251).WebName, null);
			System.Xml.XmlElement byerElement = byer.DocumentElement;
			// The declaration is inserted before the root because loading from an XmlReader gives
			// a document without one.
			byer.InsertBefore(byerDeclaration, byerElement);
			return byer;
		}
	}
}
