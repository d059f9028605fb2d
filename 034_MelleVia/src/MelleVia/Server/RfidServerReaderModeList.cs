/*
 * A list that holds five reader modes, added in a fixed order when it is constructed.
 */
using System.Collections.Generic;

namespace MelleVia.Server
{
  public class RfidServerReaderModeList : List<RfidServerReaderMode>
  {
    public RfidServerReaderModeList()
    {
      // Adding in this order gives Debug index 0 and StopAndTrip index 4.
      this.Add(RfidServerReaderMode.Debug);
      this.Add(RfidServerReaderMode.MainData);
      this.Add(RfidServerReaderMode.Multi);
      this.Add(RfidServerReaderMode.Speed);
      this.Add(RfidServerReaderMode.StopAndTrip);
    }
  }
}
