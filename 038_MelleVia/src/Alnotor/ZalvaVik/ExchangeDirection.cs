/*
 * Bit flags for the exchange direction; Both sets the From and To bits, so its value is 3.
 */
namespace Alnotor.ZalvaVik
{
    using System;

    [Flags]
    public enum ExchangeDirection
    {
        From = 0x1,
        To = 0x2,
        Both = From | To
    }
}
