namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class info_org_eeu_type
    {

        private string itinField;

        private string code_countryField;

        public string itin
        {
            get
            {
                return this.itinField;
            }
            set
            {
                this.itinField = value;
            }
        }

        public string code_country
        {
            get
            {
                return this.code_countryField;
            }
            set
            {
                this.code_countryField = value;
            }
        }
    }
}
