/*
 * Turns request arguments into outgoing documents for a marking service and holds the connection
 * and contract settings used to build them. Derived connectors implement the abstract operations.
 * The base class supplies protected Create methods, each of which makes a new document and passes
 * it to a private Fill helper. Almost every filled value starts from a connection-level setting,
 * such as INN or ContactPerson, and is replaced by the request's value only when InvokeArgs
 * contains that key. GetConnectionId gathers registration details from fixed dotted keys and hands
 * them to an overridable hook.
 */
using Alnotor.Connectivity.Marcyronia.DB;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Implements IMarcyroniaConnectorCore only partly. Anything declared abstract here must be
    /// supplied by a derived connector, while the virtual members have working defaults that a
    /// connector may keep.
    /// </summary>
    public abstract class MarcyroniaConnectorCoreBase : IMarcyroniaConnectorCore
    {
        public const string LIST_TO_DELETE = "List";
        public const string DATE_TO_DELETE = "Date";

        public const string FIELD_CIS_EMITTED = "Emitted";
        public const string FIELD_CIS_INTRODUCED = "Introduced";
        public const string FIELD_CIS_RETIRED = "Retired";

        /// <summary>
        /// Keys looked up in InvokeArgs and in product rows. The builders below check each key with
        /// Contains before reading it, so a missing key leaves the default or connection-level
        /// value in place.
        /// </summary>
        public const string FIELD_DATE_FROM = "DateFrom";
        public const string FIELD_LABEL_TEMPLATE = "LabelTemplate";
        public const string FIELD_CONTACT_PERSON = "ContactPerson";
        public const string FIELD_CONTRACT_DATE = "ContractDate";
        public const string FIELD_CONTRACT_NUMBER = "ContractNumber";
        public const string FIELD_DELIVERY_ADDRESS = "DeliveryAddress";
        public const string FIELD_REGISTRAR_ID = "RegistrarId";
        public const string FIELD_PRODUCTS = "Products";
        /// <summary>
        /// The key is bound by nameof to the document property, so here it equals
        /// "AggregationUnits". Renaming that property also renames the key, and callers that still
        /// send the old name would then be ignored.
        /// </summary>
        public const string FIELD_AGGREGATION_UNITS = nameof(DocumentAggregation.AggregationUnits);
        public const string FIELD_GTIN = "GTIN";
        public const string FIELD_TNVED = "TNVED";
        public const string FIELD_EMISSION_TYPE = "EmissionType";
        public const string FIELD_COUNT = "Count";
        public const string FIELD_CIS_TYPE = "CISType";
        public const string FIELD_MARKING_TYPE = "MarkingType";
        /// <summary>
        /// Also derived by nameof, so the request key follows the ReaggregationType property name
        /// of DocumentReaggregation.
        /// </summary>
        public const string FIELD_REAGGREGATION_TYPE = nameof(DocumentReaggregation.ReaggregationType);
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
        /// A non-empty default contract number, so the property does not start as null. Whatever is
        /// assigned through ContractNumber replaces it, including null, and CreateRequestDocument
        /// falls back to it when a request carries no ContractNumber.
        /// </summary>
        private string _contractNumber = "б/н";

        #region LocalSettings

        /// <summary>
        /// The shown code never calls any of these abstract operations. Each derived connector
        /// supplies them and decides which Create method, if any, it uses to build the payload.
        /// </summary>
        public abstract int CleanTails(InvokeArgs filter);

        public abstract int CleanTailsByDate(InvokeArgs invokeArgs);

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

        public abstract void CheckSign(InvokeArgs invokeArgs);

        public abstract Row GetDocumentStatusISMP(InvokeArgs invokeArgs);

        /// <summary>
        /// These connection settings are virtual so that a derived connector can redirect where
        /// they are stored. The contract and participant settings further down are plain
        /// auto-properties.
        /// </summary>
        public virtual string ISMPCertificateThumb { get; set; }

        public virtual string UriSignService { get; set; }

        public virtual string ISMPConnectionUrl { get; set; }

        public virtual string SUZClientToken { get; set; }

        public virtual string SUZOmsId { get; set; }

        public virtual int SUZEmissionRequestTimeout { get; set; }

        public virtual string SUZConnectionURL { get; set; }

        /// <summary>
        /// Has an explicit backing field, unlike its neighbours, so that it can start from the
        /// default above rather than from null.
        /// </summary>
        public string ContractNumber
        {
            get => _contractNumber;
            set => _contractNumber = value;
        }

        public DateTime? ContractDate { get; set; }

        public string ContactPerson { get; set; }

        public string INN { get; set; }

        public string EmissionRegistrarId { get; set; }

        public string LabelTemplateId { get; set; }

        public string DeliveryAddress { get; set; }

        public int CISRequestOrderDocDayBeforeCount { get; set; }

        public int CISRequestOrderDocBeforeCount { get; set; }

        public bool EmitOnlyRequestedCIS { get; set; }

        /// <summary>
        /// Copied by CopySettingsTo along with the other settings. Nothing else in the shown code
        /// reads it.
        /// </summary>
        public virtual ProductGroup ProductGroup { get; set; }

        public virtual string SUZAuthConnectionURL { get; set; }

        public virtual string SUZConnectionId { get; set; }
        #endregion

        /// <summary>
        /// These are no-op hooks. A connector that has an emission process to start or stop
        /// overrides them.
        /// </summary>
        public virtual void StartEmissionProcess() { }
        public virtual void StopEmissionProcess() { }

        /// <summary>
        /// Writes this connector's connection and contract settings onto the target through its
        /// interface setters, overwriting the target's values even when the source values are null
        /// or zero. UriSignService is not among the copied properties, so the target keeps its own
        /// value for it.
        /// </summary>
        public void CopySettingsTo(IMarcyroniaConnectorCore copyTo)
        {
            copyTo.ISMPConnectionUrl = ISMPConnectionUrl;
            copyTo.ISMPCertificateThumb = ISMPCertificateThumb;
            copyTo.SUZClientToken = SUZClientToken;
            copyTo.SUZOmsId = SUZOmsId;
            copyTo.SUZEmissionRequestTimeout = SUZEmissionRequestTimeout;
            copyTo.SUZConnectionURL = SUZConnectionURL;
            copyTo.ContractNumber = ContractNumber;
            copyTo.ContractDate = ContractDate;
            copyTo.ContactPerson = ContactPerson;
            copyTo.INN = INN;
            copyTo.EmissionRegistrarId = EmissionRegistrarId;
            copyTo.LabelTemplateId = LabelTemplateId;
            copyTo.DeliveryAddress = DeliveryAddress;
            copyTo.CISRequestOrderDocBeforeCount = CISRequestOrderDocBeforeCount;
            copyTo.CISRequestOrderDocDayBeforeCount = CISRequestOrderDocDayBeforeCount;
            copyTo.EmitOnlyRequestedCIS = EmitOnlyRequestedCIS;
            copyTo.ProductGroup = ProductGroup;
            copyTo.SUZAuthConnectionURL = SUZAuthConnectionURL;
            copyTo.SUZConnectionId = SUZConnectionId;
        }

        /// <summary>
        /// Builds a CIS order. The order of steps matters: ReleaseMethodType must be settled before
        /// the remains checks, because ThrowIfRemains reads it. For example, if EmissionType
        /// converts to REMAINS__residue_marking and the request has RemainsAvailable but not
        /// RemainsImport, the method throws an InvalidOperationException that names RemainsImport.
        /// With the Main method, the same missing key is simply ignored.
        /// </summary>
        protected virtual CISOrderConnectorDocument CreateRequestDocument(InvokeArgs req)
        {
            CISOrderConnectorDocument reqDoc = new CISOrderConnectorDocument();
            //Значения из настроек подключения по умолчанию 
            reqDoc.ContactPerson = ContactPerson;
            //Переопределяем их указанными в запросе
            if (req.Contains(FIELD_CONTACT_PERSON))
            {
                reqDoc.ContactPerson = req.GetString(FIELD_CONTACT_PERSON);
            }
            reqDoc.ContractDate = ContractDate;
            if (req.Contains(FIELD_CONTRACT_DATE))
            {
                // This is a direct unboxing cast. A value that is not a boxed DateTime throws
                // InvalidCastException, and a null value throws NullReferenceException.
                reqDoc.ContractDate = (DateTime)req[FIELD_CONTRACT_DATE];
            }
            reqDoc.ContractNumber = ContractNumber;
            if (req.Contains(FIELD_CONTRACT_NUMBER))
            {
                reqDoc.ContractNumber = req.GetString(FIELD_CONTRACT_NUMBER);
            }
            //Тип выпуска
            reqDoc.ReleaseMethodType = OrderReleaseMethodType.Main;
            // When the key is absent, the Main value assigned just above is kept.
            if (req.Contains(FIELD_EMISSION_TYPE))
            {
                try
                {
                    reqDoc.ReleaseMethodType = (OrderReleaseMethodType)Alnotor.DataCollection.Convertion.Convert(req.GetString(FIELD_EMISSION_TYPE), typeof(OrderReleaseMethodType));
                }
                catch (Exception exclFormat)
                {
                    // A value that fails to convert is logged and rethrown, so the order is not
                    // built with the Main release method set above.
                    Log.Write(LR.Get($"Невозможно сконвертировать параметр {FIELD_EMISSION_TYPE} - {req.GetString(FIELD_EMISSION_TYPE)}"), exclFormat);
                    throw;
                }
            }

            //Остатки
            if (req.Contains(FIELD_REMAINS_AVAILIBLE))
            {
                // If the key is present, the request's flag is used whatever the release method
                // is. The check in the else branch only covers the case where the key is absent.
                reqDoc.RemainsAvailable = req.GetBool(FIELD_REMAINS_AVAILIBLE);

            }
            else
            {
                // When RemainsAvailable is absent, only the REMAINS release method makes this an
                // error. With any other method the document keeps its default RemainsAvailable.
                ThrowIfRemains(reqDoc, FIELD_REMAINS_AVAILIBLE);
            }

            if (req.Contains(FIELD_REMAINS_IMPORT))
            {
                reqDoc.RemainsImport = req.GetBool(FIELD_REMAINS_IMPORT);
            }
            else
            {
                ThrowIfRemains(reqDoc, FIELD_REMAINS_IMPORT);
            }

            //Способ создания
            reqDoc.CreateMethodType = ProductionType.Own_production;
            //Добавим сам продукт
            if (req.Contains(FIELD_PRODUCTS))
            {
                // The 'as' cast returns null both for a null value and for a value of another
                // type. Either case triggers the explicit exception before the converter is
                // reached.
                RowCollection rows = req[FIELD_PRODUCTS] as RowCollection;
                if (rows == null)
                    throw new InvalidOperationException($"Поле {FIELD_PRODUCTS} должно быть типа RowCollection");
                reqDoc.Products = Convertor.Instance.ConvertFromRowCollection<CISOrderProduct>(rows);
                // On a successful conversion, the template overwrites whatever TemplateId the row
                // conversion produced, so every product in the order gets the same template. The
                // value is converted again for each product, and the bare catch swallows any
                // exception. As a result, a bad template logs one message per product and never
                // stops the order from being returned.
                foreach (var product in reqDoc.Products)
                {
                    try
                    {
                        // The request's LabelTemplate is used when present; otherwise the
                        // connection-level LabelTemplateId is converted. If the used value fails
                        // to convert, that product keeps its default TemplateId.
                        if (req.Contains(FIELD_LABEL_TEMPLATE))
                        {
                            product.TemplateId = req.GetInt(FIELD_LABEL_TEMPLATE);
                        }
                        else
                        {
                            product.TemplateId = (int)DataCollection.Convertion.Convert(LabelTemplateId, typeof(int));
                        }
                    }
                    catch
                    {
                        Log.Write(LR.Get("Идентификатор шаблона TemplateId имеет неверный формат!"));
                    }
                }
            }
            return reqDoc;

        }

        /// <summary>
        /// Throws only for REMAINS__residue_marking and does nothing for any other release method.
        /// It is called only when the named field is missing from the request.
        /// </summary>
        private static void ThrowIfRemains(CISOrderConnectorDocument reqDoc, string fieldName)
        {
            if (reqDoc.ReleaseMethodType == OrderReleaseMethodType.REMAINS__residue_marking)
            {
                var ex = new InvalidOperationException(fieldName + " is mandatory in case when the release method REMAINS (residue marking) is chosen (since 01.03.2020).");
                throw ex;
            }
        }

        /// <summary>
        /// Every Create method follows the same pattern: make a new document, fill it, return it.
        /// They are virtual so that a connector can replace how documents are built. The Fill
        /// helpers are private, however, so an override cannot reuse them and must fill the
        /// document itself.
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
        /// FillCirculationInDocument takes a DocumentCirculationIn, so this call only compiles
        /// because DocumentCirculationInImport is assignable to it. Only the base-type fields are
        /// filled, and any import-specific members keep their defaults.
        /// </summary>
        protected virtual DocumentCirculationInImport CreateCirculationInImport(InvokeArgs invokeArgs)
        {
            DocumentCirculationInImport doc = new DocumentCirculationInImport();
            FillCirculationInDocument(doc, invokeArgs);
            return doc;
        }
        /// <summary>
        /// The FTS document uses its own filler, which sets a different and smaller set of fields
        /// than the other circulation documents.
        /// </summary>
        protected virtual DocumentFTSCirculationIn CreateCirculationInImportFTS(InvokeArgs invokeArgs)
        {
            DocumentFTSCirculationIn doc = new DocumentFTSCirculationIn();
            FillCirculationInDocumentFTS(doc, invokeArgs);
            return doc;
        }

        /// <summary>
        /// ParticipantId defaults to the connection INN. Every unit is built with
        /// AggregationType.SET, whatever the request row contains. For example, two unit rows where
        /// the first has a three-row Sntins collection give an AggregationUnits array of length 2,
        /// with Sntins of length 3 on the first unit and null on the second. If the key holds
        /// something other than a RowCollection, the 'as' cast returns null and reading Count
        /// throws NullReferenceException.
        /// </summary>
        private void FillAggregationDocument(DocumentAggregation doc, InvokeArgs invokeArgs)
        {
            doc.ParticipantId = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.ParticipantId = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_AGGREGATION_UNITS))
            {
                RowCollection aggregationUnits = invokeArgs[FIELD_AGGREGATION_UNITS] as RowCollection;
                // The array is sized from Count and then filled by a separate running index,
                // because foreach over the rows gives no position.
                doc.AggregationUnits = new AggregationUnit[aggregationUnits.Count];
                int index = 0;

                foreach (Row unit in aggregationUnits)
                {
                    var docUnit = new AggregationUnit();
                    docUnit.AggregationType = AggregationType.SET;
                    docUnit.UnitSerialNumber = unit.GetField("UnitSerialNumber") as string;
                    if (unit.Contains("Sntins"))
                    {
                        RowCollection sisList = unit["Sntins"] as RowCollection;
                        docUnit.Sntins = new string[sisList.Count];
                        for (int i = 0; i < sisList.Count; i++)
                        {
                            // Each serial is read from the nested row's "Value" column. A value
                            // that is not a string becomes null in the array.
                            docUnit.Sntins[i] = sisList[i]["Value"] as string;
                        }

                    }
                    doc.AggregationUnits[index] = docUnit;
                    index++;
                }
            }
        }

        /// <summary>
        /// Each product row contributes only its Uitu column, and any other columns are ignored.
        /// ProductsList stays unset when the request has no Products key.
        /// </summary>
        private void FillDisaggregationDocument(DocumentDisaggregation doc, InvokeArgs invokeArgs)
        {
            doc.ParticipantINN = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.ParticipantINN = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection aggregationUnits = invokeArgs[FIELD_PRODUCTS] as RowCollection;

                doc.ProductsList = new DisaggregationNode[aggregationUnits.Count];
                int index = 0;
                foreach (Row unit in aggregationUnits)
                {
                    var docUnit = new DisaggregationNode();
                    docUnit.Uitu = unit[FIELD_UITU] as string;

                    doc.ProductsList[index] = docUnit;
                    index++;
                }
            }


        }

        /// <summary>
        /// Fills three independent parts: the reaggregation type, the top-level Uitu and a list
        /// with one UitUitu per product row. Any part whose key is absent keeps its default.
        /// </summary>
        private void FillReaggregationDocument(DocumentReaggregation doc, InvokeArgs invokeArgs)
        {
            doc.ParticipantINN = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.ParticipantINN = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_REAGGREGATION_TYPE))
            {
                // The raw request value goes to ConvertEnumFromRowVal, and the result is then cast
                // to ReaggregationType.
                doc.ReaggregationType = (ReaggregationType)Convertor.Instance.ConvertEnumFromRowVal(typeof(ReaggregationType), invokeArgs[FIELD_REAGGREGATION_TYPE]);
            }
            if (invokeArgs.Contains(FIELD_UITU))
            {
                doc.Uitu = invokeArgs[FIELD_UITU] as string;
            }
            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection aggregationUnits = invokeArgs[FIELD_PRODUCTS] as RowCollection;

                doc.UitUituList = new ReaggregationNode[aggregationUnits.Count];
                int index = 0;
                foreach (Row unit in aggregationUnits)
                {
                    var docUnit = new ReaggregationNode();
                    docUnit.UitUitu = unit["UitUitu"] as string;
                    doc.UitUituList[index] = docUnit;
                    index++;
                }
            }


        }

        /// <summary>
        /// The gender and release-method enums are set only when the row has those columns. The
        /// four text columns are always assigned, and any value that is not a string becomes null.
        /// </summary>
        private void FillRemainInfoDocument(RemainInfoSend doc, InvokeArgs invokeArgs)
        {
            doc.TradeParticipantInn = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection productsList = invokeArgs[FIELD_PRODUCTS] as RowCollection;
                doc.Products = new RemainInfoSendProductsList[productsList.Count];
                int index = 0;
                foreach (Row unit in productsList)
                {
                    var docUnit = new RemainInfoSendProductsList();
                    if (unit.Contains("ProductGender"))
                    {
                        docUnit.ProductGender = (RamainGender)Convertor.Instance.ConvertEnumFromRowVal(typeof(RamainGender), unit["ProductGender"]);
                    }
                    if (unit.Contains("ReleaseMethod"))
                    {
                        docUnit.ReleaseMethod = (ReleaseMethod)Convertor.Instance.ConvertEnumFromRowVal(typeof(ReleaseMethod), unit["ReleaseMethod"]);
                    }
                    docUnit.TnvedCode = unit["TnvedCode"] as string;
                    docUnit.Brand = unit["Brand"] as string;
                    docUnit.Name = unit["Name"] as string;
                    docUnit.Model = unit["Model"] as string;

                    doc.Products[index] = docUnit;
                    index++;
                }
            }
        }

        /// <summary>
        /// ki is always assigned, even as null. kitu is assigned only when the row gives a
        /// non-empty string, so an empty KiTu leaves kitu at its default rather than an empty
        /// string.
        /// </summary>
        private void FillRemainSendDocument(RemainSend doc, InvokeArgs invokeArgs)
        {
            doc.TradeParticipantInn = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection productsList = invokeArgs[FIELD_PRODUCTS] as RowCollection;
                doc.Products = new RemainSendProductsList[productsList.Count];
                int index = 0;
                foreach (Row unit in productsList)
                {
                    var docUnit = new RemainSendProductsList();
                    docUnit.ki = unit["Ki"] as string;
                    var kitu = unit["KiTu"] as string;
                    if (!string.IsNullOrEmpty(kitu))
                    {
                        docUnit.kitu = kitu;
                    }

                    doc.Products[index] = docUnit;
                    index++;
                }
            }
        }

        /// <summary>
        /// Clears MarkingType on every call, so a document passed in always leaves with it null.
        /// Participant, producer and owner INN each start from the same connection INN and can be
        /// overridden separately. For example, a request with only OwnerInn changes the owner and
        /// leaves the other two at the connection INN.
        /// </summary>
        private void FillCirculationInDocument(DocumentCirculationIn doc, InvokeArgs invokeArgs)
        {
            doc.MarkingType = null;
            if (invokeArgs.Contains(FIELD_PRODUCTION_DATE))
            {
                doc.ProductionDate = (DateTime)invokeArgs[FIELD_PRODUCTION_DATE];
            }
            doc.ProductionType = ProductionType.Import;
            if (invokeArgs.Contains(FIELD_PRODUCTION_TYPE))
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for an unknown name.
                // It also accepts a numeric string, even one that matches no defined member.
                doc.ProductionType = (ProductionType)Enum.Parse(typeof(ProductionType), invokeArgs.GetString(FIELD_PRODUCTION_TYPE));
            }

            doc.ParticipantInn = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.ParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            doc.ProducerInn = INN;
            if (invokeArgs.Contains(FIELD_PRODUCER_INN))
            {
                doc.ProducerInn = invokeArgs.GetString(FIELD_PRODUCER_INN);
            }
            doc.OwnerInn = INN;
            if (invokeArgs.Contains(FIELD_OWNER_INN))
            {
                doc.OwnerInn = invokeArgs.GetString(FIELD_OWNER_INN);
            }

            if (invokeArgs.Contains(FIELD_DECLARATION_DATE))
            {
                doc.DeclarationDate = (DateTime)invokeArgs[FIELD_DECLARATION_DATE];
            }
            if (invokeArgs.Contains(FIELD_DECLARATION_NUMBER))
            {
                doc.DeclarationNumber = invokeArgs.GetString(FIELD_DECLARATION_NUMBER);
            }
            if (invokeArgs.Contains(FIELD_CUSTOMS_CODE))
            {
                doc.CustomsCode = invokeArgs.GetString(FIELD_CUSTOMS_CODE);
            }
            if (invokeArgs.Contains(FIELD_DECISION_CODE))
            {
                // The value is read as a string and parsed as an int, so a value of "10" becomes
                // (CustomsDecisionCode?)10. Text that is not numeric throws FormatException.
                doc.DecisionCode = (CustomsDecisionCode?)int.Parse(invokeArgs.GetString(FIELD_DECISION_CODE));
            }
            if (invokeArgs.Contains(FIELD_CURRENCY))
            {
                doc.Currency = invokeArgs.GetString(FIELD_CURRENCY);
            }

            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection listRows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
                // All product rows are converted in one call instead of being mapped field by
                // field like the aggregation units.
                doc.Products = Convertor.Instance.ConvertFromRowCollection<DocumentProduct>(listRows);
            }
        }
        /// <summary>
        /// Uses TradeParticipantInn rather than ParticipantInn and needs no production or customs
        /// fields.
        /// </summary>
        private void FillCirculationInDocumentFTS(DocumentFTSCirculationIn doc, InvokeArgs invokeArgs)
        {
            doc.TradeParticipantInn = INN;
            if (invokeArgs.Contains(FIELD_PARTICIPANT_INN))
            {
                doc.TradeParticipantInn = invokeArgs.GetString(FIELD_PARTICIPANT_INN);
            }
            if (invokeArgs.Contains(FIELD_DECLARATION_DATE))
            {
                // The date is stored as text. The dots in "dd.MM.yyyy" are literal characters, so
                // the result is always two-digit day, two-digit month and four-digit year
                // separated by dots.
                doc.DeclarationDate = ((DateTime)invokeArgs[FIELD_DECLARATION_DATE]).ToString("dd.MM.yyyy");
            }
            if (invokeArgs.Contains(FIELD_DECLARATION_NUMBER))
            {
                doc.DeclarationNumber = invokeArgs.GetString(FIELD_DECLARATION_NUMBER);
            }
            if (invokeArgs.Contains(FIELD_PRODUCTS))
            {
                RowCollection listRows = invokeArgs[FIELD_PRODUCTS] as RowCollection;
                doc.ProductsList = Convertor.Instance.ConvertFromRowCollection<DocumentFTSCirculationInProductsList>(listRows);
            }
        }

        /// <summary>
        /// Reads the registration details from fixed dotted keys (such as "r.acces.email") and
        /// passes them, together with the auth URL, certificate thumbprint and oms value, to
        /// intGetConnectionId. The regID comes from ReadRegId and is passed on unchanged.
        /// </summary>
        public RegistrationResponce GetConnectionId(InvokeArgs invokeArgs)
        {
            var regID = ReadRegId();

            var request = new RegistrationRequest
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
                        Comment = invokeArgs.GetString("r.acces.ip.comment"),
                    }
                }
            };
            var authUrl = invokeArgs.GetString("urlSuzAuth");
            var certThmb = invokeArgs.GetString("cert.thumbprint");
            var oms = invokeArgs.GetString("oms");

            return intGetConnectionId(request, regID, authUrl, certThmb, oms);
        }


        /// <summary>
        /// In this base class the arguments are ignored, and a new response is returned with
        /// OmsConnection set to string.Empty rather than left null. A connector that actually
        /// registers overrides this method.
        /// </summary>
        public virtual RegistrationResponce intGetConnectionId(RegistrationRequest request, string regID, string authUrl, string certThmb, string oms)
        {
            var resp = new RegistrationResponce { OmsConnection = string.Empty };
            return resp;
        }

        /// <summary>
        /// This method is private and not virtual, so a derived connector cannot change the regID
        /// that GetConnectionId passes on.
        /// </summary>
        string ReadRegId()
        {
            return "";
        }

        /// <summary>
        /// Returns a result constructed with true without reading args. A connector with real line
        /// handling overrides this method and ReleaseLine below.
        /// </summary>
        public virtual InvokeResult ReleaseLines(InvokeArgs args)
        {
            return new InvokeResult(true);
        }

        public virtual InvokeResult ReleaseLine(InvokeArgs args)
        {
            return new InvokeResult(true);
        }
    }
}
