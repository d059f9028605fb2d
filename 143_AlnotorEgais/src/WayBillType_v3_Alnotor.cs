using System.Xml.Serialization;

namespace Alnotor.Egais {
/// <summary>
/// Adds the registration id as a wbregid attribute in the Alnotor namespace, outside the standard
/// waybill schema.
/// </summary>
public class WayBillType_v3_Alnotor : InnerDocument_Alnotor {
    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="wbregid", Namespace="http://Alnotor.ru/Egais")]
    public string RegId {
        get;
        set;
    }
}
}
