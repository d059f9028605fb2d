namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class move_eeuUnionSscc_detailDetail
    {

        private string gtinField;

        private string series_numberField;

        private decimal costField;

        private decimal vat_valueField;

        private bool vat_valueFieldSpecified;

        public string gtin
        {
            get
            {
                return this.gtinField;
            }
            set
            {
                this.gtinField = value;
            }
        }

        public string series_number
        {
            get
            {
                return this.series_numberField;
            }
            set
            {
                this.series_numberField = value;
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
