/*
 * Holds a growing text buffer and a tick count, which Clear resets together.
 */
using System.Text;
using System.Timers;

namespace Alnotor.CompactForms
{
    internal class KeyIntercepterEvent
    {

        public KeyIntercepterEvent()
        {
            Barcode = new StringBuilder();
        }
        public StringBuilder Barcode { get; set; }
        public long LastTicks { get; set; }
        public void Clear()
        {
            Barcode.Clear();
            // Zero equals a new instance's default, so cleared and fresh objects match.
            LastTicks = 0;
        }



    }
}
