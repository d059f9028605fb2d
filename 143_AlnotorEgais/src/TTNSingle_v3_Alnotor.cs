/*
 * Declares an empty type that, unlike the v3 siblings, inherits no InnerDocument_Alnotor fields.
 */
using System.Xml.Serialization;

namespace Alnotor.Egais {
public class TTNSingle_v3_Alnotor {
}
}
