namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class fts_dataUnion {
        private object itemField;
        
        private decimal customs_valueField;
        
        private confnum_info_type confnum_infoField;
        
        [System.Xml.Serialization.XmlElementAttribute("sgtin", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("sscc_detail", typeof(fts_dataUnionSscc_detail))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public decimal customs_value {
            get {
                return this.customs_valueField;
            }
            set {
                this.customs_valueField = value;
            }
        }
        
        public confnum_info_type confnum_info {
            get {
                return this.confnum_infoField;
            }
            set {
                this.confnum_infoField = value;
            }
        }
    }
}
