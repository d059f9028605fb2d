namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class fts_dataUnionSscc_detail {
        private string ssccField;
        
        private fts_dataUnionSscc_detailDetail[] detailField;
        
        public string sscc {
            get {
                return this.ssccField;
            }
            set {
                this.ssccField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("detail")]
        public fts_dataUnionSscc_detailDetail[] detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
    }
}
