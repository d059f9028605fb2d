using System;
using System.Linq;
using MelleVia;

namespace Alnotor.ISO
{
    /// <summary>
    /// Predefined disc data elements according to ISO 28560-2 and ISO 28560-3
    /// </summary>
    /// <remarks>
    /// http://www.niso.org/apps/group_public/download.php/8164/DataTags_ISO28560_3-2010.3a.pdf
    /// https://www.niso.org/publications/standards/rfid_for_libraries
    /// </remarks>
    public class LibraryItem
    {
        public LibraryItem()
        {
        }
        
        /// <summary>
        /// Each element is read from the bank by its ISO 28560 relative OID. Set information is
        /// split into SetSize and SetIndex instead of being kept as text.
        /// </summary>
        public static  LibraryItem FromUSER_BANK(RfidTag.USER_BANK bank)
        {
            if (bank == null)
                throw new ArgumentNullException("bank");
            
            var ret = new LibraryItem();
            
            ret.PrimaryItemIdentifier   = bank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier];
            ret.ISIL                    = bank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution];
            ret.Title                   = bank.DataElements[RelativeOids.ISO28560.Title];
            ret.ShelfLocation           = bank.DataElements[RelativeOids.ISO28560.ShelfLocation];
            ret.ParseSetInformation(bank.DataElements[RelativeOids.ISO28560.SetInformation]);
            
            return ret;
        }
        private void ParseSetInformation(string setInformation)
        {
            // Set information is two equal-width halves, so an empty or odd-length value cannot be
            // split. The item is then treated as not part of a set.
            if (string.IsNullOrEmpty(setInformation) || (setInformation.Length % 2) > 0)
            {
                SetSize   = 0;
                SetIndex  = 0;
                return;
            }
            
            // Each half is parsed on its own. A half that fails to parse leaves that property
            // unchanged, which is 0 on an item built by FromUSER_BANK.
            try
            {
                // The first half is the set size and the second half the index. For example,
                // "0503" gives SetSize 5 and SetIndex 3.
                var strSetSize =  setInformation.Substring(0, setInformation.Length / 2);
                SetSize = uint.Parse(strSetSize);
            }
            catch { }
            try
            {
                var strSetIndex = setInformation.Substring(setInformation.Length / 2);
                SetIndex = uint.Parse(strSetIndex);
            }
            catch { }
        }

        /// <summary>
        /// Unique identifier of the specific copy of the material package (s-PPN).
        /// Contains only the digits from 0 – 9.
        /// </summary>
        /// <remarks>
        /// Corresponds to DF_64 = 2 (IANA_Numeric)
        /// </remarks>
        public string PrimaryItemIdentifier { get; set; }
        
        /// <summary>
        /// The ISIL for the library institution
        /// </summary>
        /// <remarks>
        /// Corresponds to DF_64 = 1 (URI)
        /// </remarks>
        public string ISIL { get; set; }

        /// <summary>
        /// The title of the item
        /// </summary>
        /// <remarks>
        /// Corresponds to DF_64 = 12 (UTF-8)
        /// </remarks>
        public string Title { get; set; }
        
        /// <summary>
        /// Shelf Location free text
        /// </summary>
        /// <remarks>
        /// Corresponds to DF_64 = 12 (UTF-8)
        /// </remarks>
        public string ShelfLocation { get; set; }

        /// <summary>
        /// The number of items in a set; 0 if the item is not a set
        /// </summary>
        public uint SetSize { get; set; }

        /// <summary>
        /// The index for the current item in the set; 0 if the item is not a set
        /// </summary>
        public uint SetIndex { get; set; }
        
        /// <summary>
        /// Convert the current item to the RFID tag datastructure
        /// </summary>
        public RfidTag.USER_BANK ToUSER_BANK()
        {
            var bank = new RfidTag.USER_BANK(IsoStandard.ISO28560);
            
            // Empty or null text fields are left out of the bank rather than written as empty
            // elements.
            if (! string.IsNullOrEmpty(PrimaryItemIdentifier))
                bank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier] = PrimaryItemIdentifier;

            if (! string.IsNullOrEmpty(ISIL))
                bank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution] = ISIL;

            if (! string.IsNullOrEmpty(Title))
                bank.DataElements[RelativeOids.ISO28560.Title] = Title;

            if (! string.IsNullOrEmpty(ShelfLocation))
                bank.DataElements[RelativeOids.ISO28560.ShelfLocation] = ShelfLocation;

            // Set information is always assigned. It is null when both values are 0.
            bank.DataElements[RelativeOids.ISO28560.SetInformation] = FormatSetInformation(SetSize, SetIndex);

            return bank;
        }
        private static string FormatSetInformation(uint setSize, uint setIndex)
        {
            // Size 0 with index 0 means "not a set", which matches what ParseSetInformation
            // produces for missing data.
            if (setSize == 0 && setIndex == 0)
                return null;
            
            var strSetSize  = setSize.ToString();
            // The index is zero-padded to the width of the size, so size 12 with index 3 gives
            // "03".
            var strSetIndex = setIndex.ToString(new string('0', strSetSize.Length));
            
            // Whichever part is shorter is left-padded so both halves have equal width and
            // ParseSetInformation can split them in the middle. For example, size 5 with index 12
            // becomes "05" + "12".
            var diff = strSetSize.Length - strSetIndex.Length;
            if (diff < 0)
                strSetSize  = (new string('0', -diff)) + strSetSize;
            else if (diff > 0)
                strSetIndex = (new string('0', diff)) + strSetIndex;
            
            return strSetSize + strSetIndex;
        }
    }
}
