namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class receive_orderUnion
    {

        private object itemField;

        private decimal costField;

        private decimal vat_valueField;

        [System.Xml.Serialization.XmlElementAttribute("sgtin", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("sscc_detail", typeof(receive_orderUnionSscc_detail))]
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
    }
}
