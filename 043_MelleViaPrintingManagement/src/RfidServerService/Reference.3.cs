// The message contracts of the RFID server's SOAP client (RfidServiceApiSoapClient) that Reference.cs and
// Reference.2.cs do not hold, in the form the WCF proxy generator gives them, written from the client's operations.
namespace MelleVia.Printing.Management.RfidServerService {
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReadersRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReaders", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReadersRequestBody Body;
        
        public GetReadersRequest() {
        }
        
        public GetReadersRequest(MelleVia.Printing.Management.RfidServerService.GetReadersRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class GetReadersRequestBody {
        
        public GetReadersRequestBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReadersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReadersResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReadersResponseBody Body;
        
        public GetReadersResponse() {
        }
        
        public GetReadersResponse(MelleVia.Printing.Management.RfidServerService.GetReadersResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReadersResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetReadersResult;
        
        public GetReadersResponseBody() {
        }
        
        public GetReadersResponseBody(string GetReadersResult) {
            this.GetReadersResult = GetReadersResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AddReaderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddReader", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.AddReaderRequestBody Body;
        
        public AddReaderRequest() {
        }
        
        public AddReaderRequest(MelleVia.Printing.Management.RfidServerService.AddReaderRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class AddReaderRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string reader;
        
        public AddReaderRequestBody() {
        }
        
        public AddReaderRequestBody(string reader) {
            this.reader = reader;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AddReaderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddReaderResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.AddReaderResponseBody Body;
        
        public AddReaderResponse() {
        }
        
        public AddReaderResponse(MelleVia.Printing.Management.RfidServerService.AddReaderResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class AddReaderResponseBody {
        
        public AddReaderResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteReaderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteReader", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.DeleteReaderRequestBody Body;
        
        public DeleteReaderRequest() {
        }
        
        public DeleteReaderRequest(MelleVia.Printing.Management.RfidServerService.DeleteReaderRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class DeleteReaderRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string readerName;
        
        public DeleteReaderRequestBody() {
        }
        
        public DeleteReaderRequestBody(string readerName) {
            this.readerName = readerName;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteReaderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteReaderResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.DeleteReaderResponseBody Body;
        
        public DeleteReaderResponse() {
        }
        
        public DeleteReaderResponse(MelleVia.Printing.Management.RfidServerService.DeleteReaderResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class DeleteReaderResponseBody {
        
        public DeleteReaderResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReaderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReader", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReaderRequestBody Body;
        
        public GetReaderRequest() {
        }
        
        public GetReaderRequest(MelleVia.Printing.Management.RfidServerService.GetReaderRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReaderRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string readerName;
        
        public GetReaderRequestBody() {
        }
        
        public GetReaderRequestBody(string readerName) {
            this.readerName = readerName;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReaderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReaderResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReaderResponseBody Body;
        
        public GetReaderResponse() {
        }
        
        public GetReaderResponse(MelleVia.Printing.Management.RfidServerService.GetReaderResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReaderResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetReaderResult;
        
        public GetReaderResponseBody() {
        }
        
        public GetReaderResponseBody(string GetReaderResult) {
            this.GetReaderResult = GetReaderResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReaderModesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReaderModes", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReaderModesRequestBody Body;
        
        public GetReaderModesRequest() {
        }
        
        public GetReaderModesRequest(MelleVia.Printing.Management.RfidServerService.GetReaderModesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class GetReaderModesRequestBody {
        
        public GetReaderModesRequestBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReaderModesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReaderModesResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.GetReaderModesResponseBody Body;
        
        public GetReaderModesResponse() {
        }
        
        public GetReaderModesResponse(MelleVia.Printing.Management.RfidServerService.GetReaderModesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReaderModesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetReaderModesResult;
        
        public GetReaderModesResponseBody() {
        }
        
        public GetReaderModesResponseBody(string GetReaderModesResult) {
            this.GetReaderModesResult = GetReaderModesResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderConnectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderConnect", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderConnectRequestBody Body;
        
        public ReaderConnectRequest() {
        }
        
        public ReaderConnectRequest(MelleVia.Printing.Management.RfidServerService.ReaderConnectRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderConnectRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string serverReaderId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string connectMode;
        
        public ReaderConnectRequestBody() {
        }
        
        public ReaderConnectRequestBody(string serverReaderId, string connectMode) {
            this.serverReaderId = serverReaderId;
            this.connectMode = connectMode;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderConnectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderConnectResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderConnectResponseBody Body;
        
        public ReaderConnectResponse() {
        }
        
        public ReaderConnectResponse(MelleVia.Printing.Management.RfidServerService.ReaderConnectResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderConnectResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderConnectResult;
        
        public ReaderConnectResponseBody() {
        }
        
        public ReaderConnectResponseBody(string ReaderConnectResult) {
            this.ReaderConnectResult = ReaderConnectResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisplayNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisplayName", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisplayNameRequestBody Body;
        
        public ReaderDisplayNameRequest() {
        }
        
        public ReaderDisplayNameRequest(MelleVia.Printing.Management.RfidServerService.ReaderDisplayNameRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderDisplayNameRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string serverReaderId;
        
        public ReaderDisplayNameRequestBody() {
        }
        
        public ReaderDisplayNameRequestBody(string serverReaderId) {
            this.serverReaderId = serverReaderId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisplayNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisplayNameResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisplayNameResponseBody Body;
        
        public ReaderDisplayNameResponse() {
        }
        
        public ReaderDisplayNameResponse(MelleVia.Printing.Management.RfidServerService.ReaderDisplayNameResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderDisplayNameResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderDisplayNameResult;
        
        public ReaderDisplayNameResponseBody() {
        }
        
        public ReaderDisplayNameResponseBody(string ReaderDisplayNameResult) {
            this.ReaderDisplayNameResult = ReaderDisplayNameResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisconnectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisconnect", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisconnectRequestBody Body;
        
        public ReaderDisconnectRequest() {
        }
        
        public ReaderDisconnectRequest(MelleVia.Printing.Management.RfidServerService.ReaderDisconnectRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderDisconnectRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderDisconnectRequestBody() {
        }
        
        public ReaderDisconnectRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisconnectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisconnectResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisconnectResponseBody Body;
        
        public ReaderDisconnectResponse() {
        }
        
        public ReaderDisconnectResponse(MelleVia.Printing.Management.RfidServerService.ReaderDisconnectResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderDisconnectResponseBody {
        
        public ReaderDisconnectResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderEventGetTimeoutRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderEventGetTimeout", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderEventGetTimeoutRequestBody Body;
        
        public ReaderEventGetTimeoutRequest() {
        }
        
        public ReaderEventGetTimeoutRequest(MelleVia.Printing.Management.RfidServerService.ReaderEventGetTimeoutRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderEventGetTimeoutRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderEventGetTimeoutRequestBody() {
        }
        
        public ReaderEventGetTimeoutRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderEventGetTimeoutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderEventGetTimeoutResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderEventGetTimeoutResponseBody Body;
        
        public ReaderEventGetTimeoutResponse() {
        }
        
        public ReaderEventGetTimeoutResponse(MelleVia.Printing.Management.RfidServerService.ReaderEventGetTimeoutResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderEventGetTimeoutResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int ReaderEventGetTimeoutResult;
        
        public ReaderEventGetTimeoutResponseBody() {
        }
        
        public ReaderEventGetTimeoutResponseBody(int ReaderEventGetTimeoutResult) {
            this.ReaderEventGetTimeoutResult = ReaderEventGetTimeoutResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetEventsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetEvents", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetEventsRequestBody Body;
        
        public ReaderGetEventsRequest() {
        }
        
        public ReaderGetEventsRequest(MelleVia.Printing.Management.RfidServerService.ReaderGetEventsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetEventsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderGetEventsResult;
        
        public ReaderGetEventsResponseBody() {
        }
        
        public ReaderGetEventsResponseBody(string ReaderGetEventsResult) {
            this.ReaderGetEventsResult = ReaderGetEventsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderIdRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string serverReaderId;
        
        public ReaderIdRequestBody() {
        }
        
        public ReaderIdRequestBody(string serverReaderId) {
            this.serverReaderId = serverReaderId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderIdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderIdResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderIdResponseBody Body;
        
        public ReaderIdResponse() {
        }
        
        public ReaderIdResponse(MelleVia.Printing.Management.RfidServerService.ReaderIdResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderIdResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderIdResult;
        
        public ReaderIdResponseBody() {
        }
        
        public ReaderIdResponseBody(string ReaderIdResult) {
            this.ReaderIdResult = ReaderIdResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderIsConnectedRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderIsConnectedRequestBody() {
        }
        
        public ReaderIsConnectedRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsBeginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsBegin", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsBeginRequestBody Body;
        
        public ReaderLookupTagsBeginRequest() {
        }
        
        public ReaderLookupTagsBeginRequest(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsBeginRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsBeginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsBeginResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsBeginResponseBody Body;
        
        public ReaderLookupTagsBeginResponse() {
        }
        
        public ReaderLookupTagsBeginResponse(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsBeginResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsEndRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderLookupTagsEndRequestBody() {
        }
        
        public ReaderLookupTagsEndRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsEndResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsEndResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsEndResponseBody Body;
        
        public ReaderLookupTagsEndResponse() {
        }
        
        public ReaderLookupTagsEndResponse(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsEndResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsInProgressRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsInProgress", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsInProgressRequestBody Body;
        
        public ReaderLookupTagsInProgressRequest() {
        }
        
        public ReaderLookupTagsInProgressRequest(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsInProgressRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsInProgressRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderLookupTagsInProgressRequestBody() {
        }
        
        public ReaderLookupTagsInProgressRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsInProgressResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsInProgressResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsInProgressResponseBody Body;
        
        public ReaderLookupTagsInProgressResponse() {
        }
        
        public ReaderLookupTagsInProgressResponse(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsInProgressResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsInProgressResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool ReaderLookupTagsInProgressResult;
        
        public ReaderLookupTagsInProgressResponseBody() {
        }
        
        public ReaderLookupTagsInProgressResponseBody(bool ReaderLookupTagsInProgressResult) {
            this.ReaderLookupTagsInProgressResult = ReaderLookupTagsInProgressResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisableAntennaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisableAntenna", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisableAntennaRequestBody Body;
        
        public ReaderDisableAntennaRequest() {
        }
        
        public ReaderDisableAntennaRequest(MelleVia.Printing.Management.RfidServerService.ReaderDisableAntennaRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderDisableAntennaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int antennaId;
        
        public ReaderDisableAntennaRequestBody() {
        }
        
        public ReaderDisableAntennaRequestBody(string connectionId, int antennaId) {
            this.connectionId = connectionId;
            this.antennaId = antennaId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderDisableAntennaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderDisableAntennaResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderDisableAntennaResponseBody Body;
        
        public ReaderDisableAntennaResponse() {
        }
        
        public ReaderDisableAntennaResponse(MelleVia.Printing.Management.RfidServerService.ReaderDisableAntennaResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderDisableAntennaResponseBody {
        
        public ReaderDisableAntennaResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderEnableAntennaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderEnableAntenna", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderEnableAntennaRequestBody Body;
        
        public ReaderEnableAntennaRequest() {
        }
        
        public ReaderEnableAntennaRequest(MelleVia.Printing.Management.RfidServerService.ReaderEnableAntennaRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderEnableAntennaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int antennaId;
        
        public ReaderEnableAntennaRequestBody() {
        }
        
        public ReaderEnableAntennaRequestBody(string connectionId, int antennaId) {
            this.connectionId = connectionId;
            this.antennaId = antennaId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderEnableAntennaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderEnableAntennaResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderEnableAntennaResponseBody Body;
        
        public ReaderEnableAntennaResponse() {
        }
        
        public ReaderEnableAntennaResponse(MelleVia.Printing.Management.RfidServerService.ReaderEnableAntennaResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetCapabilitiesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderGetCapabilitiesResult;
        
        public ReaderGetCapabilitiesResponseBody() {
        }
        
        public ReaderGetCapabilitiesResponseBody(string ReaderGetCapabilitiesResult) {
            this.ReaderGetCapabilitiesResult = ReaderGetCapabilitiesResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderSetGPIOStatusResponseBody {
        
        public ReaderSetGPIOStatusResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTags", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsRequestBody Body;
        
        public ReaderLookupTagsRequest() {
        }
        
        public ReaderLookupTagsRequest(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsResponseBody Body;
        
        public ReaderLookupTagsResponse() {
        }
        
        public ReaderLookupTagsResponse(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderLookupTagsResult;
        
        public ReaderLookupTagsResponseBody() {
        }
        
        public ReaderLookupTagsResponseBody(string ReaderLookupTagsResult) {
            this.ReaderLookupTagsResult = ReaderLookupTagsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadEPCUIIRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadEPCUII", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadEPCUIIRequestBody Body;
        
        public ReaderReadEPCUIIRequest() {
        }
        
        public ReaderReadEPCUIIRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadEPCUIIRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadEPCUIIResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadEPCUIIResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadEPCUIIResponseBody Body;
        
        public ReaderReadEPCUIIResponse() {
        }
        
        public ReaderReadEPCUIIResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadEPCUIIResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadRESERVEDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadRESERVEDResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadRESERVEDResponseBody Body;
        
        public ReaderReadRESERVEDResponse() {
        }
        
        public ReaderReadRESERVEDResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadRESERVEDResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadTIDRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadTID", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadTIDRequestBody Body;
        
        public ReaderReadTIDRequest() {
        }
        
        public ReaderReadTIDRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadTIDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadTIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadTIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadTIDResponseBody Body;
        
        public ReaderReadTIDResponse() {
        }
        
        public ReaderReadTIDResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadTIDResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadTIDsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadTIDs", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadTIDsRequestBody Body;
        
        public ReaderReadTIDsRequest() {
        }
        
        public ReaderReadTIDsRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadTIDsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadTIDsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int readTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadTIDsRequestBody() {
        }
        
        public ReaderReadTIDsRequestBody(string connectionId, int readTime, int accessPassword) {
            this.connectionId = connectionId;
            this.readTime = readTime;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadTIDsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadTIDsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadTIDsResponseBody Body;
        
        public ReaderReadTIDsResponse() {
        }
        
        public ReaderReadTIDsResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadTIDsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadUSERRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadUSER", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadUSERRequestBody Body;
        
        public ReaderReadUSERRequest() {
        }
        
        public ReaderReadUSERRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadUSERRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadUSERResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadUSERResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadUSERResponseBody Body;
        
        public ReaderReadUSERResponse() {
        }
        
        public ReaderReadUSERResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadUSERResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadUSERsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadUSERs", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadUSERsRequestBody Body;
        
        public ReaderReadUSERsRequest() {
        }
        
        public ReaderReadUSERsRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadUSERsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadUSERsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadUSERsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadUSERsResponseBody Body;
        
        public ReaderReadUSERsResponse() {
        }
        
        public ReaderReadUSERsResponse(MelleVia.Printing.Management.RfidServerService.ReaderReadUSERsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadUSERsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadUSERsResult;
        
        public ReaderReadUSERsResponseBody() {
        }
        
        public ReaderReadUSERsResponseBody(string ReaderReadUSERsResult) {
            this.ReaderReadUSERsResult = ReaderReadUSERsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderSetTransmitPowerRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderSetTransmitPower", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderSetTransmitPowerRequestBody Body;
        
        public ReaderSetTransmitPowerRequest() {
        }
        
        public ReaderSetTransmitPowerRequest(MelleVia.Printing.Management.RfidServerService.ReaderSetTransmitPowerRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderSetTransmitPowerRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int antennaId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int powerLevel;
        
        public ReaderSetTransmitPowerRequestBody() {
        }
        
        public ReaderSetTransmitPowerRequestBody(string connectionId, int antennaId, int powerLevel) {
            this.connectionId = connectionId;
            this.antennaId = antennaId;
            this.powerLevel = powerLevel;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderSetTransmitPowerResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderSetTransmitPowerResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderSetTransmitPowerResponseBody Body;
        
        public ReaderSetTransmitPowerResponse() {
        }
        
        public ReaderSetTransmitPowerResponse(MelleVia.Printing.Management.RfidServerService.ReaderSetTransmitPowerResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderSetTransmitPowerResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public decimal ReaderSetTransmitPowerResult;
        
        public ReaderSetTransmitPowerResponseBody() {
        }
        
        public ReaderSetTransmitPowerResponseBody(decimal ReaderSetTransmitPowerResult) {
            this.ReaderSetTransmitPowerResult = ReaderSetTransmitPowerResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEPCUIIRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEPCUII", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIRequestBody Body;
        
        public ReaderWriteEPCUIIRequest() {
        }
        
        public ReaderWriteEPCUIIRequest(MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderWriteEPCUIIRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string epcuii;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int accessPassword;
        
        public ReaderWriteEPCUIIRequestBody() {
        }
        
        public ReaderWriteEPCUIIRequestBody(string connectionId, string tagId, string epcuii, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.epcuii = epcuii;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEPCUIIResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEPCUIIResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIResponseBody Body;
        
        public ReaderWriteEPCUIIResponse() {
        }
        
        public ReaderWriteEPCUIIResponse(MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderWriteEPCUIIResponseBody {
        
        public ReaderWriteEPCUIIResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEPCUIIforTIDRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEPCUIIforTID", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIforTIDRequestBody Body;
        
        public ReaderWriteEPCUIIforTIDRequest() {
        }
        
        public ReaderWriteEPCUIIforTIDRequest(MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIforTIDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderWriteEPCUIIforTIDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string tid;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string epcuii;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int accessPassword;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool _lock;
        
        public ReaderWriteEPCUIIforTIDRequestBody() {
        }
        
        public ReaderWriteEPCUIIforTIDRequestBody(string connectionId, string tagId, string tid, string epcuii, int accessPassword, bool _lock) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.tid = tid;
            this.epcuii = epcuii;
            this.accessPassword = accessPassword;
            this._lock = _lock;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEPCUIIforTIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEPCUIIforTIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIforTIDResponseBody Body;
        
        public ReaderWriteEPCUIIforTIDResponse() {
        }
        
        public ReaderWriteEPCUIIforTIDResponse(MelleVia.Printing.Management.RfidServerService.ReaderWriteEPCUIIforTIDResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderWriteEPCUIIforTIDResponseBody {
        
        public ReaderWriteEPCUIIforTIDResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEpcUiiWithBankRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEpcUiiWithBank", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEpcUiiWithBankRequestBody Body;
        
        public ReaderWriteEpcUiiWithBankRequest() {
        }
        
        public ReaderWriteEpcUiiWithBankRequest(MelleVia.Printing.Management.RfidServerService.ReaderWriteEpcUiiWithBankRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderWriteEpcUiiWithBankRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string epcUii;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userBank;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int accessPassword;
        
        public ReaderWriteEpcUiiWithBankRequestBody() {
        }
        
        public ReaderWriteEpcUiiWithBankRequestBody(string connectionId, string tagId, string epcUii, string userBank, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.epcUii = epcUii;
            this.userBank = userBank;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderWriteEpcUiiWithBankResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderWriteEpcUiiWithBankResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderWriteEpcUiiWithBankResponseBody Body;
        
        public ReaderWriteEpcUiiWithBankResponse() {
        }
        
        public ReaderWriteEpcUiiWithBankResponse(MelleVia.Printing.Management.RfidServerService.ReaderWriteEpcUiiWithBankResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderWriteEpcUiiWithBankResponseBody {
        
        public ReaderWriteEpcUiiWithBankResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetTagsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetTags", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetTagsRequestBody Body;
        
        public ReaderGetTagsRequest() {
        }
        
        public ReaderGetTagsRequest(MelleVia.Printing.Management.RfidServerService.ReaderGetTagsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetTagsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long afterTagNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long maxTagCount;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string commandId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string antennaId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.DateTime lowDate;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime highDate;
        
        public ReaderGetTagsRequestBody() {
        }
        
        public ReaderGetTagsRequestBody(string connectionId, long afterTagNumber, long maxTagCount, string commandId, string antennaId, System.DateTime lowDate, System.DateTime highDate) {
            this.connectionId = connectionId;
            this.afterTagNumber = afterTagNumber;
            this.maxTagCount = maxTagCount;
            this.commandId = commandId;
            this.antennaId = antennaId;
            this.lowDate = lowDate;
            this.highDate = highDate;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetTagsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetTagsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetTagsResponseBody Body;
        
        public ReaderGetTagsResponse() {
        }
        
        public ReaderGetTagsResponse(MelleVia.Printing.Management.RfidServerService.ReaderGetTagsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetTagsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderGetTagsResult;
        
        public ReaderGetTagsResponseBody() {
        }
        
        public ReaderGetTagsResponseBody(string ReaderGetTagsResult) {
            this.ReaderGetTagsResult = ReaderGetTagsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterKnownObjectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterKnownObject", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectRequestBody Body;
        
        public RegisterKnownObjectRequest() {
        }
        
        public RegisterKnownObjectRequest(MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class RegisterKnownObjectRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string pcPlusTagIdHex;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionId;
        
        public RegisterKnownObjectRequestBody() {
        }
        
        public RegisterKnownObjectRequestBody(string pcPlusTagIdHex, string transactionId) {
            this.pcPlusTagIdHex = pcPlusTagIdHex;
            this.transactionId = transactionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterKnownObjectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterKnownObjectResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectResponseBody Body;
        
        public RegisterKnownObjectResponse() {
        }
        
        public RegisterKnownObjectResponse(MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class RegisterKnownObjectResponseBody {
        
        public RegisterKnownObjectResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterKnownObjectsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterKnownObjects", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectsRequestBody Body;
        
        public RegisterKnownObjectsRequest() {
        }
        
        public RegisterKnownObjectsRequest(MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class RegisterKnownObjectsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ArrayOfString pcPlusTagIdHexes;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionId;
        
        public RegisterKnownObjectsRequestBody() {
        }
        
        public RegisterKnownObjectsRequestBody(MelleVia.Printing.Management.RfidServerService.ArrayOfString pcPlusTagIdHexes, string transactionId) {
            this.pcPlusTagIdHexes = pcPlusTagIdHexes;
            this.transactionId = transactionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterKnownObjectsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterKnownObjectsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectsResponseBody Body;
        
        public RegisterKnownObjectsResponse() {
        }
        
        public RegisterKnownObjectsResponse(MelleVia.Printing.Management.RfidServerService.RegisterKnownObjectsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class RegisterKnownObjectsResponseBody {
        
        public RegisterKnownObjectsResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SellRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Sell", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.SellRequestBody Body;
        
        public SellRequest() {
        }
        
        public SellRequest(MelleVia.Printing.Management.RfidServerService.SellRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SellRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ArrayOfString epcUiiBanksOfTags;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionId;
        
        public SellRequestBody() {
        }
        
        public SellRequestBody(MelleVia.Printing.Management.RfidServerService.ArrayOfString epcUiiBanksOfTags, string transactionId) {
            this.epcUiiBanksOfTags = epcUiiBanksOfTags;
            this.transactionId = transactionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SellResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SellResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.SellResponseBody Body;
        
        public SellResponse() {
        }
        
        public SellResponse(MelleVia.Printing.Management.RfidServerService.SellResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class SellResponseBody {
        
        public SellResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReturnRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Return", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReturnRequestBody Body;
        
        public ReturnRequest() {
        }
        
        public ReturnRequest(MelleVia.Printing.Management.RfidServerService.ReturnRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReturnRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ArrayOfString epcUiiBanksOfTags;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionId;
        
        public ReturnRequestBody() {
        }
        
        public ReturnRequestBody(MelleVia.Printing.Management.RfidServerService.ArrayOfString epcUiiBanksOfTags, string transactionId) {
            this.epcUiiBanksOfTags = epcUiiBanksOfTags;
            this.transactionId = transactionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReturnResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReturnResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReturnResponseBody Body;
        
        public ReturnResponse() {
        }
        
        public ReturnResponse(MelleVia.Printing.Management.RfidServerService.ReturnResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReturnResponseBody {
        
        public ReturnResponseBody() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    [System.SerializableAttribute()]
    public class ArrayOfString : System.Collections.Generic.List<string> {
    }
}
