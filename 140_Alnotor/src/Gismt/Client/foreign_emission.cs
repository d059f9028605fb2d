namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class foreign_emission {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private string packing_idField;
        
        private string control_idField;
        
        private string series_numberField;
        
        private string expiration_dateField;
        
        private string gtinField;
        
        private string[] signsField;
        
        private int action_idField;
        
        public foreign_emission() {
            this.action_idField = 321;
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
        
        public string series_number {
            get {
                return this.series_numberField;
            }
            set {
                this.series_numberField = value;
            }
        }
        
        public string expiration_date {
            get {
                return this.expiration_dateField;
            }
            set {
                this.expiration_dateField = value;
            }
        }
        
        public string gtin {
            get {
                return this.gtinField;
            }
            set {
                this.gtinField = value;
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
}
