namespace Alnotor.Warehouse.Compact
{
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://warehouse.example/EasyWarehouse")]
public class UpdateQueryStatus {
    
    /// <remarks/>
    public bool NeedUpdateEnvironment;
    
    /// <remarks/>
    public bool NeedUpdateUnits;
    
    /// <remarks/>
    public bool NeedUpdatePallets;
    
    /// <remarks/>
    public bool NeedUpdateClassificators;
    
    /// <remarks/>
    public bool NeedUpdateProducts;
}
}
