using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia.Server
{
    /// <summary>
    /// Коллекция объектов
    /// </summary>
    [ComVisible(true)]
    [Guid("1C967C2D-038E-47B2-BA3B-8D6682C9CE0A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RfidObjectInfoCollection : List<RfidObjectInfo>, IRfidObjectInfoCollection
    {
    }
}
