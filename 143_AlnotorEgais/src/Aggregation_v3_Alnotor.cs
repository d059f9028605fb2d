using System.Xml.Serialization;

namespace Alnotor.Egais {
/// <summary>
/// DocBody_Alnotor writes this as an Aggregation_v3 element; XmlInclude on the base type lets the
/// serializer accept it.
/// </summary>
public class Aggregation_v3_Alnotor : InnerDocument_Alnotor {
}
}
