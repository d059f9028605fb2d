/*
 * Higgs EC chip model. It formats 48 TID bits at offset 48 as a hex serial, and it returns a
 * 35-bit self-serialization serial once the 16 bits at offset 16 match HigsEC_Tmd_Tmn.
 */
using System;
using Alnotor.Core;

namespace MelleVia
{
    public class HiggsEC_Chip : HiggsChip
    {
        public static readonly string DISPLAY_NAME = "Higgs EC";

        /// <summary>
        /// Higgs EC tmn/tmd id in tid bank
        /// </summary>
        public static readonly ushort HigsEC_Tmd_Tmn = 14353;
        public static readonly ushort HigsEC_Tmn = 2065;

        public HiggsEC_Chip() : base(HigsEC_Tmn, DISPLAY_NAME) { }

        public override string GetSerialNumber(BitStream bits)
        {
            return bits[48, 48].ToString("X8");
        }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            ThrowHelper.ArgumentNull.NotNull("bits", bits);
            if(bits[16, 16] != HigsEC_Tmd_Tmn)
                    throw new NotSupportedException("Incorrect tid value for HiggsEC_Chip model");

            // Takes bits 61 through 95, ending where the 96-bit span read by GetSerialNumber also
            // ends.
            return (ulong)bits[61, 35];
        }
    }
}
