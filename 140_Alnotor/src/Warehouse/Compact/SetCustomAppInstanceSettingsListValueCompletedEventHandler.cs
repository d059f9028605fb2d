namespace Alnotor.Warehouse.Compact {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void SetCustomAppInstanceSettingsListValueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
