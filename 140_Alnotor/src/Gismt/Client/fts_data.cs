namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class fts_data {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private fts_gtd_info_type fts_infoField;
        
        private int custom_procedure_codeField;
        
        private fts_dataUnion[] order_detailsField;
        
        private int action_idField;
        
        public fts_data() {
            this.action_idField = 335;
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
        
        public fts_gtd_info_type fts_info {
            get {
                return this.fts_infoField;
            }
            set {
                this.fts_infoField = value;
            }
        }
        
        public int custom_procedure_code {
            get {
                return this.custom_procedure_codeField;
            }
            set {
                this.custom_procedure_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable=false)]
        public fts_dataUnion[] order_details {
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
    public partial class fts_gtd_info_type {
        private string customs_codeField;
        
        private string registration_dateField;
        
        private string gtd_numberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string customs_code {
            get {
                return this.customs_codeField;
            }
            set {
                this.customs_codeField = value;
            }
        }
        
        public string registration_date {
            get {
                return this.registration_dateField;
            }
            set {
                this.registration_dateField = value;
            }
        }
        
        public string gtd_number {
            get {
                return this.gtd_numberField;
            }
            set {
                this.gtd_numberField = value;
            }
        }
    }
}
