namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class custom_move {
        
        private string subject_idField;
        
        private string custom_shipper_idField;
        
        private string custom_receiver_idField;
        
        private System.DateTime operation_dateField;
        
        private custom_moveOrder_details order_detailsField;
        
        private int action_idField;
        
        public custom_move() {
            this.action_idField = 334;
        }
        
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
            }
        }
        
        public string custom_shipper_id {
            get {
                return this.custom_shipper_idField;
            }
            set {
                this.custom_shipper_idField = value;
            }
        }
        
        public string custom_receiver_id {
            get {
                return this.custom_receiver_idField;
            }
            set {
                this.custom_receiver_idField = value;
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
        
        public custom_moveOrder_details order_details {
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
