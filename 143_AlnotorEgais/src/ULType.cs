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
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fsrar.ru/WEGAIS/ClientRef_v2")]
public class ULType {

   public string FullName;

   public string INN;

   public string KPP;
}
}
