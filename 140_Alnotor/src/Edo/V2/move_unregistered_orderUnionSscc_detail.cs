namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class move_unregistered_orderUnionSscc_detail
    {

        private string ssccField;

        private move_unregistered_orderUnionSscc_detailDetail[] detailField;

        public string sscc
        {
            get
            {
                return this.ssccField;
            }
            set
            {
                this.ssccField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("detail")]
        public move_unregistered_orderUnionSscc_detailDetail[] detail
        {
            get
            {
                return this.detailField;
            }
            set
            {
                this.detailField = value;
            }
        }
    }
}
