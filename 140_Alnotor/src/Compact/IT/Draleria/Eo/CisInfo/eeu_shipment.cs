namespace Alnotor.Compact.IT.Draleria.Eo.CisInfo {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class eeu_shipment {
        
        private string subject_idField;
        
        private string seller_idField;
        
        private string receiver_idField;
        
        private System.DateTime operation_dateField;
        
        private int contract_typeField;
        
        private string doc_numField;
        
        private string doc_dateField;
        
        private eeu_shipmentUnion[] order_detailsField;
        
        private int action_idField = 361;
		
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
            }
        }
        
        public string seller_id {
            get {
                return this.seller_idField;
            }
            set {
                this.seller_idField = value;
            }
        }
        
        public string receiver_id {
            get {
                return this.receiver_idField;
            }
            set {
                this.receiver_idField = value;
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
        
        public int contract_type {
            get {
                return this.contract_typeField;
            }
            set {
                this.contract_typeField = value;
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
        
        public string doc_date {
            get {
                return this.doc_dateField;
            }
            set {
                this.doc_dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable=false)]
        public eeu_shipmentUnion[] order_details {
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
    public partial class eeu_shipmentUnion {
        
        private object itemField;
        
        private decimal costField;
        
        private decimal vat_valueField;
        
        private bool vat_valueFieldSpecified;
		
        [XmlElementAttribute("sgtin", typeof(string))]
        [XmlElementAttribute("sscc_detail", typeof(eeu_shipmentUnionSscc_detail))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public decimal cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public decimal vat_value {
            get {
                return this.vat_valueField;
            }
            set {
                this.vat_valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vat_valueSpecified {
            get {
                return this.vat_valueFieldSpecified;
            }
            set {
                this.vat_valueFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class eeu_shipmentUnionSscc_detail {
        
        private string ssccField;
        
        private eeu_shipmentUnionSscc_detailDetail[] detailField;
		
        public string sscc {
            get {
                return this.ssccField;
            }
            set {
                this.ssccField = value;
            }
        }
        
        [XmlElementAttribute("detail")]
        public eeu_shipmentUnionSscc_detailDetail[] detail {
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
    public partial class eeu_shipmentUnionSscc_detailDetail {
        
        private string gtinField;
        
        private string series_numberField;
        
        private decimal costField;
        
        private decimal vat_valueField;
        
        private bool vat_valueFieldSpecified;
		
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
        
        public decimal cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public decimal vat_value {
            get {
                return this.vat_valueField;
            }
            set {
                this.vat_valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vat_valueSpecified {
            get {
                return this.vat_valueFieldSpecified;
            }
            set {
                this.vat_valueFieldSpecified = value;
            }
        }
    }
}
