namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class foreign_import {
        
        private string subject_idField;
        
        private string seller_idField;
        
        private string shipper_idField;
        
        private string custom_receiver_idField;
        
        private System.DateTime operation_dateField;
        
        private int contract_typeField;
        
        private string doc_numField;
        
        private string doc_dateField;
        
        private foreign_importOrder_details order_detailsField;
        
        private int action_idField;
        
        public foreign_import() {
            this.action_idField = 332;
        }
        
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
        
        public string shipper_id {
            get {
                return this.shipper_idField;
            }
            set {
                this.shipper_idField = value;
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
        
        public foreign_importOrder_details order_details {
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
