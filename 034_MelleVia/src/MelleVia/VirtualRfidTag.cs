using System;

namespace MelleVia
{
    /// <summary>
    /// A tag of the virtual reader's custom tags (RfidTagCollection.AddVirtualTag): it is seen for VisibleTime after
    /// each IdleTime, and a write with lock set locks it against later writes (VirtualRfidReader). Written from those
    /// callers; the class is in no part.
    /// </summary>
    public class VirtualRfidTag : RfidTag
    {
        public VirtualRfidTag(string tagId, TimeSpan idleTime, TimeSpan visibleTime)
            : base(tagId)
        {
            IdleTime = idleTime;
            VisibleTime = visibleTime;
        }

        public TimeSpan IdleTime { get; private set; }

        public TimeSpan VisibleTime { get; private set; }

        public bool Locked { get; set; }
    }
}
