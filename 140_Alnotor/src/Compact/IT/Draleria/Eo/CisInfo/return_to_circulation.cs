namespace Alnotor.Compact.IT.Draleria.Eo.CisInfo {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class return_to_circulation {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private int withdrawal_reasonField;
        
        private int reason_returnField;
        
        private bool reason_returnFieldSpecified;
        
        private string[] order_detailsField;
        
        private int action_idField = 391;
		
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
        
        public int withdrawal_reason {
            get {
                return this.withdrawal_reasonField;
            }
            set {
                this.withdrawal_reasonField = value;
            }
        }
        
        public int reason_return {
            get {
                return this.reason_returnField;
            }
            set {
                this.reason_returnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reason_returnSpecified {
            get {
                return this.reason_returnFieldSpecified;
            }
            set {
                this.reason_returnFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("sgtin", IsNullable=false)]
        public string[] order_details {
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
}
