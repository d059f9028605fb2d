namespace Alnotor.Compact.Core.DataModels
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class skzkm_recipe {
        
        private string subject_idField;
        
        private System.DateTime operation_dateField;
        
        private string doc_dateField;
        
        private string doc_seriesField;
        
        private string doc_numField;
        
        private skzkm_recipeUnion[] order_detailsField;
        
        private skzkm_info_type device_infoField;
        
        private int action_idField;
        
        public skzkm_recipe() {
            this.action_idField = 10521;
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
        
        public string doc_date {
            get {
                return this.doc_dateField;
            }
            set {
                this.doc_dateField = value;
            }
        }
        
        public string doc_series {
            get {
                return this.doc_seriesField;
            }
            set {
                this.doc_seriesField = value;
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable=false)]
        public skzkm_recipeUnion[] order_details {
            get {
                return this.order_detailsField;
            }
            set {
                this.order_detailsField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class skzkm_recipeUnion {
        
        private string sgtinField;
        
        private string sold_partField;
        
        public string sgtin {
            get {
                return this.sgtinField;
            }
            set {
                this.sgtinField = value;
            }
        }
        
        public string sold_part {
            get {
                return this.sold_partField;
            }
            set {
                this.sold_partField = value;
            }
        }
    }
}
