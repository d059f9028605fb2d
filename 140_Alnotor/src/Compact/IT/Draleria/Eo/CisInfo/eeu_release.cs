namespace Alnotor.Compact.IT.Draleria.Eo.CisInfo {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class eeu_release {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private eeu_releaseUnion[] order_detailsField;
        
        private int action_idField = 363;
		
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
            }
        }
        
        public System.DateTime operation_date {
            get {
                return this.operation_dateField;
            }
            set {
                this.operation_dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable=false)]
        public eeu_releaseUnion[] order_details {
            get {
                return this.order_detailsField;
            }
            set {
                this.order_detailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int action_id {
            get {
                return this.action_idField;
            }
            set {
                this.action_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class eeu_releaseUnion {
        
        private object itemField;
        
        private confnum_info_type confnum_infoField;
		
        [XmlElementAttribute("sgtin", typeof(string))]
        [XmlElementAttribute("sscc_detail", typeof(eeu_releaseUnionSscc_detail))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class eeu_releaseUnionSscc_detail {
        
        private string ssccField;
        
        private eeu_releaseUnionSscc_detailDetail[] detailField;
		
        public string sscc {
            get {
                return this.ssccField;
            }
            set {
                this.ssccField = value;
            }
        }
        
        [XmlElementAttribute("detail")]
        public eeu_releaseUnionSscc_detailDetail[] detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class eeu_releaseUnionSscc_detailDetail {
        
        private string gtinField;
        
        private string series_numberField;
        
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
        
        public confnum_info_type confnum_info {
            get {
                return this.confnum_infoField;
            }
            set {
                this.confnum_infoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class confnum_info_type {
        
        private int confirm_docField;
        
        private string doc_dateField;
        
        private string doc_numField;
		
        public int confirm_doc {
            get {
                return this.confirm_docField;
            }
            set {
                this.confirm_docField = value;
            }
        }
        
        public string doc_date {
            get {
                return this.doc_dateField;
            }
            set {
                this.doc_dateField = value;
            }
        }
        
        public string doc_num {
            get {
                return this.doc_numField;
            }
            set {
                this.doc_numField = value;
            }
        }
    }
}
