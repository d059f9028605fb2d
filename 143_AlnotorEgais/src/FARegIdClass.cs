using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

// Written from its callers (143's and 015's EGAIS code) in the form of the xsd-generated EGAIS classes beside it; the
// generated file that held it is not in the repo.

namespace Alnotor.Egais {
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fsrar.ru/WEGAIS/TTNSingle_v3")]
public class FARegIdClass {

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais", DataType="date")]
   public System.DateTime DateOfBottling;

   [System.Xml.Serialization.XmlTextAttribute()]
   public string Id;
}
}
