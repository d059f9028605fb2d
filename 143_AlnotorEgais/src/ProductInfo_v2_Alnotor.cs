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
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fsrar.ru/WEGAIS/ProductRef_v2")]
public class ProductInfo_v2_Alnotor {

   public string FullName;

   public string AlcCode;

   public decimal AlcVolume;

   public OrgInfo_v2 Producer;

   public string ProductVCode;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string ProductEAN;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public StatusProduct Status;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string Description;
}
}
