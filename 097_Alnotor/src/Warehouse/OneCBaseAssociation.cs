/*
 * Two settable data holders hidden from COM: an association that pairs a base path with a
 * connection string, and a list type for a collection of associations.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OneCBaseAssociation
    {
        public string OneCBasePath { get; set; }
        public string MsConnectionString { get; set; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class OneCBaseAssociations
        : List<OneCBaseAssociation>
    {
    }
}
