namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class move_unregistered_orderUnion
    {

        private object itemField;

        private decimal costField;

        private decimal vat_valueField;

        private bool vat_valueFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("sgtin", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("sscc_detail", typeof(move_unregistered_orderUnionSscc_detail))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        public decimal cost
        {
            get
            {
                return this.costField;
            }
            set
            {
                this.costField = value;
            }
        }

        public decimal vat_value
        {
            get
            {
                return this.vat_valueField;
            }
            set
            {
                this.vat_valueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vat_valueSpecified
        {
            get
            {
                return this.vat_valueFieldSpecified;
            }
            set
            {
                this.vat_valueFieldSpecified = value;
            }
        }
    }
}
