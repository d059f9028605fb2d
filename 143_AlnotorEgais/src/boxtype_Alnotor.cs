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
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fsrar.ru/WEGAIS/CommonV3")]
public class boxtype_Alnotor {

   public boxnum_Alnotor boxnum;

   [System.Xml.Serialization.XmlElementAttribute("boxtree")]
   public List<boxtype_Alnotor> Items;
}
}
