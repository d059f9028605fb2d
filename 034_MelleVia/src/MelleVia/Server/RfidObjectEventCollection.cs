using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia.Server
{
    /// <summary>
    /// Коллекция событий
    /// </summary>
    [ComVisible(true)]
    [Guid("8F998F5A-EA20-4F88-A8F9-F283B043B8AD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RfidObjectEventCollection : List<RfidObjectEvent>, IRfidObjectEventCollection
    {
    }
}
