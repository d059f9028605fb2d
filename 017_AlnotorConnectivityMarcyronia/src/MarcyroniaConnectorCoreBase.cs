/*
 * Holds the connection, contract and environment settings for a connector and turns loosely typed
 * InvokeArgs key/value bags into typed code orders and ISMP documents: aggregation,
 * disaggregation, reaggregation, remains and circulation-in. Each protected Create* method
 * allocates a fresh document and hands it to a private Fill* method. That filler first sets each
 * field from an instance setting such as INN, then overwrites it when the matching key is present
 * in the arguments. The settings are shared state read by every builder, so they need to be
 * assigned, or copied in with CopySettingsTo, before a builder runs. The service operations
 * themselves are abstract. GetConnectionId gathers registration fields and passes them on to the
 * virtual intGetConnectionId.
 */
using Alnotor.Collections;
using Alnotor.Connectivity.Marcyronia.DB;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using System.Linq;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using System.Xml.Serialization;
using RemainSend = Alnotor.Marcyronia.ISMP.ISMPModel.Documents.RemainSend;
using RemainSendProductsList = Alnotor.Marcyronia.ISMP.ISMPModel.Documents.RemainSendProductsList;
using RemainInfoSend = Alnotor.Marcyronia.General.GeneralModel.Documents.DocumentRemainsInfo;
using AggregationType = Alnotor.Marcyronia.General.GeneralModel.AggregationType;

namespace Alnotor.Connectivity.Marcyronia
{
	/// <summary>
	/// Implements IMarcyroniaConnectorCore only in part. Settings are plain properties, the service
	/// operations are abstract, and a few virtual members have default bodies that a subclass can
	/// replace.
	/// </summary>
	public abstract class MarcyroniaConnectorCoreBase : IMarcyroniaConnectorCore
	{
		/// <summary>
		/// Key names under which callers place values in an InvokeArgs. The builders below look
		/// values up by these exact strings, so changing a constant's text changes which entry is
		/// read.
		/// </summary>
		public const string REPORT_ID = "ReportId";
		public const string LIST_TO_DELETE = "List";
		public const string DATE_TO_DELETE = "Date";

		public const string FIELD_CIS_EMITTED = "Emitted";
		public const string FIELD_CIS_INTRODUCED = "Introduced";
		public const string FIELD_CIS_RETIRED = "Retired";

		public const string FIELD_DATE_FROM = "DateFrom";
		//Params for GTIN\CIS
		public const string FIELD_LABEL_TEMPLATE = "LabelTemplate";
		public const string FIELD_CONTACT_PERSON = "ContactPerson";
		public const string FIELD_CONTRACT_DATE = "ContractDate";
		public const string FIELD_CONTRACT_NUMBER = "ContractNumber";
		public const string FIELD_DELIVERY_ADDRESS = "DeliveryAddress";
		/// <summary>
		/// OMSId
		/// </summary>
		public const string FIELD_REGISTRAR_ID = "RegistrarId";
		public const string FIELD_PRODUCTS = "Products";
		public const string FIELD_AGGREGATION_UNITS = "AggregationUnits";

		public const string FIELD_GTIN = "GTIN";
		public const string FIELD_TNVED = "TNVED";
		public const string FIELD_EMISSION_TYPE = "EmissionType";
		public const string FIELD_COUNT = "Count";
		public const string FIELD_CIS_TYPE = "CISType";
		public const string FIELD_MARKING_TYPE = "MarkingType";
		public const string FIELD_REAGGREGATION_TYPE = "ReaggregationType";
		public const string FIELD_UITU = "Uitu";
		public const string FIELD_OWNER_INN = "OwnerInn";
		public const string FIELD_PRODUCER_INN = "ProducerInn";
		public const string FIELD_PARTICIPANT_INN = "ParticipantInn";
		public const string FIELD_PRODUCTION_TYPE = "ProductionType";
		public const string FIELD_PRODUCTION_DATE = "ProductionDate";
		public const string FIELD_DECLARATION_DATE = "DeclarationDate";
		public const string FIELD_DECLARATION_NUMBER = "DeclarationNumber";
		public const string FIELD_CUSTOMS_CODE = "CustomsCode";
		public const string FIELD_DECISION_CODE = "DecisionCode";
		public const string FIELD_CURRENCY = "Currency";
		public const string FIELD_VSD_NUMBER = "VsdNumber";
		public const string FIELD_CIS = "CIS";
		public const string FIELD_CERTIFICATE_DOCUMENT = "CertificateDocument";
		public const string FIELD_CERTIFICATE_DOCUMENT_NUMBER = "CertificateDocumentNumber";
		public const string FIELD_CERTIFICATE_DOCUMENT_DATE = "CertificateDocumentDate";
		public const string FIELD_TAXVAT = "TaxVat";
		public const string FIELD_GOODS_PRICE = "GoodsPrice";
		public const string FIELD_CUSTOM_VALUE_GOODS = "CustomValueGoods";
		public const string FIELD_ORDER_DOC_DAY_BEFORE = "OrderDocDayBefore";
		public const string FIELD_ORDER_DOC_COUNT = "OrderDocCount";
		public const string FIELD_CERT_THUMB = "CertThumb";
		public const string FIELD_REMAINS_AVAILIBLE = "RemainsAvailable";
		public const string FIELD_REMAINS_IMPORT = "RemainsImport";

		/// <summary>
		/// Сертификат для работ с ИСМП
		/// </summary>
		public virtual string ISMPCertificateThumb { get; set; }

		/// <summary>
		/// URL для шифрования и подписи документов
		/// </summary>
		public virtual string UriSignService { get; set; }

		/// <summary>
		/// Строка подключения к ИСМП
		/// </summary>
		public virtual string ISMPConnectionUrl { get; set; }

		/// <summary>
		/// Идентификатор доступа к серверу СУЗ
		/// </summary>
		public virtual string SUZClientToken { get; set; }

		/// <summary>
		/// Параметр таймаута ожидания запросов для эмиссии кодов DataMatrix
		/// </summary>
		public virtual int SUZEmissionRequestTimeout { get; set; }

		/// <summary>
		/// Строка подключения к СУЗ
		/// </summary>
		public virtual string SUZConnectionURL { get; set; }

		/// <summary>
		/// Backing field for ContractNumber. It starts with a preset literal, so an order built
		/// before any assignment still carries a contract number.
		/// </summary>
		private string _contractNumber = "б/н";

		/// <summary>
		/// Номер контракта
		/// </summary>
		public string ContractNumber
		{
			get { return _contractNumber; }
			set { _contractNumber = value; }
		}
		/// <summary>
		/// Дата контракта
		/// </summary>
		public DateTime? ContractDate { get; set; }

		/// <summary>
		/// Контактное лицо
		/// </summary>
		public string ContactPerson { get; set; }

		/// <summary>
		/// ИНН
		/// </summary>
		public string INN { get; set; }

		/// <summary>
		/// Значение OMS
		/// </summary>
		public string EmissionRegistrarId { get; set; }

		/// <summary>
		/// Идентификатор шаблона этикетки
		/// </summary>
		public string LabelTemplateId
		{
			// When no identifier, or an empty one, was assigned, the getter falls back to the
			// product group's default template. The fallback is computed on each read and never
			// stored, so it follows whatever ProductGroup holds at the time of the read.
			get
			{
				if (String.IsNullOrEmpty(_lableTemplateId))
					return ProductGroup.GetDEfaultTemplate();
				else
					return _lableTemplateId;
			}
			set { _lableTemplateId = value; }
		}

		private string _lableTemplateId;

		/// <summary>
		/// Адрес поставки
		/// </summary>
		public string DeliveryAddress { get; set; }

		/// <summary>
		/// Максимальное количество дней, за которое можно получить коды маркировки
		/// </summary>
		public int CISRequestOrderDocDayBeforeCount { get; set; }
		/// <summary>
		/// Максимальное количество заказов кодов маркировки
		/// </summary>
		public int CISRequestOrderDocBeforeCount { get; set; }

		/// <summary>
		/// Параметр управляет запросом в ИСМП. 
		/// Когда установлен в положение <c>истина</c>, будут перезаписываться выделенные кода маркировки. Положение <c>ложь</c> - коды создадуться к уже заказанному кол-ву
		/// </summary>
		public bool EmitOnlyRequestedCIS { get; set; }

		/// <summary>
		/// Товарная группа
		/// </summary>
		public virtual ProductGroup ProductGroup { get; set; }

		/// <summary>
		/// Адрес аутентификации СУЗ
		/// </summary>
		public virtual string SUZAuthConnectionURL { get; set; }

		/// <summary>
		/// Value stored by the SUZOmsId setter. The getter returns it only when the
		/// environment-specific identifier for the current IsSb mode is null or empty.
		/// </summary>
		string delayedSUZOMSId;
		/// <summary>
		/// Идентификатор СУЗ
		/// </summary>
		public virtual string SUZOmsId 
		{
			// Example: with IsSb true and SUZOmsIdDemo set to "d1", reads return "d1" even after
			// SUZOmsId = "x" was assigned. With IsSb false and SUZOmsIdProd unset, the same read
			// returns "x". The setter never changes the demo or prod properties.
			get
			{
				if (IsSb && !string.IsNullOrEmpty(SUZOmsIdDemo))
					return SUZOmsIdDemo;
				if (!IsSb && !string.IsNullOrEmpty(SUZOmsIdProd))
					return SUZOmsIdProd;
				return delayedSUZOMSId;
			}
			set { delayedSUZOMSId = value; }
		}

		string delayedSUZConnectionId;
		/// <summary>
		/// Идентификатор подключения СУЗ
		/// </summary>
		public virtual string SUZConnectionId
		{
			// Resolves the same way as SUZOmsId. The demo or prod connection identifier for the
			// current IsSb mode wins when it is non-empty; otherwise the value last assigned
			// through this property is returned.
			get
			{
				if (IsSb && !string.IsNullOrEmpty(SUZConnectionIdDemo))
					return SUZConnectionIdDemo;
				if (!IsSb && !string.IsNullOrEmpty(SUZConnectionIdProd))
					return SUZConnectionIdProd;
				return delayedSUZConnectionId;
			}
			set { delayedSUZConnectionId = value; }
		}

		/// <summary>
		/// Режим песочницы
		/// </summary>
		public bool IsSb { get; set; }

		/// <summary>
		/// Идентификатор СУЗ песочница
		/// </summary>
		public virtual string SUZOmsIdDemo { get; set; }

		/// <summary>
		/// Идентификатор подключения СУЗ песочница
		/// </summary>
		public virtual string SUZConnectionIdDemo { get; set; }

		/// <summary>
		/// Идентификатор СУЗ продуктив
		/// </summary>
		public virtual string SUZOmsIdProd { get; set; }

		/// <summary>
		/// Идентификатор подключения СУЗ продуктив
		/// </summary>
		public virtual string SUZConnectionIdProd { get; set; }

		/// <summary>
		/// Starts receive okdp codes for generate cis codes
		/// </summary>
		public virtual void StartEmissionProcess()
		{

		}

		/// <summary>
		/// Stop receive okdp codes for generate cis codes
		/// </summary>
		public virtual void StopEmissionProcess()
		{

		}

		/// <summary>
		/// These operations each take an InvokeArgs bag and have no body here; a subclass supplies
		/// every one of them.
		/// </summary>
		public abstract int CleanTails(InvokeArgs filter);

		public abstract int CleanTailsByDate(InvokeArgs invokeArgs);

		public abstract string ReportUtilisations(InvokeArgs list);

		public abstract Tuple<string, string> UtilisationReportState(InvokeArgs ReportId);

		public abstract RowCollection GetCISList(InvokeArgs filter);

		public abstract string RequestCIS(InvokeArgs req);

		public abstract string CirculationIN(InvokeArgs doc);

		public abstract string CirculationINImport(InvokeArgs doc);

		public abstract string CirculationINImportFTS(InvokeArgs doc);

		public abstract void CheckConnectionISMP(InvokeArgs invokeArgs);

		public abstract void CheckConnectionSUZ(InvokeArgs invokeArgs);

		public abstract string Aggregation(InvokeArgs invokeArgs);

		public abstract string Disaggregation(InvokeArgs invokeArgs);

		public abstract string Reaggregation(InvokeArgs invokeArgs);

		public abstract string RemainsInfoSend(InvokeArgs invokeArgs);

		public abstract string RemainsCirculationIn(InvokeArgs invokeArgs);

		public abstract RowCollection GetRemainsDocList(InvokeArgs invokeArgs);

		/// <summary>
		/// Copies settings one property at a time through the getters. The target therefore
		/// receives values as this instance resolves them, not the raw backing fields.
		/// </summary>
		public void CopySettingsTo(IMarcyroniaConnectorCore copyTo)
		{
			copyTo.ISMPConnectionUrl = ISMPConnectionUrl;
			copyTo.ISMPCertificateThumb = ISMPCertificateThumb;
			copyTo.SUZClientToken = SUZClientToken;
			// Read through the resolving getter. The target is given the demo or prod identifier
			// chosen by this instance's IsSb as a plain assigned value.
			copyTo.SUZOmsId = SUZOmsId;
			copyTo.SUZEmissionRequestTimeout = SUZEmissionRequestTimeout;
			copyTo.SUZConnectionURL = SUZConnectionURL;
			copyTo.ContractNumber = ContractNumber;
			copyTo.ContractDate = ContractDate;
			copyTo.ContactPerson = ContactPerson;
			copyTo.INN = INN;
			copyTo.EmissionRegistrarId = EmissionRegistrarId;
			// Read through the getter, so when no template was assigned here the target receives
			// the product group's default template as an explicit value.
			copyTo.LabelTemplateId = LabelTemplateId;
			copyTo.DeliveryAddress = DeliveryAddress;
			copyTo.CISRequestOrderDocBeforeCount = CISRequestOrderDocBeforeCount;
			copyTo.CISRequestOrderDocDayBeforeCount = CISRequestOrderDocDayBeforeCount;
			copyTo.EmitOnlyRequestedCIS = EmitOnlyRequestedCIS;
			copyTo.ProductGroup = ProductGroup;
			copyTo.SUZAuthConnectionURL = SUZAuthConnectionURL;
			// Resolved by this instance's IsSb in the same way as SUZOmsId above.
			copyTo.SUZConnectionId = SUZConnectionId;
		}

		/// <summary>
		/// Builds a code order. Each header field starts from the connector setting and is replaced
		/// only when the request carries its key. For example, a request holding only ContactPerson
		/// keeps this instance's ContractNumber and ContractDate.
		/// </summary>
		protected virtual CISOrderConnectorDocument CreateRequestDocument(InvokeArgs req)
		{
			CISOrderConnectorDocument reqDoc = new CISOrderConnectorDocument();

			reqDoc.ContactPerson = ContactPerson;
			if (req.Contains(FIELD_CONTACT_PERSON))
				reqDoc.ContactPerson = req.GetString(FIELD_CONTACT_PERSON);

			reqDoc.ContractDate = ContractDate;
			if (req.Contains(FIELD_CONTRACT_DATE))
				reqDoc.ContractDate = (DateTime)req[FIELD_CONTRACT_DATE];

			reqDoc.ContractNumber = ContractNumber;
			if (req.Contains(FIELD_CONTRACT_NUMBER))
				reqDoc.ContractNumber = req.GetString(FIELD_CONTRACT_NUMBER);

			// Set before the emission-type check so an absent key leaves PRODUCTION as the method.
			reqDoc.ReleaseMethodType = Alnotor.Marcyronia.General.GeneralModel.OrderReleaseMethodType.PRODUCTION;// by default
			if (req.Contains(FIELD_EMISSION_TYPE))
			{
				// A value that cannot be converted is logged and rethrown, so the order is not
				// built with the default method set above.
				try
				{
					reqDoc.ReleaseMethodType = (OrderReleaseMethodType)Alnotor.DataCollection.Convertion.Convert(
						req.GetString(FIELD_EMISSION_TYPE), typeof(OrderReleaseMethodType));
				}
				catch (Exception e)
				{
					Alnotor.Log.Write(LR.Get(string.Format("Невозможно сконвертировать параметр {0} - {1}",
						FIELD_EMISSION_TYPE, req.GetString(FIELD_EMISSION_TYPE))), e);
					throw;
				}

			}

			// This runs after the release method is settled, so ThrowIfRemains sees the requested
			// method. Leaving out RemainsImport is accepted for other methods but throws when
			// REMAINS was asked for.
			if (req.Contains(FIELD_REMAINS_IMPORT))
				reqDoc.RemainsImport = req.GetBool(FIELD_REMAINS_IMPORT);
			else
				ThrowIfRemains(reqDoc, FIELD_REMAINS_IMPORT);


			// The creation method is fixed here; no request key changes it.
			reqDoc.CreateMethodType = ProductionType.SELF_MADE;

			if (req.Contains(FIELD_PRODUCTS))
			{
				// A Products value of any other type is rejected with InvalidOperationException
				// before any conversion happens.
				RowCollection reqRows = req[FIELD_PRODUCTS] as RowCollection;
				if (reqRows == null)
					throw new InvalidOperationException("Поле Products должно быть типа RowCollection");
				reqDoc.Products = Convertor.Instance.ConvertFromRowCollection<CISOrderProduct>(reqRows);

				// The template key is read inside the loop but does not vary per product, so every
				// product in one order gets the same TemplateId.
				foreach (CISOrderProduct rDoc in reqDoc.Products)
				{
					try
					{
						// The request template is used when present; otherwise the instance template
						// must convert to an int. A conversion failure is logged by the catch.
						//if passed as a parameter then use the parameter value
						if (req.Contains(FIELD_LABEL_TEMPLATE))
							rDoc.TemplateId = req.GetInt(FIELD_LABEL_TEMPLATE);
						else
							rDoc.TemplateId = (int)Alnotor.DataCollection.Convertion.Convert(LabelTemplateId, typeof(int));

					}
					catch
					{
						// The catch only logs. The product keeps the TemplateId it had before the
						// failed assignment and the loop moves on, so a bad template does not stop
						// the order from being returned.
						Alnotor.Log.Write(LR.Get("Идентификатор шаблона TemplateId имеет неверный формат!"));
					}
				}
			}

			return reqDoc;
		}

		/// <summary>
		/// Guards a field that the REMAINS release method requires. For any other release method it
		/// returns without effect.
		/// </summary>
		static void ThrowIfRemains(CISOrderConnectorDocument reqDoc, string fieldName)
		{
			if (reqDoc.ReleaseMethodType == OrderReleaseMethodType.REMAINS)
				throw new InvalidOperationException(
					fieldName + " is mandatory in case when the release method REMAINS (residue marking) is chosen (since 01.03.2020).");
		}

		/// <summary>
		/// Each Create* builder allocates a new document and delegates all field setting to the
		/// matching private filler. Being virtual, a builder can be overridden to post-process or
		/// replace the document.
		/// </summary>
		protected virtual DocumentAggregation CreateAggregation(InvokeArgs invokeArgs)
		{
			DocumentAggregation doc = new DocumentAggregation();

			FillAggregationDocument(doc, invokeArgs);

			return doc;
		}

		protected virtual DocumentDisaggregation CreateDisaggregation(InvokeArgs invokeArgs)
		{
			DocumentDisaggregation doc = new DocumentDisaggregation();

			FillDisaggregationDocument(doc, invokeArgs);

			return doc;
		}

		protected virtual DocumentReaggregation CreateReaggregation(InvokeArgs invokeArgs)
		{
			DocumentReaggregation doc = new DocumentReaggregation();

			FillReaggregationDocument(doc, invokeArgs);

			return doc;
		}

		protected virtual RemainInfoSend CreateRemainsInfo(InvokeArgs invokeArgs)
		{
			RemainInfoSend doc = new RemainInfoSend();

			FillRemainInfoDocument(doc, invokeArgs);

			return doc;
		}

		protected virtual RemainSend CreateRemainsCirculationIn(InvokeArgs invokeArgs)
		{
			RemainSend doc = new RemainSend();

			FillRemainSendDocument(doc, invokeArgs);

			return doc;
		}

		protected virtual DocumentCirculationIn CreateCirculationIn(InvokeArgs invokeArgs)
		{
			DocumentCirculationIn doc = new DocumentCirculationIn();
			FillCirculationInDocument(doc, invokeArgs);
			return doc;
		}

		/// <summary>
		/// DocumentCirculationInImport is passed to the filler declared for DocumentCirculationIn,
		/// so it gets the same defaults and key handling as the plain circulation-in document.
		/// </summary>
		protected virtual DocumentCirculationInImport CreateCirculationInImport(InvokeArgs invokeArgs)
		{
			DocumentCirculationInImport doc = new DocumentCirculationInImport();
			FillCirculationInDocument(doc, invokeArgs);
			return doc;
		}

		/// <summary>
		/// The FTS variant has its own filler, which stores the declaration date as text and
		/// converts a different product type.
		/// </summary>
		protected virtual DocumentFTSCirculationIn CreateCirculationInImportFTS(InvokeArgs invokeArgs)
		{
			DocumentFTSCirculationIn doc = new DocumentFTSCirculationIn();
			FillCirculationInDocumentFTS(doc, invokeArgs);
			return doc;
		}

		#region Common Documents Filling

		/// <summary>
		/// ParticipantId defaults to INN. Each AggregationUnits row becomes one unit at the same
		/// index, so two rows give an array of length two in row order. The value under the key is
		/// expected to be a RowCollection.
		/// </summary>
		private void FillAggregationDocument(DocumentAggregation doc, InvokeArgs invokeArgs)
		{
			doc.ParticipantId = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.ParticipantId = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			if (invokeArgs.Contains(FIELD_AGGREGATION_UNITS))
			{
				RowCollection rows = invokeArgs[FIELD_AGGREGATION_UNITS] as RowCollection;
				doc.AggregationUnits = new AggregationUnit[rows.Count];

				int cnt = 0;
				foreach (Row row in rows)
				{
					AggregationUnit nodle = new AggregationUnit();
					// Every unit built here is typed AGGREGATION, regardless of row content.
					nodle.AggregationType = AggregationType.AGGREGATION;//For SNTINS in the kit
					nodle.UnitSerialNumber = row.GetField("UnitSerialNumber") as string;
					// A row without a Sntins column leaves the unit's Sntins unassigned. Otherwise
					// each nested row's Value becomes one entry, so three nested rows give a
					// three-element array, and a non-string Value becomes null through the as
					// cast.
					if (row.Contains("Sntins"))
					{
						RowCollection rowsSntins = row.GetField("Sntins") as RowCollection;
						nodle.Sntins = new string[rowsSntins.Count];
						for (int i = 0; i < rowsSntins.Count; i++)
						{
							nodle.Sntins[i] = rowsSntins[i].GetField("Value") as string;
						}
					}
					doc.AggregationUnits[cnt] = nodle;
					cnt++;
				}

			}
		}

		/// <summary>
		/// ParticipantINN defaults to INN. Each Products row yields one node that carries only its
		/// Uitu, kept in row order. A non-string Uitu cell becomes null.
		/// </summary>
		private void FillDisaggregationDocument(DocumentDisaggregation doc, InvokeArgs invokeArgs)
		{
			doc.ParticipantINN = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.ParticipantINN = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				doc.ProductsList = new DisaggregationNode[rows.Count];

				int cnt = 0;
				foreach (Row row in rows)
				{
					DisaggregationNode nodle = new DisaggregationNode();
					nodle.Uitu = row.GetField(FIELD_UITU) as string;
					doc.ProductsList[cnt] = nodle;
					cnt++;
				}

			}
		}

		private void FillReaggregationDocument(DocumentReaggregation doc, InvokeArgs invokeArgs)
		{
			doc.ParticipantINN = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.ParticipantINN = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			// The reaggregation type and the target Uitu are assigned only when their keys are
			// present; without them the document keeps whatever those members held. The type goes
			// through the shared enum converter from the raw argument value.
			if (invokeArgs.Contains(FIELD_REAGGREGATION_TYPE))
				doc.ReaggregationType = (ReaggregationType)Convertor.Instance.ConvertEnumFromRowVal(
						typeof(ReaggregationType), invokeArgs[FIELD_REAGGREGATION_TYPE]);

			if (invokeArgs.Contains(FIELD_UITU))
				doc.Uitu = invokeArgs[FIELD_UITU] as string;


			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				// Products rows map one-to-one to nodes. Here each row's UitUitu column is read,
				// not the Uitu column used by disaggregation.
				doc.UitUituList = new ReaggregationNode[rows.Count];

				int cnt = 0;
				foreach (Row row in rows)
				{
					ReaggregationNode nodle = new ReaggregationNode();
					nodle.UitUitu = row.GetField("UitUitu") as string;
					doc.UitUituList[cnt] = nodle;
					cnt++;
				}

			}
		}

		/// <summary>
		/// TradeParticipantInn defaults to INN. For each Products row the optional ProductGender
		/// and ReleaseMethod columns are converted only when the row has them. The four text
		/// columns are copied with as string, so a non-string value becomes null.
		/// </summary>
		private void FillRemainInfoDocument(RemainInfoSend doc, InvokeArgs invokeArgs)
		{
			doc.TradeParticipantInn = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				doc.Products = new RemainInfoSendProductsList[rows.Count];

				int cnt = 0;
				foreach (Row row in rows)
				{
					RemainInfoSendProductsList nodle = new RemainInfoSendProductsList();
					if(row.Contains("ProductGender"))
						nodle.ProductGender = (RamainGender)Convertor.Instance.ConvertEnumFromRowVal(
							typeof(RamainGender), row.GetField("ProductGender"));

					if (row.Contains("ReleaseMethod"))
						nodle.ReleaseMethod = (ReleaseMethod)Convertor.Instance.ConvertEnumFromRowVal(
							typeof(ReleaseMethod), row.GetField("ReleaseMethod"));

					nodle.TnvedCode = row.GetField("TnvedCode") as string;
					nodle.Brand = row.GetField("Brand") as string;
					nodle.Name = row.GetField("Name") as string;
					nodle.Model = row.GetField("Model") as string;
					doc.Products[cnt] = nodle;
					cnt++;
				}

			}
		}

		/// <summary>
		/// TradeParticipantInn defaults to INN. Each Products row becomes one entry whose ki comes
		/// from the Ki column.
		/// </summary>
		private void FillRemainSendDocument(RemainSend doc, InvokeArgs invokeArgs)
		{
			doc.TradeParticipantInn = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				doc.Products = new RemainSendProductsList[rows.Count];

				int cnt = 0;
				foreach (Row row in rows)
				{
					RemainSendProductsList nodle = new RemainSendProductsList();
					nodle.ki = row.GetField("Ki") as string;
					var kitu = row.GetField("KiTu") as string;
					// KiTu is assigned only when it is non-empty, so a null or empty cell leaves
					// kitu at whatever the new entry already held.
					if(!string.IsNullOrEmpty(kitu))
						nodle.kitu = kitu;
					doc.Products[cnt] = nodle;
					cnt++;
				}
			}
		}

		/// <summary>
		/// Fills the fields shared by the plain and import circulation-in documents. Optional keys
		/// are copied only when present, and the three INN fields and the production type fall back
		/// to defaults.
		/// </summary>
		private void FillCirculationInDocument(DocumentCirculationIn doc, InvokeArgs invokeArgs)
		{
			// MarkingType is explicitly set to null on every fill, whatever the arguments contain.
			doc.MarkingType = null;

			if (invokeArgs.Contains(FIELD_PRODUCTION_DATE))
				doc.ProductionDate = (DateTime)invokeArgs[FIELD_PRODUCTION_DATE];


			// Defaults to OWN_PRODUCTION. When the key is present, Enum.Parse is case-sensitive
			// and throws ArgumentException for text that matches no ProductionType member.
			doc.ProductionType = ProductionType.OWN_PRODUCTION;
			if (invokeArgs.Contains(FIELD_PRODUCTION_TYPE))
				doc.ProductionType = (ProductionType)Enum.Parse(typeof(ProductionType), invokeArgs.GetString(FIELD_PRODUCTION_TYPE));

			// Participant, producer and owner each fall back to INN independently. With only
			// OwnerInn given, ParticipantInn and ProducerInn stay equal to INN.
			doc.ParticipantInn = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.ParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			doc.ProducerInn = INN;
			if (invokeArgs.Contains(FIELD_PRODUCER_INN))
				doc.ProducerInn = invokeArgs.GetString(FIELD_PRODUCER_INN);

			doc.OwnerInn = INN;
			if (invokeArgs.Contains(FIELD_OWNER_INN))
				doc.OwnerInn = invokeArgs.GetString(FIELD_OWNER_INN);


			if (invokeArgs.Contains(FIELD_DECLARATION_DATE))
				doc.DeclarationDate = (DateTime)invokeArgs[FIELD_DECLARATION_DATE];

			if (invokeArgs.Contains(FIELD_DECLARATION_NUMBER))
				doc.DeclarationNumber = invokeArgs.GetString(FIELD_DECLARATION_NUMBER);

			if (invokeArgs.Contains(FIELD_CUSTOMS_CODE))
				doc.CustomsCode = invokeArgs.GetString(FIELD_CUSTOMS_CODE);

			// The code arrives as text, is parsed as an integer and is then cast to the enum.
			// int.Parse throws FormatException on non-numeric text, and the cast does not check
			// that the number is a defined member, so "10" becomes (CustomsDecisionCode)10.
			if (invokeArgs.Contains(FIELD_DECISION_CODE))
				doc.DecisionCode = (CustomsDecisionCode)int.Parse(invokeArgs.GetString(FIELD_DECISION_CODE));

			if (invokeArgs.Contains(FIELD_CURRENCY))
				doc.Currency = invokeArgs.GetString(FIELD_CURRENCY);

			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				// Products rows are converted as a whole into DocumentProduct objects by the
				// shared convertor, with no per-row handling here.
				doc.Products = Convertor.Instance.ConvertFromRowCollection<DocumentProduct>(rows);
			}
		}

		/// <summary>
		/// Fills the FTS circulation-in document. TradeParticipantInn defaults to INN, and the
		/// other fields are set only when their keys are present.
		/// </summary>
		private void FillCirculationInDocumentFTS(DocumentFTSCirculationIn doc, InvokeArgs invokeArgs)
		{
			doc.TradeParticipantInn = INN;
			if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
				doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);

			if (invokeArgs.Contains(FIELD_DECLARATION_DATE))
				doc.DeclarationDate = ((System.DateTime)invokeArgs[FIELD_DECLARATION_DATE]).ToString("dd.MM.yyyy");

			if (invokeArgs.Contains(FIELD_DECLARATION_NUMBER))
				doc.DeclarationNumber = invokeArgs.GetString(FIELD_DECLARATION_NUMBER);

			if (invokeArgs.Contains(FIELD_PRODUCTS))
			{
				RowCollection rows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
				// Rows are converted wholesale into the FTS product list type.
				doc.ProductsList = Convertor.Instance.ConvertFromRowCollection<Alnotor.Marcyronia.ISMP.ISMPModel.Documents.DocumentFTSCirculationInProductsList>(rows);
			}
		}

		#endregion

		/// <summary>
		/// Collects registration data from argument keys with dotted names into a
		/// RegistrationRequest. It then passes the request, the value from ReadRegId, the SUZ auth
		/// URL, the certificate thumbprint and the OMS value to intGetConnectionId and returns that
		/// method's response unchanged.
		/// </summary>
		public RegistrationResponce GetConnectionId(InvokeArgs invokeArgs)
		{
			// Obtained before the request is built; ReadRegId takes nothing from the arguments.
			string regId = ReadRegId();
			RegistrationRequest request = new RegistrationRequest
			{
				Address = invokeArgs.GetString("r.address"),
				AccessFrom = new InstallationDescription
				{
					ApplicantEmail = invokeArgs.GetString("r.acces.appemail"),
					ApplicantPhone = invokeArgs.GetString("r.acces.appphone"),
					Email = invokeArgs.GetString("r.acces.email"),
					Firstname = invokeArgs.GetString("r.acces.firstname"),
					LastName = invokeArgs.GetString("r.acces.lastname"),
					MiddleName = invokeArgs.GetString("r.acces.middlename"),
					Phone = invokeArgs.GetString("r.acces.phone"),
					Position = invokeArgs.GetString("r.acces.position"),
					IpDetails = new IPDetails
					{
						Ip = invokeArgs.GetString("r.acces.ip.ip"),
						Comment = invokeArgs.GetString("r.acces.ip.comment")
					}
				},
			};

			string urlSuzAuth = invokeArgs.GetString("urlSuzAuth");
			string certThmb = invokeArgs.GetString("cert.thumbprint");
			string oms = invokeArgs.GetString("oms");
			return intGetConnectionId(request, regId, urlSuzAuth, certThmb, oms);
		}

        /// <summary>
        /// Abstract; a subclass supplies the body and returns a single Row built from the
        /// arguments.
        /// </summary>
        public abstract Row GetDocumentStatusISMP(InvokeArgs invokeArgs);

        /// <summary>
        /// This base version ignores every argument and returns a new response whose OmsConnection
        /// is String.Empty. Being virtual, it can be overridden to perform the registration.
        /// </summary>
        public virtual RegistrationResponce intGetConnectionId(
		  RegistrationRequest request, string regID, string authUrl, string certThmb, string oms)
		{
			return new RegistrationResponce { OmsConnection = String.Empty };
		}


		string ReadRegId()
		{
			return "";
		}

		/// <summary>
		/// The default line-release bodies return a new InvokeResult built with true and do not
		/// read the arguments. Callers get that result until a subclass overrides them.
		/// </summary>
		public virtual Alnotor.Warehouse.InvokeResult ReleaseLines(Alnotor.Warehouse.InvokeArgs args)
		{
			return new Warehouse.InvokeResult(true);
		}

		public virtual Alnotor.Warehouse.InvokeResult ReleaseLine(Alnotor.Warehouse.InvokeArgs args)
		{
			return new Warehouse.InvokeResult(true);
		}

		/// <summary>
		/// The default returns String.Empty for any arguments; it is virtual, so a subclass can
		/// replace it.
		/// </summary>
		public virtual string UtilisationReportReceipts(InvokeArgs invokeArgs)
		{
			return String.Empty;
		}

        /// <summary>
        /// Abstract and returning nothing; a subclass supplies the body.
        /// </summary>
        public abstract void CheckSign(InvokeArgs invokeArgs);
    }
}
