namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class register_product_emission {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private int confirm_docField;
        
        private string doc_numField;
        
        private string doc_dateField;
        
        private register_product_emissionSigns signsField;
        
        private int action_idField;
        
        public register_product_emission() {
            this.action_idField = 313;
        }
        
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
        
        public int confirm_doc {
            get {
                return this.confirm_docField;
            }
            set {
                this.confirm_docField = value;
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
        
        public register_product_emissionSigns signs {
            get {
                return this.signsField;
            }
            set {
                this.signsField = value;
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
}
