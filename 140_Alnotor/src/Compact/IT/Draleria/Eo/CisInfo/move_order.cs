namespace Alnotor.Compact.IT.Draleria.Eo.CisInfo {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class move_order {
        
        private string subject_idField;
        
        private string receiver_idField;
        
        private System.DateTime operation_dateField;
        
        private string doc_numField;
        
        private string doc_dateField;
        
        private int turnover_typeField;
        
        private int sourceField;
        
        private int contract_typeField;
        
        private string contract_numField;
        
        private move_orderUnion[] order_detailsField;
        
        private int action_idField = 415;
		
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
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
        
        public int turnover_type {
            get {
                return this.turnover_typeField;
            }
            set {
                this.turnover_typeField = value;
            }
        }
        
        public int source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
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
        
        public string contract_num {
            get {
                return this.contract_numField;
            }
            set {
                this.contract_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable=false)]
        public move_orderUnion[] order_details {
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
    public partial class move_orderUnion {
        
        private object itemField;
        
        private decimal costField;
        
        private decimal vat_valueField;
        
        private bool vat_valueFieldSpecified;
		
        [XmlElementAttribute("sgtin", typeof(string))]
        [XmlElementAttribute("sscc_detail", typeof(move_orderUnionSscc_detail))]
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
    public partial class move_orderUnionSscc_detail {
        
        private string ssccField;
        
        private move_orderUnionSscc_detailDetail[] detailField;
		
        public string sscc {
            get {
                return this.ssccField;
            }
            set {
                this.ssccField = value;
            }
        }
        
        [XmlElementAttribute("detail")]
        public move_orderUnionSscc_detailDetail[] detail {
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
    public partial class move_orderUnionSscc_detailDetail {
        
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
