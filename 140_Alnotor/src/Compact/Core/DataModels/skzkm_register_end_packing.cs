namespace Alnotor.Compact.Core.DataModels
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class skzkm_register_end_packing {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private int order_typeField;
        
        private string owner_idField;
        
        private string series_numberField;
        
        private string expiration_dateField;
        
        private string gtinField;
        
        private string[] signsField;
        
        private skzkm_info_type device_infoField;
        
        private int action_idField;
        
        public skzkm_register_end_packing() {
            this.action_idField = 10311;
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
        
        public int order_type {
            get {
                return this.order_typeField;
            }
            set {
                this.order_typeField = value;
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
        
        public skzkm_info_type device_info {
            get {
                return this.device_infoField;
            }
            set {
                this.device_infoField = value;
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
