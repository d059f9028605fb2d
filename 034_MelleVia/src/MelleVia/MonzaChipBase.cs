/*
 * Base for Impinj chip models: it fixes the manufacturer, passes true to the base, and turns on
 * MCS serialization with header value 5.
 */
using System;

namespace MelleVia
{
    public abstract class MonzaChipBase : RfidChipModel
    {
        /// <summary>
        /// Subclasses give only the TMN, display name and four bank sizes.
        /// </summary>
        protected MonzaChipBase( uint tmn, string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize )
            : base( RfidChipManufacturers.Impinj, tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize ) { }

        public override bool SupportsMcsSerialization
        {
            get { return true; }
        }

        protected override UInt64 McsHeader
        {
            get { return 5ul; }
        }
    }
}
