namespace Alnotor.Compact.Core.DataModels
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class retail_sell_kkt {
        
        private string subject_idField;
        
        private string innField;
        
        private retail_sell_kktReceipt[] sell_detailsField;
        
        private int action_idField;
        
        public retail_sell_kkt() {
            this.action_idField = 10511;
        }
        
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
            }
        }
        
        public string inn {
            get {
                return this.innField;
            }
            set {
                this.innField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("receipt", IsNullable=false)]
        public retail_sell_kktReceipt[] sell_details {
            get {
                return this.sell_detailsField;
            }
            set {
                this.sell_detailsField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class retail_sell_kktReceipt {
        
        private int typeField;
        
        private System.DateTime operation_dateField;
        
        private retail_sell_kktReceiptPrescription prescriptionField;
        
        private retail_sell_kktReceiptItem[] itemsField;
        
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
        
        public retail_sell_kktReceiptPrescription prescription {
            get {
                return this.prescriptionField;
            }
            set {
                this.prescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public retail_sell_kktReceiptItem[] items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class retail_sell_kktReceiptPrescription {
        
        private string doc_dateField;
        
        private string doc_seriesField;
        
        private string doc_numField;
        
        public string doc_date {
            get {
                return this.doc_dateField;
            }
            set {
                this.doc_dateField = value;
            }
        }
        
        public string doc_series {
            get {
                return this.doc_seriesField;
            }
            set {
                this.doc_seriesField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class retail_sell_kktReceiptItem {
        
        private string sgtinField;
        
        private decimal costField;
        
        private decimal vat_valueField;
        
        private bool vat_valueFieldSpecified;
        
        private decimal discountField;
        
        private bool discountFieldSpecified;
        
        private string sold_partField;
        
        public string sgtin {
            get {
                return this.sgtinField;
            }
            set {
                this.sgtinField = value;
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
        
        public decimal discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountSpecified {
            get {
                return this.discountFieldSpecified;
            }
            set {
                this.discountFieldSpecified = value;
            }
        }
        
        public string sold_part {
            get {
                return this.sold_partField;
            }
            set {
                this.sold_partField = value;
            }
        }
    }
}
