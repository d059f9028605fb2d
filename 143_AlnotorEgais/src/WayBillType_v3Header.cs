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
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://fsrar.ru/WEGAIS/TTNSingle_v3")]
public class WayBillType_v3Header {

   public string NUMBER;

   [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
   public System.DateTime Date;

   public OrgInfoRus_v2 Shipper;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public System.DateTime DateD;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string BottlesInBox;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string BoxedInPallet;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string PalletesMode;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string AlcoDM;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string RangeCheckingMode;

   [System.Xml.Serialization.XmlAttributeAttribute(Namespace="http://Alnotor.ru/Egais")]
   public string WorkingMode;
}
}
