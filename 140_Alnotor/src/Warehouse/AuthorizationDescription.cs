/*
 * Reads an authorization summary from XML through the formatter. It takes the version attribute of
 * the current element, then the count attributes of the Groups and Users child nodes.
 * WriteObjectData has an empty body, so the class is only ever filled from XML.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [Guid("6F14CF1A-1B3C-4452-9B77-DF3F27885BF8")]
    [EntityType(EntityTypeCode.Specific)]
    [EntityBind("Alnotor.Warehouse.AuthorizationDescription")]
    public class AuthorizationDescription : IXmlSelfSerializable
    {
        public string Version { get; private set; }
        public int UsersCount { get; private set; }
        public int GroupsCount { get; private set; }

        public AuthorizationDescription(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            Version = formater.ReadAttribute(schema, "version", false);

            string s;
            // Child nodes are visited in order, and names are compared case-insensitively. Any
            // other node is skipped. Reading ends as soon as Users is handled, so a Groups node
            // that comes after Users is never read and GroupsCount keeps its default of 0.
            while (formater.PeekNode(out s))
            {
                if (string.Compare(s, "Groups", true) == 0)
                {
                    formater.ResetReadAttributes(false);
                    // A count that is not numeric makes Convert.ToInt32 throw a FormatException
                    // out of the constructor.
                    GroupsCount = Convert.ToInt32(formater.ReadAttribute(schema, "count", false));
                }
                else if (string.Compare(s, "Users", true) == 0)
                {
                    formater.ResetReadAttributes(false);
                    UsersCount = Convert.ToInt32(formater.ReadAttribute(schema, "count", false));
                    return;
                }
                formater.Skip();
            }
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
        }
    }
}
