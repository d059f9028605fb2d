namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class change_information {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private change_informationDetails detailsField;
        
        private string[] signsField;
        
        private int action_idField;
        
        public change_information() {
            this.action_idField = 253;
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
        
        public change_informationDetails details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("sgtin", IsNullable=false)]
        public string[] signs {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class change_informationDetails {
        
        private string expiration_dateField;
        
        private string series_numberField;
        
        private string owner_idField;
        
        private string packing_idField;
        
        private string control_idField;
        
        public string expiration_date {
            get {
                return this.expiration_dateField;
            }
            set {
                this.expiration_dateField = value;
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
        
        public string owner_id {
            get {
                return this.owner_idField;
            }
            set {
                this.owner_idField = value;
            }
        }
        
        public string packing_id {
            get {
                return this.packing_idField;
            }
            set {
                this.packing_idField = value;
            }
        }
        
        public string control_id {
            get {
                return this.control_idField;
            }
            set {
                this.control_idField = value;
            }
        }
    }
}
