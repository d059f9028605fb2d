using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelleVia
{
  /// <summary>
  /// Wrapper to preserve inner state of the object, that used to specify GPO status
  /// Reader implementor can take any warpping of this object to keep internal specific state
  /// </summary>
  [ComVisible(true)]
  [GuidAttribute("462C32C7-8838-42d7-8F91-B172FC40F3E7")]
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public class RfidGPOInfo : MarshalByRefObject, IRfidGPOInfo
  {
    /// <summary>
    /// Unlike GPI, Enable here has a public setter, since outputs are driven by the caller.
    /// </summary>
    public virtual int Id { get; protected set; }

    public virtual bool Enable { get; set; }
  }

  [ComVisible(true)]
  [GuidAttribute("78E55B6A-A728-4f02-9E4F-455472003663")]
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public class RfidGPOInfoCollection : List<RfidGPOInfo>, IRfidGPOInfoCollection
  {
  }
}
