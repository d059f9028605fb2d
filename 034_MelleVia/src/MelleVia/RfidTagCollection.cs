/*
 * Keeps RFID tags as a list and lets callers add them by id string, or add virtual tags with idle
 * and visible times and a random TID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MelleVia
{
    [Guid("9ED21D01-FEAC-4934-91F6-DA27CD55E349")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RfidTagCollection : List<RfidTag>, IRfidTagCollection
    {
        public void Add(string tagId)
        {
            var newTag = new RfidTag(tagId);

            // The argument is an RfidTag, so this calls the list's own Add and does not recurse
            // into the string overload.
            this.Add(newTag);
        }

        static System.Random rand = new Random();

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AddByTagId(string tagId)
        {
            Add(tagId);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AddVirtualTag(string tagId, int idleSeconds, int visibleSeconds)
        {
            var tag = new VirtualRfidTag(tagId, new TimeSpan(0, 0, idleSeconds), new TimeSpan(0, 0, visibleSeconds));

            // Each random part stays below its bound: the first two values are 0 to 4094, and the
            // string is a number from 0 to 99999999.
            tag.tid = new RfidTag.TID_BANK((ushort)rand.Next(0xFFF), (ushort)rand.Next(0xFFF), rand.Next(100000000).ToString());

            base.Add(tag);
        }
    }
}
