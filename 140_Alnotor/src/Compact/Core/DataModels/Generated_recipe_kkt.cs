namespace Alnotor.Compact.Core.DataModels
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class recipe_kkt {
        
        private string subject_idField;
        
        private string innField;
        
        private recipe_kktReceipt[] recipe_detailsField;
        
        private int action_idField;
        
        public recipe_kkt() {
            this.action_idField = 10522;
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
        public recipe_kktReceipt[] recipe_details {
            get {
                return this.recipe_detailsField;
            }
            set {
                this.recipe_detailsField = value;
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
    public class recipe_kktReceipt {
        
        private int typeField;
        
        private System.DateTime operation_dateField;
        
        private recipe_kktReceiptPrescription prescriptionField;
        
        private recipe_kktReceiptItem[] itemsField;
        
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
        
        public recipe_kktReceiptPrescription prescription {
            get {
                return this.prescriptionField;
            }
            set {
                this.prescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public recipe_kktReceiptItem[] items {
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
    public class recipe_kktReceiptPrescription {
        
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
    public class recipe_kktReceiptItem {
        
        private string sgtinField;
        
        private string sold_partField;
        
        public string sgtin {
            get {
                return this.sgtinField;
            }
            set {
                this.sgtinField = value;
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
