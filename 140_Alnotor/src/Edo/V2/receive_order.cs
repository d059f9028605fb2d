namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class receive_order
    {

        private string subject_idField;

        private string shipper_idField;

        private System.DateTime operation_dateField;

        private string doc_numField;

        private string doc_dateField;

        private int receive_typeField;

        private int sourceField;

        private int contract_typeField;

        private string contract_numField;

        private receive_orderUnion[] order_detailsField;

        private int action_idField;

        public receive_order()
        {
            this.action_idField = 416;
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

        public string shipper_id
        {
            get
            {
                return this.shipper_idField;
            }
            set
            {
                this.shipper_idField = value;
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

        public int receive_type
        {
            get
            {
                return this.receive_typeField;
            }
            set
            {
                this.receive_typeField = value;
            }
        }

        public int source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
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

        public string contract_num
        {
            get
            {
                return this.contract_numField;
            }
            set
            {
                this.contract_numField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("union", IsNullable = false)]
        public receive_orderUnion[] order_details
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
