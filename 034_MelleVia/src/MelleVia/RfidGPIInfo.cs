using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelleVia
{
  /// <summary>
  /// Wrapper to preserve inner state of the object, that used to specify GPI status
  /// Reader implementor can take any wrapping of this object to keep internal specific state
  /// </summary>
  [ComVisible(true)]
  [GuidAttribute("643A3B41-764C-4612-980B-DD6E6D2EA122")]
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public class RfidGPIInfo : MarshalByRefObject, IRfidGPIInfo
  {
    /// <summary>
    /// Id can be set only by derived classes; Enable has a private setter, so only this class can
    /// change it.
    /// </summary>
    public virtual int Id { get; protected set; }

    public virtual bool Enable { get; private set; }
  }

  [ComVisible(true)]
  [GuidAttribute("BEAB72B2-70D2-4342-85CD-1195CFCD7784")]
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public class RfidGPIInfoCollection : List<RfidGPIInfo>, IRfidGPIInfoCollection
  {
  }
}
