/*
 * Defines two tag fields that report and change the kind of identity an RfidTag carries, using
 * Type objects as their values. EpcUiiField sorts the identity into broad families, and
 * Gs1EpcField narrows EPC identities to their subtypes. Setting a value replaces tag.Identity with
 * a new, empty instance of the chosen type, and an unrecognized type throws NotSupportedException.
 */
using System;
using Alnotor;
using MelleVia;
using MelleVia.GS1;
using MelleVia.ANSI;
using MelleVia.ISO;

namespace RfidFields
{
    internal static class RfidFieldCatalog
    {
        #region Identity
        internal class EpcUiiField : KnownRfidField
        {
            /// <summary>
            /// Both fields in this catalog return the same priority of 100.
            /// </summary>
            public override int Priority
            {
                get { return 100; }
            }

            public override object GetValue(RfidTag tag)
            {
                // An identity that is not an Epc is matched against LibraryUii, then AnsiUii, and
                // anything else reports GenericIdentity; for example, an AnsiUii identity returns
                // typeof(AnsiUii).
                if (!(tag.Identity is Epc))
                {
                    if (tag.Identity is LibraryUii)
                        return typeof(LibraryUii);
                    if (tag.Identity is AnsiUii)
                        return typeof(AnsiUii);
                    return typeof(GenericIdentity);
                }
                return typeof(Epc);
            }

            public override void SetValue(RfidTag tag, object value)
            {
                // The value is compared by reference with each Type object, so it matches the
                // values GetValue returns; any identity data already on the tag is discarded.
                if (value == typeof(LibraryUii))
                {
                    tag.Identity = new LibraryUii((string)null);
                    return;
                }
                if (value == typeof(AnsiUii))
                {
                    tag.Identity = new AnsiUii();
                    return;
                }
                throw new NotSupportedException();
            }

            /// <summary>
            /// Writes a single flag bit: false when the value is typeof(Epc), and true for any
            /// other value, including null.
            /// </summary>
            public override void Encode(BitStream bs, Object value)
            {
                if (value == typeof(Epc))
                {
                    bs.Write(false);
                }
                else
                {
                    bs.Write(true);
                }
            }

            public override object Decode(BitStream bs)
            {
                return null;
            }
        }

        internal class Gs1EpcField : KnownRfidField
        {
            public override int Priority
            {
                get { return 100; }
            }

            public override object GetValue(RfidTag tag)
            {
                // Subtypes are tested before the fallback, so any identity that is not one of
                // these four subtypes, even one that is not an Epc, reports typeof(Epc).
                if (tag.Identity is Epc.Sgtin)
                    return typeof(Epc.Sgtin);
                if (tag.Identity is Epc.Sscc)
                    return typeof(Epc.Sscc);
                if (tag.Identity is Epc.Giai)
                    return typeof(Epc.Giai);
                if (tag.Identity is Epc.Gdti)
                    return typeof(Epc.Gdti);
                return typeof(Epc);
            }

            /// <summary>
            /// Only the four subtypes that GetValue names can be set; passing typeof(Epc) itself
            /// throws.
            /// </summary>
            public override void SetValue(RfidTag tag, object value)
            {
                if (value == typeof(Epc.Sgtin))
                {
                    tag.Identity = new Epc.Sgtin();
                    return;
                }
                if (value == typeof(Epc.Sscc))
                {
                    tag.Identity = new Epc.Sscc();
                    return;
                }
                if (value == typeof(Epc.Giai))
                {
                    tag.Identity = new Epc.Giai();
                    return;
                }
                if (value == typeof(Epc.Gdti))
                {
                    tag.Identity = new Epc.Gdti();
                    return;
                }
                throw new NotSupportedException();
            }

            public override void Encode(BitStream bs, Object value)
            {
            }

            public override object Decode(BitStream bs)
            {
                return null;
            }
        }
        #endregion
    }
}
