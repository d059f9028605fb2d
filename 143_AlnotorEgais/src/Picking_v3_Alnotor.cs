using System.Xml.Serialization;

namespace Alnotor.Egais {
/// <summary>
/// DocBody_Alnotor maps this to a Picking_v3 element, with the inner document fields inherited
/// unchanged.
/// </summary>
public class Picking_v3_Alnotor : InnerDocument_Alnotor {
}
}
