/*
 * Exposes a fixed XML file name through a static property, on an Expandable type with no other
 * members of its own.
 */
using System;
using Alnotor.Reflect;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Data;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс для описания GlobaleVars
    /// </summary>
    [Guid("BA6AB561-81D2-409b-B03B-2654BD2B5963")]
    [ComVisible(true), ProgId("Alnotor.Warehouse.GlobalVars")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GlobalVars : Expandable
    {
        public GlobalVars()
        {
        }

        public static string DefaultFileName 
        {
            get
            {
                return "Alnotor.Warehouse.GlobalVars.xml";
            }
        }        
    }
}
