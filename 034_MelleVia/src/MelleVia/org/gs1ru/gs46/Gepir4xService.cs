// The GEPIR 4 (GS1 registry) SOAP client's proxy, the half that gs1.cs does not hold, in the form wsdl.exe gives it:
// written from its callers (GEPIRService's key-licensee lookup, gs1.cs's async result types), only what they use.
// The service address is the setting MelleVia_org_gs1ru_gs46_Gepir4xService of the host's configuration.
namespace MelleVia.org.gs1ru.gs46 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Gepir4xServiceSoapBinding", Namespace="http://gepir4.ws.gs1.org/")]
    public partial class Gepir4xService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Gepir4xService() {
            this.Url = global::MelleVia.Properties.Settings.Default.MelleVia_org_gs1ru_gs46_Gepir4xService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getKeyLicenseeResponse", Namespace="http://gepir4.ws.gs1.org/")]
        public getKeyLicenseeResponse getKeyLicensee([System.Xml.Serialization.XmlElementAttribute("getKeyLicensee", Namespace="http://gepir4.ws.gs1.org/")] getKeyLicensee getKeyLicensee1) {
            object[] results = this.Invoke("getKeyLicensee", new object[] {
                        getKeyLicensee1});
            return ((getKeyLicenseeResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gepir4.ws.gs1.org/")]
    public class getKeyLicensee {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("getKeyLicensee", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("getKeyLicensee", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public GepirRequestedKeyType[] getKeyLicensee1;
    }
    
    /// <remarks/>
    public class GepirRequestedKeyType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RequestedKeyCodeType requestedKeyCode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string requestedKeyValue;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LanguageCodeType requestedLanguage;
    }
    
    /// <remarks/>
    public class RequestedKeyCodeType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeListVersion;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    /// <remarks/>
    public class LanguageCodeType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeListVersion;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gepir4.ws.gs1.org/")]
    public class getKeyLicenseeResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gepirParty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GepirPartyType[] gepirParty;
    }
    
    /// <remarks/>
    public class GepirPartyType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gS1CompanyPrefix;
    }
    
    // The results of the operations GEPIRService does not call: gs1.cs's async result types name them.
    
    /// <remarks/>
    public class RootDirectoryType {
    }
    
    /// <remarks/>
    public class getPrefixLicenseeResponse {
    }
    
    /// <remarks/>
    public class getRouterDetailResponse {
    }
    
    /// <remarks/>
    public class getPartyByNameResponse {
    }
    
    /// <remarks/>
    public class getItemByGTINResponse {
    }
}
