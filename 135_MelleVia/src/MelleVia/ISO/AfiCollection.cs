/*
 * A COM-visible list of Afi items whose Add forwards to the base list.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using MelleVia;

namespace MelleVia.ISO {
  [Guid("CE41A2F9-1FC9-4848-9E3D-6353A7EF05C0")]
  [ComVisible(true)]
  public class AfiCollection : System.Collections.Generic.List<Afi> {
    public void Add(Afi afi) {
      base.Add(afi);
    }
  }
}
