/*
 * Maps an RFID tag's identity object to and from System.Type values through two field classes: one
 * chooses among GS1 EPC, ISO library and ANSI identities, the other among four GS1 EPC subtypes.
 * GetValue inspects the tag's current Identity, and SetValue replaces it with a fresh instance of
 * the requested type. Only the identity-type field encodes anything: a single bit separating GS1
 * EPC from the rest. Both Decode methods return null.
 */
using System;
using Alnotor;
using MelleVia;

using GS1 = MelleVia.GS1;
using ISO = MelleVia.ISO;
using ANSI = MelleVia.ANSI;

namespace RfidFieldTypes
{
    internal static class RfidKnownFields
    {
        internal class IdentityTypeField : KnownRfidField
        {
            public override int Priority
            { get { return 100; } }

            public override object GetValue(RfidTag t)
            {
                // Checks run in this order; an identity matching none of the three gives
                // typeof(void), which SetValue below would reject.
                if (t.Identity is GS1.Epc) return typeof(GS1.Epc);
                if (t.Identity is ISO.LibraryUii) return typeof(ISO.LibraryUii);
                if (t.Identity is ANSI.AnsiUii) return typeof(ANSI.AnsiUii);
                return typeof(void);
            }

            public override void SetValue(RfidTag t, object value)
            {
                // Type objects compare by reference here; typeof(GS1.Epc) falls through to the
                // throw, so an EPC identity is only created through Gs1EpcTypeField with a
                // concrete subtype.
                if (value == typeof (ISO.LibraryUii))
                    t.Identity = new ISO.LibraryUii((string)null);
                else if (value == typeof(ANSI.AnsiUii))
                    t.Identity = new ANSI.AnsiUii();
                else
                {
                    throw new NotSupportedException();
                }
            }
            public override void Encode(BitStream s, object value)
            {
                // One bit: false marks GS1 EPC, while true covers ISO, ANSI and any other value,
                // including typeof(void).
                if (value == typeof(GS1.Epc)) s.Write(false);
                else s.Write(true);
            }
            public override object Decode(BitStream s)
            {
                return null;
            }

        }

        internal class Gs1EpcTypeField : KnownRfidField
        {
            public override int Priority
            { get { return 100; } }

            // Identifing GS1 Epc by IdentityTypeField, so we nned to set type (in subclasses) GS1 Epc by IdentityTypeField before  
            public override object GetValue(RfidTag t)
            {
                if (t.Identity is GS1.Epc.Sgtin) return typeof(GS1.Epc.Sgtin);
                if (t.Identity is GS1.Epc.Sscc) return typeof(GS1.Epc.Sscc);
                if (t.Identity is GS1.Epc.Giai) return typeof(GS1.Epc.Giai);
                if (t.Identity is GS1.Epc.Gdti) return typeof(GS1.Epc.Gdti);
                // Fallback: any identity that is none of the four subtypes, even a non-EPC one,
                // reports the base Epc type.
                return typeof(GS1.Epc);
            }

            public override void SetValue(RfidTag t, object obj)
            {
                // Each call discards the current identity and installs a new default-constructed
                // subtype.
                if (obj == typeof(GS1.Epc.Sgtin))
                    t.Identity = new GS1.Epc.Sgtin();
                else if (obj == typeof(GS1.Epc.Sscc))
                    t.Identity = new GS1.Epc.Sscc();
                else if (obj == typeof(GS1.Epc.Giai))
                    t.Identity = new GS1.Epc.Giai();
                else if (obj == typeof(GS1.Epc.Gdti))
                    t.Identity = new GS1.Epc.Gdti();
                else
                    throw new NotSupportedException();
            }
            // Already done on IdentityTypeField
            public override void Encode(BitStream stream, object value)
            {
                return;
            }

            public override object Decode(BitStream stream)
            {
                // Doing nothing there
                return null;
            }
        }
    }
}
