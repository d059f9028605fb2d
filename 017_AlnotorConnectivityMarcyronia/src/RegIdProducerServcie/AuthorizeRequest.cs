namespace Alnotor.Connectivity.Marcyronia.RegIdProducerServcie {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class AuthorizeRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Authorize", Namespace="http://tempuri.org/", Order=0)]
        public Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeRequestBody Body;
        
        /// <remarks/>
        public AuthorizeRequest() {
        }
        
        /// <remarks/>
        public AuthorizeRequest(Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeRequestBody Body) {
            this.Body = Body;
        }
    }
}
