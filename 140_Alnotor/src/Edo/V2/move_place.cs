namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class move_place
    {

        private string subject_idField;

        private string receiver_idField;

        private System.DateTime operation_dateField;

        private string doc_numField;

        private string doc_dateField;

        private move_placeOrder_details order_detailsField;

        private int action_idField;

        public move_place()
        {
            this.action_idField = 431;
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

        public string receiver_id
        {
            get
            {
                return this.receiver_idField;
            }
            set
            {
                this.receiver_idField = value;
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

        public move_placeOrder_details order_details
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
