/*
 * Abstract, COM-visible base describing an RFID chip: the constructor fixes its model name and
 * manufacturer, and each subclass reports its memory bank sizes.
 */
namespace MelleVia
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("CA8947DF-6359-4D91-AA8B-B4B757BE9343")]
    public abstract class RfidChip
    {
        public string ModelName { get; private set; }
        public string Manufacturer { get; private set; }
        public bool SupportsXPC { get; private set; }

        /// <summary>
        /// Bank sizes come from each concrete chip, and the base class does not check them.
        /// </summary>
        public abstract int EpcUiiBankSize { get; }
        public abstract bool SupportsUserBank { get; }
        public abstract int UserBankSize { get; }
        public abstract int TidBankSize { get; }

        protected RfidChip(string modelName, string manufacturer)
        {
            // Empty strings are rejected like null, so every chip keeps a non-empty model name and
            // manufacturer.
            if (String.IsNullOrEmpty(modelName))
                throw new ArgumentNullException("modelName");
            if (String.IsNullOrEmpty(manufacturer))
                throw new ArgumentNullException("manufacturer");

            ModelName = modelName;
            Manufacturer = manufacturer;
        }
    }
}
