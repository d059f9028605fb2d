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
public class PositionType_Alnotor {

   public string Identity;

   public ProductInfo_v2_Alnotor Product;

   public string Pack_ID;

   public decimal? Quantity;

   public decimal Price;

   public string Party;

   public FARegIdClass FARegId;

   public InformF2TypeItemBC_Alnotor InformF2;

   [System.Xml.Serialization.XmlArrayItemAttribute("boxtree", IsNullable=false)]
   public List<boxtype_Alnotor> boxInfo;
}
}
