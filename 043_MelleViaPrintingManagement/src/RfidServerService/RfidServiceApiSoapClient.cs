namespace MelleVia.Printing.Management.RfidServerService {
    using System.ServiceModel;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RfidServiceApiSoapClient : System.ServiceModel.ClientBase<RfidServiceApiSoap>, RfidServiceApiSoap {
        
        public RfidServiceApiSoapClient() {
        }
        
        public RfidServiceApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RfidServiceApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RfidServiceApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RfidServiceApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
        
        public void Start() {
            base.Channel.Start();
        }
        
        public void Stop() {
            base.Channel.Stop();
        }
        
        public void Restart() {
            base.Channel.Restart();
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetReadersResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.GetReaders(GetReadersRequest request) {
            return base.Channel.GetReaders(request);
        }

        public string GetReaders() {
            GetReadersRequest inValue = new GetReadersRequest();
            inValue.Body = new GetReadersRequestBody();
            GetReadersResponse retVal = ((RfidServiceApiSoap)(this)).GetReaders(inValue);
            return retVal.Body.GetReadersResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddReaderResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.AddReader(AddReaderRequest request) {
            return base.Channel.AddReader(request);
        }

        public void AddReader(string reader) {
            AddReaderRequest inValue = new AddReaderRequest();
            inValue.Body = new AddReaderRequestBody();
            inValue.Body.reader = reader;
            ((RfidServiceApiSoap)(this)).AddReader(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteReaderResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.DeleteReader(DeleteReaderRequest request) {
            return base.Channel.DeleteReader(request);
        }

        public void DeleteReader(string readerName) {
            DeleteReaderRequest inValue = new DeleteReaderRequest();
            inValue.Body = new DeleteReaderRequestBody();
            inValue.Body.readerName = readerName;
            ((RfidServiceApiSoap)(this)).DeleteReader(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetReaderResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.GetReader(GetReaderRequest request) {
            return base.Channel.GetReader(request);
        }

        public string GetReader(string readerName) {
            GetReaderRequest inValue = new GetReaderRequest();
            inValue.Body = new GetReaderRequestBody();
            inValue.Body.readerName = readerName;
            GetReaderResponse retVal = ((RfidServiceApiSoap)(this)).GetReader(inValue);
            return retVal.Body.GetReaderResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetReaderModesResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.GetReaderModes(GetReaderModesRequest request) {
            return base.Channel.GetReaderModes(request);
        }

        public string GetReaderModes() {
            GetReaderModesRequest inValue = new GetReaderModesRequest();
            inValue.Body = new GetReaderModesRequestBody();
            GetReaderModesResponse retVal = ((RfidServiceApiSoap)(this)).GetReaderModes(inValue);
            return retVal.Body.GetReaderModesResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderConnectResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderConnect(ReaderConnectRequest request) {
            return base.Channel.ReaderConnect(request);
        }

        public string ReaderConnect(string serverReaderId, string connectMode) {
            ReaderConnectRequest inValue = new ReaderConnectRequest();
            inValue.Body = new ReaderConnectRequestBody();
            inValue.Body.serverReaderId = serverReaderId;
            inValue.Body.connectMode = connectMode;
            ReaderConnectResponse retVal = ((RfidServiceApiSoap)(this)).ReaderConnect(inValue);
            return retVal.Body.ReaderConnectResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderDisplayNameResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderDisplayName(ReaderDisplayNameRequest request) {
            return base.Channel.ReaderDisplayName(request);
        }

        public string ReaderDisplayName(string serverReaderId) {
            ReaderDisplayNameRequest inValue = new ReaderDisplayNameRequest();
            inValue.Body = new ReaderDisplayNameRequestBody();
            inValue.Body.serverReaderId = serverReaderId;
            ReaderDisplayNameResponse retVal = ((RfidServiceApiSoap)(this)).ReaderDisplayName(inValue);
            return retVal.Body.ReaderDisplayNameResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderDisconnectResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderDisconnect(ReaderDisconnectRequest request) {
            return base.Channel.ReaderDisconnect(request);
        }

        public void ReaderDisconnect(string connectionId) {
            ReaderDisconnectRequest inValue = new ReaderDisconnectRequest();
            inValue.Body = new ReaderDisconnectRequestBody();
            inValue.Body.connectionId = connectionId;
            ((RfidServiceApiSoap)(this)).ReaderDisconnect(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderEventGetTimeoutResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderEventGetTimeout(ReaderEventGetTimeoutRequest request) {
            return base.Channel.ReaderEventGetTimeout(request);
        }

        public int ReaderEventGetTimeout(string connectionId) {
            ReaderEventGetTimeoutRequest inValue = new ReaderEventGetTimeoutRequest();
            inValue.Body = new ReaderEventGetTimeoutRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderEventGetTimeoutResponse retVal = ((RfidServiceApiSoap)(this)).ReaderEventGetTimeout(inValue);
            return retVal.Body.ReaderEventGetTimeoutResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderGetEventsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderGetEvents(ReaderGetEventsRequest request) {
            return base.Channel.ReaderGetEvents(request);
        }

        public string ReaderGetEvents(string connectionId) {
            ReaderGetEventsRequest inValue = new ReaderGetEventsRequest();
            inValue.Body = new ReaderGetEventsRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderGetEventsResponse retVal = ((RfidServiceApiSoap)(this)).ReaderGetEvents(inValue);
            return retVal.Body.ReaderGetEventsResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderIdResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderId(ReaderIdRequest request) {
            return base.Channel.ReaderId(request);
        }

        public string ReaderId(string serverReaderId) {
            ReaderIdRequest inValue = new ReaderIdRequest();
            inValue.Body = new ReaderIdRequestBody();
            inValue.Body.serverReaderId = serverReaderId;
            ReaderIdResponse retVal = ((RfidServiceApiSoap)(this)).ReaderId(inValue);
            return retVal.Body.ReaderIdResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderIsConnectedResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderIsConnected(ReaderIsConnectedRequest request) {
            return base.Channel.ReaderIsConnected(request);
        }

        public bool ReaderIsConnected(string connectionId) {
            ReaderIsConnectedRequest inValue = new ReaderIsConnectedRequest();
            inValue.Body = new ReaderIsConnectedRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderIsConnectedResponse retVal = ((RfidServiceApiSoap)(this)).ReaderIsConnected(inValue);
            return retVal.Body.ReaderIsConnectedResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderLookupTagsBeginResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderLookupTagsBegin(ReaderLookupTagsBeginRequest request) {
            return base.Channel.ReaderLookupTagsBegin(request);
        }

        public string ReaderLookupTagsBegin(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime) {
            ReaderLookupTagsBeginRequest inValue = new ReaderLookupTagsBeginRequest();
            inValue.Body = new ReaderLookupTagsBeginRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.readTime = readTime;
            inValue.Body.password = password;
            inValue.Body.readTid = readTid;
            inValue.Body.readUser = readUser;
            inValue.Body.readReserved = readReserved;
            inValue.Body.dueTime = dueTime;
            ReaderLookupTagsBeginResponse retVal = ((RfidServiceApiSoap)(this)).ReaderLookupTagsBegin(inValue);
            return retVal.Body.ReaderLookupTagsBeginResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderLookupTagsEndResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderLookupTagsEnd(ReaderLookupTagsEndRequest request) {
            return base.Channel.ReaderLookupTagsEnd(request);
        }

        public string ReaderLookupTagsEnd(string connectionId) {
            ReaderLookupTagsEndRequest inValue = new ReaderLookupTagsEndRequest();
            inValue.Body = new ReaderLookupTagsEndRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderLookupTagsEndResponse retVal = ((RfidServiceApiSoap)(this)).ReaderLookupTagsEnd(inValue);
            return retVal.Body.ReaderLookupTagsEndResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderLookupTagsInProgressResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderLookupTagsInProgress(ReaderLookupTagsInProgressRequest request) {
            return base.Channel.ReaderLookupTagsInProgress(request);
        }

        public bool ReaderLookupTagsInProgress(string connectionId) {
            ReaderLookupTagsInProgressRequest inValue = new ReaderLookupTagsInProgressRequest();
            inValue.Body = new ReaderLookupTagsInProgressRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderLookupTagsInProgressResponse retVal = ((RfidServiceApiSoap)(this)).ReaderLookupTagsInProgress(inValue);
            return retVal.Body.ReaderLookupTagsInProgressResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderDisableAntennaResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderDisableAntenna(ReaderDisableAntennaRequest request) {
            return base.Channel.ReaderDisableAntenna(request);
        }

        public void ReaderDisableAntenna(string connectionId, int antennaId) {
            ReaderDisableAntennaRequest inValue = new ReaderDisableAntennaRequest();
            inValue.Body = new ReaderDisableAntennaRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.antennaId = antennaId;
            ((RfidServiceApiSoap)(this)).ReaderDisableAntenna(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderEnableAntennaResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderEnableAntenna(ReaderEnableAntennaRequest request) {
            return base.Channel.ReaderEnableAntenna(request);
        }

        public void ReaderEnableAntenna(string connectionId, int antennaId) {
            ReaderEnableAntennaRequest inValue = new ReaderEnableAntennaRequest();
            inValue.Body = new ReaderEnableAntennaRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.antennaId = antennaId;
            ((RfidServiceApiSoap)(this)).ReaderEnableAntenna(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderGetCapabilitiesResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderGetCapabilities(ReaderGetCapabilitiesRequest request) {
            return base.Channel.ReaderGetCapabilities(request);
        }

        public string ReaderGetCapabilities(string connectionId) {
            ReaderGetCapabilitiesRequest inValue = new ReaderGetCapabilitiesRequest();
            inValue.Body = new ReaderGetCapabilitiesRequestBody();
            inValue.Body.connectionId = connectionId;
            ReaderGetCapabilitiesResponse retVal = ((RfidServiceApiSoap)(this)).ReaderGetCapabilities(inValue);
            return retVal.Body.ReaderGetCapabilitiesResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderSetGPIOStatusResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderSetGPIOStatus(ReaderSetGPIOStatusRequest request) {
            return base.Channel.ReaderSetGPIOStatus(request);
        }

        public void ReaderSetGPIOStatus(string connectionId, int index, bool status) {
            ReaderSetGPIOStatusRequest inValue = new ReaderSetGPIOStatusRequest();
            inValue.Body = new ReaderSetGPIOStatusRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.index = index;
            inValue.Body.status = status;
            ((RfidServiceApiSoap)(this)).ReaderSetGPIOStatus(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderLookupTagsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderLookupTags(ReaderLookupTagsRequest request) {
            return base.Channel.ReaderLookupTags(request);
        }

        public string ReaderLookupTags(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved) {
            ReaderLookupTagsRequest inValue = new ReaderLookupTagsRequest();
            inValue.Body = new ReaderLookupTagsRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.readTime = readTime;
            inValue.Body.password = password;
            inValue.Body.readTid = readTid;
            inValue.Body.readUser = readUser;
            inValue.Body.readReserved = readReserved;
            ReaderLookupTagsResponse retVal = ((RfidServiceApiSoap)(this)).ReaderLookupTags(inValue);
            return retVal.Body.ReaderLookupTagsResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderLookupTagsTimeResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderLookupTagsTime(ReaderLookupTagsTimeRequest request) {
            return base.Channel.ReaderLookupTagsTime(request);
        }

        public string ReaderLookupTagsTime(string connectionId, int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime) {
            ReaderLookupTagsTimeRequest inValue = new ReaderLookupTagsTimeRequest();
            inValue.Body = new ReaderLookupTagsTimeRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.readTime = readTime;
            inValue.Body.password = password;
            inValue.Body.readTid = readTid;
            inValue.Body.readUser = readUser;
            inValue.Body.readReserved = readReserved;
            inValue.Body.dueTime = dueTime;
            ReaderLookupTagsTimeResponse retVal = ((RfidServiceApiSoap)(this)).ReaderLookupTagsTime(inValue);
            return retVal.Body.ReaderLookupTagsTimeResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadEPCUIIResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadEPCUII(ReaderReadEPCUIIRequest request) {
            return base.Channel.ReaderReadEPCUII(request);
        }

        public string ReaderReadEPCUII(string connectionId, string tagId, int accessPassword) {
            ReaderReadEPCUIIRequest inValue = new ReaderReadEPCUIIRequest();
            inValue.Body = new ReaderReadEPCUIIRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadEPCUIIResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadEPCUII(inValue);
            return retVal.Body.ReaderReadEPCUIIResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadRESERVEDResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadRESERVED(ReaderReadRESERVEDRequest request) {
            return base.Channel.ReaderReadRESERVED(request);
        }

        public string ReaderReadRESERVED(string connectionId, string tagId, int accessPassword) {
            ReaderReadRESERVEDRequest inValue = new ReaderReadRESERVEDRequest();
            inValue.Body = new ReaderReadRESERVEDRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadRESERVEDResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadRESERVED(inValue);
            return retVal.Body.ReaderReadRESERVEDResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadTIDResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadTID(ReaderReadTIDRequest request) {
            return base.Channel.ReaderReadTID(request);
        }

        public string ReaderReadTID(string connectionId, string tagId, int accessPassword) {
            ReaderReadTIDRequest inValue = new ReaderReadTIDRequest();
            inValue.Body = new ReaderReadTIDRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadTIDResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadTID(inValue);
            return retVal.Body.ReaderReadTIDResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadTIDsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadTIDs(ReaderReadTIDsRequest request) {
            return base.Channel.ReaderReadTIDs(request);
        }

        public string ReaderReadTIDs(string connectionId, int readTime, int accessPassword) {
            ReaderReadTIDsRequest inValue = new ReaderReadTIDsRequest();
            inValue.Body = new ReaderReadTIDsRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.readTime = readTime;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadTIDsResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadTIDs(inValue);
            return retVal.Body.ReaderReadTIDsResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadUSERResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadUSER(ReaderReadUSERRequest request) {
            return base.Channel.ReaderReadUSER(request);
        }

        public string ReaderReadUSER(string connectionId, string tagId, int accessPassword) {
            ReaderReadUSERRequest inValue = new ReaderReadUSERRequest();
            inValue.Body = new ReaderReadUSERRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadUSERResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadUSER(inValue);
            return retVal.Body.ReaderReadUSERResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderReadUSERsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderReadUSERs(ReaderReadUSERsRequest request) {
            return base.Channel.ReaderReadUSERs(request);
        }

        public string ReaderReadUSERs(string connectionId, int readTime, int accessPassword) {
            ReaderReadUSERsRequest inValue = new ReaderReadUSERsRequest();
            inValue.Body = new ReaderReadUSERsRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.readTime = readTime;
            inValue.Body.accessPassword = accessPassword;
            ReaderReadUSERsResponse retVal = ((RfidServiceApiSoap)(this)).ReaderReadUSERs(inValue);
            return retVal.Body.ReaderReadUSERsResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderSetTransmitPowerResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderSetTransmitPower(ReaderSetTransmitPowerRequest request) {
            return base.Channel.ReaderSetTransmitPower(request);
        }

        public decimal ReaderSetTransmitPower(string connectionId, int antennaId, int powerLevel) {
            ReaderSetTransmitPowerRequest inValue = new ReaderSetTransmitPowerRequest();
            inValue.Body = new ReaderSetTransmitPowerRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.antennaId = antennaId;
            inValue.Body.powerLevel = powerLevel;
            ReaderSetTransmitPowerResponse retVal = ((RfidServiceApiSoap)(this)).ReaderSetTransmitPower(inValue);
            return retVal.Body.ReaderSetTransmitPowerResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderWriteEPCUIIResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderWriteEPCUII(ReaderWriteEPCUIIRequest request) {
            return base.Channel.ReaderWriteEPCUII(request);
        }

        public void ReaderWriteEPCUII(string connectionId, string tagId, string epcuii, int accessPassword) {
            ReaderWriteEPCUIIRequest inValue = new ReaderWriteEPCUIIRequest();
            inValue.Body = new ReaderWriteEPCUIIRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.epcuii = epcuii;
            inValue.Body.accessPassword = accessPassword;
            ((RfidServiceApiSoap)(this)).ReaderWriteEPCUII(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderWriteEPCUIIforTIDResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderWriteEPCUIIforTID(ReaderWriteEPCUIIforTIDRequest request) {
            return base.Channel.ReaderWriteEPCUIIforTID(request);
        }

        public void ReaderWriteEPCUIIforTID(string connectionId, string tagId, string tid, string epcuii, int accessPassword, bool _lock) {
            ReaderWriteEPCUIIforTIDRequest inValue = new ReaderWriteEPCUIIforTIDRequest();
            inValue.Body = new ReaderWriteEPCUIIforTIDRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.tid = tid;
            inValue.Body.epcuii = epcuii;
            inValue.Body.accessPassword = accessPassword;
            inValue.Body._lock = _lock;
            ((RfidServiceApiSoap)(this)).ReaderWriteEPCUIIforTID(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderWriteEpcUiiWithBankResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderWriteEpcUiiWithBank(ReaderWriteEpcUiiWithBankRequest request) {
            return base.Channel.ReaderWriteEpcUiiWithBank(request);
        }

        public void ReaderWriteEpcUiiWithBank(string connectionId, string tagId, string epcUii, string userBank, int accessPassword) {
            ReaderWriteEpcUiiWithBankRequest inValue = new ReaderWriteEpcUiiWithBankRequest();
            inValue.Body = new ReaderWriteEpcUiiWithBankRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.tagId = tagId;
            inValue.Body.epcUii = epcUii;
            inValue.Body.userBank = userBank;
            inValue.Body.accessPassword = accessPassword;
            ((RfidServiceApiSoap)(this)).ReaderWriteEpcUiiWithBank(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReaderGetTagsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.ReaderGetTags(ReaderGetTagsRequest request) {
            return base.Channel.ReaderGetTags(request);
        }

        public string ReaderGetTags(string connectionId, long afterTagNumber, long maxTagCount, string commandId, string antennaId, System.DateTime lowDate, System.DateTime highDate) {
            ReaderGetTagsRequest inValue = new ReaderGetTagsRequest();
            inValue.Body = new ReaderGetTagsRequestBody();
            inValue.Body.connectionId = connectionId;
            inValue.Body.afterTagNumber = afterTagNumber;
            inValue.Body.maxTagCount = maxTagCount;
            inValue.Body.commandId = commandId;
            inValue.Body.antennaId = antennaId;
            inValue.Body.lowDate = lowDate;
            inValue.Body.highDate = highDate;
            ReaderGetTagsResponse retVal = ((RfidServiceApiSoap)(this)).ReaderGetTags(inValue);
            return retVal.Body.ReaderGetTagsResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RegisterKnownObjectResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.RegisterKnownObject(RegisterKnownObjectRequest request) {
            return base.Channel.RegisterKnownObject(request);
        }

        public void RegisterKnownObject(string pcPlusTagIdHex, string transactionId) {
            RegisterKnownObjectRequest inValue = new RegisterKnownObjectRequest();
            inValue.Body = new RegisterKnownObjectRequestBody();
            inValue.Body.pcPlusTagIdHex = pcPlusTagIdHex;
            inValue.Body.transactionId = transactionId;
            ((RfidServiceApiSoap)(this)).RegisterKnownObject(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RegisterKnownObjectsResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.RegisterKnownObjects(RegisterKnownObjectsRequest request) {
            return base.Channel.RegisterKnownObjects(request);
        }

        public void RegisterKnownObjects(ArrayOfString pcPlusTagIdHexes, string transactionId) {
            RegisterKnownObjectsRequest inValue = new RegisterKnownObjectsRequest();
            inValue.Body = new RegisterKnownObjectsRequestBody();
            inValue.Body.pcPlusTagIdHexes = pcPlusTagIdHexes;
            inValue.Body.transactionId = transactionId;
            ((RfidServiceApiSoap)(this)).RegisterKnownObjects(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SellResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.Sell(SellRequest request) {
            return base.Channel.Sell(request);
        }

        public void Sell(ArrayOfString epcUiiBanksOfTags, string transactionId) {
            SellRequest inValue = new SellRequest();
            inValue.Body = new SellRequestBody();
            inValue.Body.epcUiiBanksOfTags = epcUiiBanksOfTags;
            inValue.Body.transactionId = transactionId;
            ((RfidServiceApiSoap)(this)).Sell(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReturnResponse MelleVia.Printing.Management.RfidServerService.RfidServiceApiSoap.Return(ReturnRequest request) {
            return base.Channel.Return(request);
        }

        public void Return(ArrayOfString epcUiiBanksOfTags, string transactionId) {
            ReturnRequest inValue = new ReturnRequest();
            inValue.Body = new ReturnRequestBody();
            inValue.Body.epcUiiBanksOfTags = epcUiiBanksOfTags;
            inValue.Body.transactionId = transactionId;
            ((RfidServiceApiSoap)(this)).Return(inValue);
        }
    }
}
