namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class fts_dataUnionSscc_detailDetail {
        private string gtinField;
        
        private string series_numberField;
        
        private decimal customs_valueField;
        
        private confnum_info_type confnum_infoField;
        
        public string gtin {
            get {
                return this.gtinField;
            }
            set {
                this.gtinField = value;
            }
        }
        
        public string series_number {
            get {
                return this.series_numberField;
            }
            set {
                this.series_numberField = value;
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
