namespace Alnotor.Warehouse
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void NeedUpdateCompletedEventHandler(object sender, NeedUpdateCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SetUpdateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void RemoveUpdatesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUpdateCompletedEventHandler(object sender, GetUpdateCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUpdateInfoCompletedEventHandler(object sender, GetUpdateInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void NeedUpdateStrCompletedEventHandler(object sender, NeedUpdateStrCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUpdateAtDateCompletedEventHandler(object sender, GetUpdateAtDateCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUpdateAtDateStrCompletedEventHandler(object sender, GetUpdateAtDateStrCompletedEventArgs e);

    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://vendor.example/EasyWarehouse")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3053")]
    public enum NeedExchangeState
    {
        No = 0,
        NeedCalculationDistributedDocuments = 1,
        NeedExchange = 2,
    }
}
