namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class refusal_receiver {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private string shipper_idField;
        
        private string reasonField;
        
        private bool confirm_pausedField;

        private bool confirm_pausedFieldSpecified;

        private refusal_receiverOrder_details order_detailsField;
        
        private int action_idField;
        
        public refusal_receiver() {
            this.action_idField = 252;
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
        
        public string shipper_id {
            get {
                return this.shipper_idField;
            }
            set {
                this.shipper_idField = value;
            }
        }
        
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public bool confirm_paused {
            get {
                return this.confirm_pausedField;
            }
            set {
                this.confirm_pausedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool confirm_pausedSpecified {
            get {
                return this.confirm_pausedFieldSpecified;
            }
            set {
                this.confirm_pausedFieldSpecified = value;
            }
        }

        public refusal_receiverOrder_details order_details {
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
