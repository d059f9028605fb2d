using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.General.GeneralModel.EmissionRegistrar;
using Alnotor.Marcyronia.General.GeneralModel.GS1Product;
using Alnotor.Marcyronia.General.GeneralModel.TNVED;
using Alnotor.Marcyronia.ISMP;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.Security;
using Alnotor.Marcyronia.ISMP.Security.SignService;
using I = Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using SUZ = Alnotor.Marcyronia.SUZModelV2;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// The marking connector's service (IGeneralService, written from its callers in MarcyroniaConnectorCore and
    /// SUZEmissionService): the connector's general model goes to the True API client (078's ISMPService) and the
    /// code-emission orders to the SUZ client (078's SUZServiceV2, whose pool calls take the general SUZPoolStatus);
    /// the models are carried across by their JSON names (ISMPModelConvertor).
    /// </summary>
    public class ISMPGeneralService : IGeneralService
    {
        private readonly ISMPService _ismp = new ISMPService();
        private readonly SUZServiceV2 _suz = new SUZServiceV2();

        public string ISMPCertificateThumb { get { return _ismp.CertificateThumb; } set { _ismp.CertificateThumb = value; } }
        public string ISMPConnectionUrl { get { return _ismp.BaseUrl; } set { _ismp.BaseUrl = value; } }
        public string SUZCertificateThumb { get { return _suz.CertificateThumb; } set { _suz.CertificateThumb = value; } }
        public string SUZClientToken { get { return _suz.ClientToken; } set { _suz.ClientToken = value; } }
        public string SUZOmsId { get; set; }
        public string SUZConnectionURL { get { return _suz.Url; } set { _suz.Url = value; } }
        public string SUZAuthConnectionURL { get { return _suz.AuthUrl; } set { _suz.AuthUrl = value; } }
        public string SUZConnectionId { get { return _suz.ConnectionId; } set { _suz.ConnectionId = value; } }

        public ProductGroup ProductGroup
        {
            get { return _ismp.DefaultPG; }
            set { _ismp.DefaultPG = value; _suz.ProductGroup = value.ToString(); }
        }

        /// <summary>
        /// The address of an outside signing service: both services sign through the client 078's SecurityClientBuilder
        /// makes for it ("Renvitix|" + address: the signing server's; else the extension service's). With none they
        /// sign with the certificate store's signer.
        /// </summary>
        public string UriSignService { get; private set; }

        public void SetUriSignService(string uri)
        {
            UriSignService = uri;
            _ismp.SignService = _suz.SignService = string.IsNullOrEmpty(uri) ? new ISMPCryptoAPISecurity() : SecurityClientBuilder.Create(uri);
        }

        public void CheckConnection()
        {
            _ismp.AuthRequestRandomData();
        }

        public void CheckSUZConnection(int timeout)
        {
            _suz.CheckConnection(timeout, true);
        }

        public void CheckSign(string certificateThumb)
        {
            _ismp.SignService.SignAuthData(Guid.NewGuid().ToString(), certificateThumb);
        }

        /// <summary>
        /// Registers this installation with SUZ under the registration key and returns its connection (OMS
        /// connection id) or the rejection.
        /// </summary>
        public RegistrationResponce GetConnectionId(RegistrationRequest request, string regID)
        {
            var uri = new Uri(SUZAuthConnectionURL.TrimEnd('/') + "/api/v2/integration/connection?omsId=" + Uri.EscapeDataString(SUZOmsId ?? ""));
            var headers = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("X-RegistrationKey", regID) };
            return RESTInvokeHelper.Instance.Invoke<RegistrationResponce>(uri, headers, "POST", request);
        }


        public void RequestCIS(CISOrderDocument document)
        {
            var order = Convert<SUZ.Order.Order, CISOrderDocument>(document);
            document.OrderId = _suz.SendOrder(order).OrderId;
        }

        /// <summary>
        /// The pool of each ordered GTIN as SUZ v2 reports it (by order and GTIN).
        /// </summary>
        public IList<SUZPoolStatus> UpdateCISOrderStatus(IList<CISOrderDocument> docs)
        {
            var result = new List<SUZPoolStatus>();
            foreach (var doc in docs)
            {
                foreach (var product in doc.Products)
                {
                    var status = _suz.GetICArrayStatus(doc.OrderId, product.GTIN);
                    result.Add(new SUZPoolStatus
                    {
                        OrderId = doc.OrderId, GTIN = product.GTIN, TotalCount = status.Quantity, LeftCount = status.Left,
                        Status = status.Status.ToString(), RejectionReason = status.RejectionReason
                    });
                }
            }
            return result;
        }

        public IList<CISOrderDocument> DownloadCISOrdersInfo()
        {
            throw new NotSupportedException("DownloadCISOrdersInfo");
        }

        public IList<GS1Product> GetGS1ProductList(long offset, long limit)
        {
            return ConvertList<GS1Product, I.GS1Product.GS1Product>(_ismp.GetGS1ProductList(offset, limit));
        }

        public long GetGS1ProductListCount()
        {
            return _ismp.GetGS1ProductListCount();
        }

        public IList<EmissionRegistrar> GetRegistrarList()
        {
            return ConvertList<EmissionRegistrar, I.EmissionRegistrar.EmissionRegistrar>(_ismp.GetRegistrarList());
        }

        public IList<TNVEDInfo> GetTNVedList(string prefixArray, long offset, long limit)
        {
            return ConvertList<TNVEDInfo, I.TNVED.TNVEDInfo>(_ismp.GetTNVedList(prefixArray, offset, limit));
        }

        public long GetTNVedListCount(string prefixArray)
        {
            return _ismp.GetTNVedListCount(prefixArray);
        }

        public IList<SUZPoolStatus> GetCISEmissionInfoList(int days, int maxDocCount)
        {
            throw new NotSupportedException("GetCISEmissionInfoList");
        }

        public IList<SUZPoolStatus> GetCISEmissionInfoList(IList<CISOrderDocument> documents)
        {
            return UpdateCISOrderStatus(documents);
        }

        public IList<DocumentBase> GetDocumentList(DocumentListRequest docListRequest)
        {
            var request = Convert<I.Documents.DocumentListRequest, DocumentListRequest>(docListRequest);
            return _ismp.GetDocumentList(request).Select(ToGeneral).ToList();
        }

        public DocumentBase GetDocument(string documentId)
        {
            return ToGeneral(_ismp.GetDocument(documentId));
        }

        /// <summary>
        /// A remains document comes back as the general model's DocumentRemainsInfo, with its products.
        /// </summary>
        private static DocumentBase ToGeneral(I.Documents.DocumentRespond doc)
        {
            if (doc != null && doc.DocumentType.ToString() == Alnotor.Marcyronia.General.GeneralModel.DocumentType.OST_DESCRIPTION.ToString())
                return Convert<DocumentRemainsInfo, I.Documents.DocumentRespond>(doc);
            return Convert<DocumentBase, I.Documents.DocumentRespond>(doc);
        }

        public string SendDocument(DocumentCirculationIn doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentCirculationIn, DocumentCirculationIn>(doc)); }
        public string SendDocument(DocumentFTSCirculationIn doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentFTSCirculationIn, DocumentFTSCirculationIn>(doc)); }
        public string SendDocument(DocumentCirculationInImport doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentCirculationInImport, DocumentCirculationInImport>(doc)); }
        public string SendDocument(DocumentShipment doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentShipment, DocumentShipment>(doc)); }
        public string SendDocument(DocumentAccept doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentAccept, DocumentAccept>(doc)); }
        public string SendDocument(DocumentAggregation doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentAggregation, DocumentAggregation>(doc)); }
        public string SendDocument(DocumentDisaggregation doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentDisaggregation, DocumentDisaggregation>(doc)); }
        public string SendDocument(DocumentReaggregation doc) { return _ismp.SendDocument(Convert<I.Documents.DocumentReaggregation, DocumentReaggregation>(doc)); }
        public string SendDocument(DocumentRemainsInfo doc) { return _ismp.SendDocument(Convert<I.Documents.RemainInfoSend, DocumentRemainsInfo>(doc)); }
        public string SendDocument(I.Documents.RemainSend doc) { return _ismp.SendDocument(doc); }

        public DocumentDraftRequest SendDocumentDraft(DocumentBase document)
        {
            throw new NotSupportedException("SendDocumentDraft");
        }

        public IList<CISInfo> GetCISList(CISListRequest req)
        {
            var request = Convert<I.CISProduct.CISListRequest, CISListRequest>(req);
            return ConvertList<CISInfo, I.CISProduct.CISRespond>(_ismp.GetCISList(request));
        }

        /// <summary>
        /// Takes from SUZ the codes left in each ready pool (by order and GTIN, as UpdateCISOrderStatus reads them).
        /// </summary>
        public IList<string> EmitCIS(IList<SUZPoolStatus> pool, string emergencyStateId)
        {
            var codes = new List<string>();
            foreach (var ps in pool.Where(p => p.IsReady && p.LeftCount > 0))
            {
                var emitted = _suz.GetICFromOrder(ps.OrderId, ps.GTIN, ps.LeftCount);
                ps.EmittedCodes = emitted;
                codes.AddRange(emitted);
            }
            return codes;
        }

        /// <summary>
        /// Sends a utilisation report (the group's own form, ProductGroupExtensions.CreateUtilizationReport) to SUZ v3
        /// and returns its id.
        /// </summary>
        public string ReportUtilization(IUtilisationReport report)
        {
            return SuzV3().Send(report).ReportId;
        }

        /// <summary>
        /// The state of a utilisation report in SUZ v3 and the reason it was refused, if it was.
        /// </summary>
        public Tuple<string, string> GetReportStateOrTicket(string reportId)
        {
            ReportStatusDto status = SuzV3().State(reportId, SUZOmsId);
            return new Tuple<string, string>(status.ReportStatus.ToString(), status.ErrorReason);
        }

        private UtilisationClient SuzV3()
        {
            return new UtilisationClient(new Uri(SUZConnectionURL).GetLeftPart(UriPartial.Authority))
            {
                AuthUrl = SUZAuthConnectionURL, ConnectionId = SUZConnectionId, CertificateThumb = SUZCertificateThumb,
                ProductGroup = _suz.ProductGroup, SignService = _suz.SignService
            };
        }

        private class UtilisationClient : SUZServiceV3
        {
            public UtilisationClient(string url) : base(url) { }

            public ReportResult Send(IUtilisationReport report)
            {
                return Invoke<ReportResult>(PrepareUri("/utilisation"), "POST", Serialize<object>(report));
            }

            public ReportStatusDto State(string reportId, string omsId)
            {
                var uri = CombineUriQueryParams(PrepareUri("/report/info"), new Dictionary<string, string> { { "omsId", omsId }, { "reportId", reportId } });
                return Invoke<ReportStatusDto>(uri, "GET", null);
            }
        }

        private static TResult Convert<TResult, T>(T obj) where TResult : class, new() where T : class
        {
            return ISMPModelConvertor.Instance.Convert<TResult, T>(obj);
        }

        private static IList<TResult> ConvertList<TResult, T>(IEnumerable<T> list) where TResult : class, new() where T : class
        {
            return list == null ? null : list.Select(Convert<TResult, T>).ToList();
        }
    }
}
