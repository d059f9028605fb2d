namespace MelleVia.Printing.Management.RfidServerService {
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderSetGPIOStatusRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderSetGPIOStatus", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderSetGPIOStatusRequestBody Body;
        
        public ReaderSetGPIOStatusRequest() {
        }
        
        public ReaderSetGPIOStatusRequest(MelleVia.Printing.Management.RfidServerService.ReaderSetGPIOStatusRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderSetGPIOStatusRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int index;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool status;
        
        public ReaderSetGPIOStatusRequestBody() {
        }
        
        public ReaderSetGPIOStatusRequestBody(string connectionId, int index, bool status) {
            this.connectionId = connectionId;
            this.index = index;
            this.status = status;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderSetGPIOStatusResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderSetGPIOStatusResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderSetGPIOStatusResponseBody Body;
        
        public ReaderSetGPIOStatusResponse() {
        }
        
        public ReaderSetGPIOStatusResponse(MelleVia.Printing.Management.RfidServerService.ReaderSetGPIOStatusResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsRequestBody {
        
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
        
        public ReaderLookupTagsRequestBody() {
        }
        
        public ReaderLookupTagsRequestBody(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved) {
            this.connectionId = connectionId;
            this.readTime = readTime;
            this.password = password;
            this.readTid = readTid;
            this.readUser = readUser;
            this.readReserved = readReserved;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsTimeRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsTime", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsTimeRequestBody Body;
        
        public ReaderLookupTagsTimeRequest() {
        }
        
        public ReaderLookupTagsTimeRequest(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsTimeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsTimeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int readTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int password;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool readTid;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool readUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool readReserved;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int dueTime;
        
        public ReaderLookupTagsTimeRequestBody() {
        }
        
        public ReaderLookupTagsTimeRequestBody(string connectionId, int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime) {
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
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderLookupTagsTimeResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderLookupTagsTimeResponse", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsTimeResponseBody Body;
        
        public ReaderLookupTagsTimeResponse() {
        }
        
        public ReaderLookupTagsTimeResponse(MelleVia.Printing.Management.RfidServerService.ReaderLookupTagsTimeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderLookupTagsTimeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderLookupTagsTimeResult;
        
        public ReaderLookupTagsTimeResponseBody() {
        }
        
        public ReaderLookupTagsTimeResponseBody(string ReaderLookupTagsTimeResult) {
            this.ReaderLookupTagsTimeResult = ReaderLookupTagsTimeResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadEPCUIIRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadEPCUIIRequestBody() {
        }
        
        public ReaderReadEPCUIIRequestBody(string connectionId, string tagId, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadEPCUIIResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadEPCUIIResult;
        
        public ReaderReadEPCUIIResponseBody() {
        }
        
        public ReaderReadEPCUIIResponseBody(string ReaderReadEPCUIIResult) {
            this.ReaderReadEPCUIIResult = ReaderReadEPCUIIResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReaderReadRESERVEDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReaderReadRESERVED", Namespace="http://tempuri.org/", Order=0)]
        public MelleVia.Printing.Management.RfidServerService.ReaderReadRESERVEDRequestBody Body;
        
        public ReaderReadRESERVEDRequest() {
        }
        
        public ReaderReadRESERVEDRequest(MelleVia.Printing.Management.RfidServerService.ReaderReadRESERVEDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadRESERVEDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadRESERVEDRequestBody() {
        }
        
        public ReaderReadRESERVEDRequestBody(string connectionId, string tagId, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadRESERVEDResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadRESERVEDResult;
        
        public ReaderReadRESERVEDResponseBody() {
        }
        
        public ReaderReadRESERVEDResponseBody(string ReaderReadRESERVEDResult) {
            this.ReaderReadRESERVEDResult = ReaderReadRESERVEDResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadTIDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadTIDRequestBody() {
        }
        
        public ReaderReadTIDRequestBody(string connectionId, string tagId, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadTIDResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadTIDResult;
        
        public ReaderReadTIDResponseBody() {
        }
        
        public ReaderReadTIDResponseBody(string ReaderReadTIDResult) {
            this.ReaderReadTIDResult = ReaderReadTIDResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadTIDsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadTIDsResult;
        
        public ReaderReadTIDsResponseBody() {
        }
        
        public ReaderReadTIDsResponseBody(string ReaderReadTIDsResult) {
            this.ReaderReadTIDsResult = ReaderReadTIDsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadUSERRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string tagId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadUSERRequestBody() {
        }
        
        public ReaderReadUSERRequestBody(string connectionId, string tagId, int accessPassword) {
            this.connectionId = connectionId;
            this.tagId = tagId;
            this.accessPassword = accessPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadUSERResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ReaderReadUSERResult;
        
        public ReaderReadUSERResponseBody() {
        }
        
        public ReaderReadUSERResponseBody(string ReaderReadUSERResult) {
            this.ReaderReadUSERResult = ReaderReadUSERResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ReaderReadUSERsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string connectionId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int readTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int accessPassword;
        
        public ReaderReadUSERsRequestBody() {
        }
        
        public ReaderReadUSERsRequestBody(string connectionId, int readTime, int accessPassword) {
            this.connectionId = connectionId;
            this.readTime = readTime;
            this.accessPassword = accessPassword;
        }
    }
}
