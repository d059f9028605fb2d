namespace Alnotor.Gismt.Client {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class register_control_samples {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private int control_samples_typeField;
        
        private string[] signsField;
        
        private int action_idField;
        
        public register_control_samples() {
            this.action_idField = 312;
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
        
        public int control_samples_type {
            get {
                return this.control_samples_typeField;
            }
            set {
                this.control_samples_typeField = value;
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
