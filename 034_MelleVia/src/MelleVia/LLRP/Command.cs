/*
 * Holds one tag access operation: its tag prefilters, access password, reads and writes, with the
 * lists handed out directly rather than copied.
 */
using System.Collections.Generic;

namespace MelleVia.LLRP
{
  public class Command
  {
    private IList<PreFilter> prefilters = new List<PreFilter>();
    private IList<AccessRead> reads = new List<AccessRead>();
    private IList<AccessWrite> writes = new List<AccessWrite>();

    public Command(RfidCommand rfidCommand)
    {
      // Field initializers run before this body, so the builder is given empty lists that it can
      // add to.
      CommandBuilder.BuildCommand(rfidCommand, this);
    }

    public string Id { get; internal set; }

    public IList<PreFilter> Prefilters
    {
      get { return prefilters; }
    }

    public uint AccessPassword { get; set; }

    public IList<AccessRead> Reads
    {
      get { return reads; }
    }

    public IList<AccessWrite> Writes
    {
      get { return writes; }
    }
  }
}
