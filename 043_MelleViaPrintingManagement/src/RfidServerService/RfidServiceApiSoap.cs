namespace MelleVia.Printing.Management.RfidServerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RfidServerService.RfidServiceApiSoap")]
    public interface RfidServiceApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Ping", ReplyAction="*")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Start", ReplyAction="*")]
        void Start();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Stop", ReplyAction="*")]
        void Stop();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Restart", ReplyAction="*")]
        void Restart();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReaders", ReplyAction="*")]
        GetReadersResponse GetReaders(GetReadersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AddReader", ReplyAction="*")]
        AddReaderResponse AddReader(AddReaderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DeleteReader", ReplyAction="*")]
        DeleteReaderResponse DeleteReader(DeleteReaderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReader", ReplyAction="*")]
        GetReaderResponse GetReader(GetReaderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReaderModes", ReplyAction="*")]
        GetReaderModesResponse GetReaderModes(GetReaderModesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderConnect", ReplyAction="*")]
        ReaderConnectResponse ReaderConnect(ReaderConnectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderDisplayName", ReplyAction="*")]
        ReaderDisplayNameResponse ReaderDisplayName(ReaderDisplayNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderDisconnect", ReplyAction="*")]
        ReaderDisconnectResponse ReaderDisconnect(ReaderDisconnectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderEventGetTimeout", ReplyAction="*")]
        ReaderEventGetTimeoutResponse ReaderEventGetTimeout(ReaderEventGetTimeoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderGetEvents", ReplyAction="*")]
        ReaderGetEventsResponse ReaderGetEvents(ReaderGetEventsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderId", ReplyAction="*")]
        ReaderIdResponse ReaderId(ReaderIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderIsConnected", ReplyAction="*")]
        ReaderIsConnectedResponse ReaderIsConnected(ReaderIsConnectedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderLookupTagsBegin", ReplyAction="*")]
        ReaderLookupTagsBeginResponse ReaderLookupTagsBegin(ReaderLookupTagsBeginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderLookupTagsEnd", ReplyAction="*")]
        ReaderLookupTagsEndResponse ReaderLookupTagsEnd(ReaderLookupTagsEndRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderLookupTagsInProgress", ReplyAction="*")]
        ReaderLookupTagsInProgressResponse ReaderLookupTagsInProgress(ReaderLookupTagsInProgressRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderDisableAntenna", ReplyAction="*")]
        ReaderDisableAntennaResponse ReaderDisableAntenna(ReaderDisableAntennaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderEnableAntenna", ReplyAction="*")]
        ReaderEnableAntennaResponse ReaderEnableAntenna(ReaderEnableAntennaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderGetCapabilities", ReplyAction="*")]
        ReaderGetCapabilitiesResponse ReaderGetCapabilities(ReaderGetCapabilitiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderSetGPIOStatus", ReplyAction="*")]
        ReaderSetGPIOStatusResponse ReaderSetGPIOStatus(ReaderSetGPIOStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderLookupTags", ReplyAction="*")]
        ReaderLookupTagsResponse ReaderLookupTags(ReaderLookupTagsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderLookupTagsTime", ReplyAction="*")]
        ReaderLookupTagsTimeResponse ReaderLookupTagsTime(ReaderLookupTagsTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadEPCUII", ReplyAction="*")]
        ReaderReadEPCUIIResponse ReaderReadEPCUII(ReaderReadEPCUIIRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadRESERVED", ReplyAction="*")]
        ReaderReadRESERVEDResponse ReaderReadRESERVED(ReaderReadRESERVEDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadTID", ReplyAction="*")]
        ReaderReadTIDResponse ReaderReadTID(ReaderReadTIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadTIDs", ReplyAction="*")]
        ReaderReadTIDsResponse ReaderReadTIDs(ReaderReadTIDsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadUSER", ReplyAction="*")]
        ReaderReadUSERResponse ReaderReadUSER(ReaderReadUSERRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderReadUSERs", ReplyAction="*")]
        ReaderReadUSERsResponse ReaderReadUSERs(ReaderReadUSERsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderSetTransmitPower", ReplyAction="*")]
        ReaderSetTransmitPowerResponse ReaderSetTransmitPower(ReaderSetTransmitPowerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderWriteEPCUII", ReplyAction="*")]
        ReaderWriteEPCUIIResponse ReaderWriteEPCUII(ReaderWriteEPCUIIRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderWriteEPCUIIforTID", ReplyAction="*")]
        ReaderWriteEPCUIIforTIDResponse ReaderWriteEPCUIIforTID(ReaderWriteEPCUIIforTIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderWriteEpcUiiWithBank", ReplyAction="*")]
        ReaderWriteEpcUiiWithBankResponse ReaderWriteEpcUiiWithBank(ReaderWriteEpcUiiWithBankRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReaderGetTags", ReplyAction="*")]
        ReaderGetTagsResponse ReaderGetTags(ReaderGetTagsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RegisterKnownObject", ReplyAction="*")]
        RegisterKnownObjectResponse RegisterKnownObject(RegisterKnownObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RegisterKnownObjects", ReplyAction="*")]
        RegisterKnownObjectsResponse RegisterKnownObjects(RegisterKnownObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Sell", ReplyAction="*")]
        SellResponse Sell(SellRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Return", ReplyAction="*")]
        ReturnResponse Return(ReturnRequest request);
    }
}
