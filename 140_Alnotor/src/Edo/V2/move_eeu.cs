namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class move_eeu
    {

        private string subject_idField;

        private System.DateTime operation_dateField;

        private info_org_eeu_type info_org_eeuField;

        private string doc_numField;

        private string doc_dateField;

        private int contract_typeField;

        private move_eeuUnion[] order_detailsField;

        private int action_idField;

        public move_eeu()
        {
            this.action_idField = 461;
        }

        public string subject_id
        {
            get
            {
                return this.subject_idField;
            }
            set
            {
                this.subject_idField = value;
            }
        }

        public System.DateTime operation_date
        {
            get
            {
                return this.operation_dateField;
            }
            set
            {
                this.operation_dateField = value;
            }
        }

        public info_org_eeu_type info_org_eeu
        {
            get
            {
                return this.info_org_eeuField;
            }
            set
            {
                this.info_org_eeuField = value;
            }
        }

        public string doc_num
        {
            get
            {
                return this.doc_numField;
            }
            set
            {
                this.doc_numField = value;
            }
        }

        public string doc_date
        {
            get
            {
                return this.doc_dateField;
            }
            set
            {
                this.doc_dateField = value;
            }
        }

        public int contract_type
        {
            get
            {
                return this.contract_typeField;
            }
            set
            {
                this.contract_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable = false)]
        public move_eeuUnion[] order_details
        {
            get
            {
                return this.order_detailsField;
            }
            set
            {
                this.order_detailsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int action_id
        {
            get
            {
                return this.action_idField;
            }
            set
            {
                this.action_idField = value;
            }
        }
    }
}
