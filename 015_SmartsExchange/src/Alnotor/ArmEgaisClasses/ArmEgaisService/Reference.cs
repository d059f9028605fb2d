//------------------------------------------------------------------------------
// Service reference of the ArmEgais warehouse service (port type IWarehouse), in the form svcutil
// generates, with the one operation the exchange calls: queryRests.
//------------------------------------------------------------------------------

namespace Alnotor.ArmEgaisClasses.ArmEgaisService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class queryRestsRequest
    {
        private string paramField;
        private string valueField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string param
        {
            get { return this.paramField; }
            set { this.paramField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class rest
    {
        private string barcodeField;
        private string alcodeField;
        private string alcnameField;
        private string formaIdField;
        private string formbIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string barcode
        {
            get { return this.barcodeField; }
            set { this.barcodeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string alcode
        {
            get { return this.alcodeField; }
            set { this.alcodeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string alcname
        {
            get { return this.alcnameField; }
            set { this.alcnameField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string formaId
        {
            get { return this.formaIdField; }
            set { this.formaIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string formbId
        {
            get { return this.formbIdField; }
            set { this.formbIdField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="ArmEgaisService.IWarehouse")]
    public interface IWarehouse
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWarehouse/queryRests", ReplyAction="http://tempuri.org/IWarehouse/queryRestsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        rest[] queryRests(queryRestsRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IWarehouseChannel : IWarehouse, System.ServiceModel.IClientChannel
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WarehouseClient : System.ServiceModel.ClientBase<IWarehouse>, IWarehouse
    {
        public WarehouseClient()
        {
        }

        public WarehouseClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public WarehouseClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public WarehouseClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public WarehouseClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public rest[] queryRests(queryRestsRequest request)
        {
            return base.Channel.queryRests(request);
        }
    }
}
