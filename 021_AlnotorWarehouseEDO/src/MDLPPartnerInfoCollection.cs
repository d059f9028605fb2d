/*
 * Keeps a list of partner records and converts it to and from XML. GetStringXML writes a root
 * element with a count attribute and one child per partner, and the string constructor reads that
 * same shape back. Add, Remove, the indexer and the typed enumerator all work through
 * CollectionBase's inner List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;

namespace Alnotor.Warehouse.EDO
{
    #region MDLPPartnerInfoCollection
    [Serializable()]
    public class MDLPPartnerInfoCollection : CollectionBase, ICollection, IEnumerable, IEnumerable<MDLPPartnerInfo>, IList
    {

        public MDLPPartnerInfoCollection()
        {

        }

        public MDLPPartnerInfoCollection(string xml)
        {
            var doc = System.Xml.Linq.XDocument.Parse(xml);

            // Compares the root's first attribute, which GetStringXML writes as count, with "0" to
            // skip reading; if that attribute is absent, the comparison is also unequal and the
            // children are read.
            if (doc?.Root?.FirstAttribute?.Value != "0")
            {
                foreach (var element in doc.Root.Elements())
                {
                    var row = new MDLPPartnerInfo();
                    // Each of the five attributes must be present; a missing one makes .Value
                    // throw NullReferenceException.
                    row.Adress = element.Attribute("Adress").Value;
                    row.Id = element.Attribute("Id").Value;
                    row.INN = element.Attribute("INN").Value;
                    // Any value other than exactly "false" gives true; GetStringXML writes
                    // lowercase "true" or "false", so round trips keep the value.
                    row.IsUser = element.Attribute("IsUser").Value != "false";
                    row.Name = element.Attribute("Name").Value;
                    Add(row);
                }
            }
        }

        public void Add(object o)
        {
            Add(o as MDLPPartnerInfo);
        }

        public int Add(MDLPPartnerInfo row)
        {
            return List.Add(row);
        }

        public void Remove(MDLPPartnerInfo row)
        {
            // A null row is ignored instead of being passed to the inner list.
            if (row == null) return;
            List.Remove(row);
        }

        private MDLPPartnerInfo GetAt(int index)
        {
            return List[index] as MDLPPartnerInfo;
        }

        IEnumerator<MDLPPartnerInfo> IEnumerable<MDLPPartnerInfo>.GetEnumerator()
        {
            return List.Cast<MDLPPartnerInfo>().GetEnumerator();
        }

        public object this[int index]
        {
            get { return GetAt(index); }
            set { }
        }

        public string GetStringXML()
        {
            var doc = new XDocument();
            // Count is the first attribute, which is the one the string constructor checks for
            // "0".
            var rootNode = new XElement("MDLPPartnerInfoCollection", new XAttribute("count", this.Count));

            foreach (MDLPPartnerInfo partnerInfo in List)
            {
                // XAttribute rejects null values, so every string property of each partner must be
                // non-null or this throws ArgumentNullException.
                var doc_detailed = new XElement("MDLPPartnerInfo", new XAttribute("Adress", partnerInfo.Adress), new XAttribute("Id", partnerInfo.Id), new XAttribute("INN", partnerInfo.INN),
                                    new XAttribute("IsUser", partnerInfo.IsUser), new XAttribute("Name", partnerInfo.Name));

                rootNode.Add(doc_detailed);
            }

            doc.Add(rootNode);
            return doc.ToString();
        }
    }
    #endregion
}
