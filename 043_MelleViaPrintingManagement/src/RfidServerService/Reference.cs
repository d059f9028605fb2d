namespace MelleVia.Printing.Management.RfidServerService {
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetEventsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderGetEventsRequestBody() {
        }
        
        public ReaderGetEventsRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetEventsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetEventsResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetEventsResponseBody Body;
        
        public ReaderGetEventsResponse() {
        }
        
        public ReaderGetEventsResponse(MelleVia.Printing.Management.RfidServerService.ReaderGetEventsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderId", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderIdRequestBody Body;
        
        public ReaderIdRequest() {
        }
        
        public ReaderIdRequest(MelleVia.Printing.Management.RfidServerService.ReaderIdRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderIsConnectedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderIsConnected", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderIsConnectedRequestBody Body;
        
        public ReaderIsConnectedRequest() {
        }
        
        public ReaderIsConnectedRequest(MelleVia.Printing.Management.RfidServerService.ReaderIsConnectedRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderIsConnectedResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderIsConnectedResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderIsConnectedResponseBody Body;
        
        public ReaderIsConnectedResponse() {
        }
        
        public ReaderIsConnectedResponse(MelleVia.Printing.Management.RfidServerService.ReaderIsConnectedResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderIsConnectedResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool ReaderIsConnectedResult;
        
        public ReaderIsConnectedResponseBody() {
        }
        
        public ReaderIsConnectedResponseBody(bool ReaderIsConnectedResult) {
            this.ReaderIsConnectedResult = ReaderIsConnectedResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsBeginRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int readTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public uint password;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool readTid;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool readUser;

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool readReserved;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int dueTime;
        
        public ReaderLookupTagsBeginRequestBody() {
        }
        
        public ReaderLookupTagsBeginRequestBody(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime) {
            this.connectionId = connectionId;
            this.readTime = readTime;
            this.password = password;
            this.readTid = readTid;
            this.readUser = readUser;
            this.readReserved = readReserved;
            this.dueTime = dueTime;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsBeginResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderLookupTagsBeginResult;
        
        public ReaderLookupTagsBeginResponseBody() {
        }
        
        public ReaderLookupTagsBeginResponseBody(string ReaderLookupTagsBeginResult) {
            this.ReaderLookupTagsBeginResult = ReaderLookupTagsBeginResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsEndRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsEnd", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsEndRequestBody Body;
        
        public ReaderLookupTagsEndRequest() {
        }
        
        public ReaderLookupTagsEndRequest(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsEndRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsEndResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderLookupTagsEndResult;
        
        public ReaderLookupTagsEndResponseBody() {
        }
        
        public ReaderLookupTagsEndResponseBody(string ReaderLookupTagsEndResult) {
            this.ReaderLookupTagsEndResult = ReaderLookupTagsEndResult;
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ReaderEnableAntennaResponseBody {
        
        public ReaderEnableAntennaResponseBody() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetCapabilitiesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetCapabilities", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetCapabilitiesRequestBody Body;
        
        public ReaderGetCapabilitiesRequest() {
        }
        
        public ReaderGetCapabilitiesRequest(MelleVia.Printing.Management.RfidServerService.ReaderGetCapabilitiesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderGetCapabilitiesRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        public ReaderGetCapabilitiesRequestBody() {
        }
        
        public ReaderGetCapabilitiesRequestBody(string connectionId) {
            this.connectionId = connectionId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderGetCapabilitiesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderGetCapabilitiesResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderGetCapabilitiesResponseBody Body;
        
        public ReaderGetCapabilitiesResponse() {
        }
        
        public ReaderGetCapabilitiesResponse(MelleVia.Printing.Management.RfidServerService.ReaderGetCapabilitiesResponseBody Body) {
            this.Body = Body;
        }
    }
}
