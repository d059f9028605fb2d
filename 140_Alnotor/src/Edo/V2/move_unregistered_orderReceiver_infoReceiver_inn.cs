namespace Alnotor.Edo.V2
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class move_unregistered_orderReceiver_infoReceiver_inn
    {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("fl", typeof(move_unregistered_orderReceiver_infoReceiver_innFL))]
        [System.Xml.Serialization.XmlElementAttribute("ul", typeof(move_unregistered_orderReceiver_infoReceiver_innUL))]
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
    }
}
