/*
 * Holds the static lookup data the Seuic scanner code works from: enums whose member names are
 * sent to the scanner service as strings, a list of the symbologies that are switched as a group,
 * and a map from the program's BarcodeType to the parameter number the service takes. The static
 * constructor builds both collections once, before the class is first used. The properties hand
 * out those same instances, so a change made by any caller is seen by every other user.
 * SeuicCruiseGE2Scanner indexes the map for each type it toggles, and walks the list when it
 * toggles all of them.
 */
using System.Collections.Generic;
using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.Seuic
{
    public static class ScannerParams
    {
        #region Fields

        /// <summary>
        /// Member names are sent as they stand: SetBroadcastSendMode turns BROADCAST into the
        /// string "BROADCAST", so renaming a member changes what the scanner service receives.
        /// </summary>
        public enum SendMode
        {
            FOCUS, BROADCAST, EMUKEY, CLIPBOARD
        };

        /// <summary>
        /// Sent the same way through SetEndChar, so NONE goes out as the string "NONE".
        /// </summary>
        public enum EndChar
        {
            ENTER, TAB, SPACE, NONE
        };

        public enum UpcAPreamble
        {
            NOTHING,
            SYSCODE,
            COUNTRYCODE_SYSCODE
        };

        /// <summary>
        /// Symbologies switched together by ToggleAllBarcodes. Each entry must also be a key of the
        /// map, or the map indexer throws KeyNotFoundException during the toggle.
        /// </summary>
        private static List<BarcodeType> _barcodes;
        /// <summary>
        /// Keys are program types and values are the number extra of a parameter broadcast. A type
        /// missing here cannot be enabled or disabled; asking for it makes the indexer throw.
        /// </summary>
        private static Dictionary<BarcodeType, int> innerBarcodeTypeToExternalMap;

        #endregion

        #region Properties

        public static Dictionary<BarcodeType, int> InnerBarcodeTypeToExternalMap
        {
            get { return innerBarcodeTypeToExternalMap; }
        }

        public static List<BarcodeType> Barcodes
        {
            get { return _barcodes; }
        }

        #endregion

        #region Constructors

        static ScannerParams()
        {
            // Every type listed here is also a key in the map below, so toggling them all never
            // throws. The list is a subset of the map: map-only types such as Bookland or Aztec
            // are left out of group toggles.
            _barcodes = new List<BarcodeType>
            {
                BarcodeType.UpcA,
                BarcodeType.UpcAAddOn2,
                BarcodeType.UpcAAddOn5,
                BarcodeType.UpcE0,
                BarcodeType.UpcE0AddOn2,
                BarcodeType.UpcE0AddOn5,
                BarcodeType.UpcE1,
                BarcodeType.Ean8,
                BarcodeType.Ean13,
                BarcodeType.Ean13AddOn2,
                BarcodeType.Ean13AddOn5,
                BarcodeType.Code128,
                BarcodeType.GS1_128,
                BarcodeType.Code39,
                BarcodeType.Code93,
                BarcodeType.Interleaved2Of5,
                BarcodeType.QRCode,
                BarcodeType.MicroQR,
                BarcodeType.DataMatrix,
                BarcodeType.MaxiCode,
                BarcodeType.Pdf417,
                BarcodeType.MicroPdf417,
                BarcodeType.Code11,
            };

            // A collection initializer calls Add for each pair, so a repeated key throws
            // ArgumentException here. That surfaces as a TypeInitializationException on the first
            // use of the class.
            innerBarcodeTypeToExternalMap = new Dictionary<BarcodeType, int>
            {
                {BarcodeType.UpcA, 257},
                {BarcodeType.UpcE0, 258},
                {BarcodeType.UpcE1, 259},
                {BarcodeType.Ean8, 260},
                {BarcodeType.Ean13, 261},
                {BarcodeType.Bookland, 262},
                {BarcodeType.UpcAAddOn2, 276},       
                {BarcodeType.UpcAAddOn5, 277},       
                {BarcodeType.UpcE0AddOn2, 278},  
                {BarcodeType.UpcE0AddOn5, 279},         
                {BarcodeType.Ean13AddOn2, 280},       
                {BarcodeType.Ean13AddOn5, 281},
                {BarcodeType.Code128, 289},
                {BarcodeType.Isbt128, 292},        
                {BarcodeType.GS1_128, 293},
                {BarcodeType.Code39, 305},         
                {BarcodeType.Code39FullAscii, 306},          
                {BarcodeType.Code93, 321},        
                {BarcodeType.Code11, 337},        
                {BarcodeType.Interleaved2Of5, 353},         
                {BarcodeType.Discrete2Of5, 369},       
                {BarcodeType.Msi, 401},           
                {BarcodeType.Matrix2Of5, 513},   
                {BarcodeType.GS1DataBar, 529},    
                {BarcodeType.GS1DataBarLimited, 530},       
                {BarcodeType.GS1DataBarExpanded, 531},  
                {BarcodeType.QRCode, 545},       
                {BarcodeType.MicroQR, 549},    
                {BarcodeType.DataMatrix, 561},        
                {BarcodeType.CodaBar, 577},        
                {BarcodeType.MaxiCode, 593},      
                {BarcodeType.Trioptic39, 609},     
                {BarcodeType.Code32, 610},        
                {BarcodeType.PharmacodeOneTrack, 611},
                {BarcodeType.Itf14, 612},       
                {BarcodeType.MsiPlessey, 613},    
                {BarcodeType.Pdf417, 705},        
                {BarcodeType.MicroPdf417, 721},        
                {BarcodeType.DutchPostal, 737},   
                {BarcodeType.AustralianPostal, 753},            
                {BarcodeType.CanadianPostal, 769}, 
                {BarcodeType.UkPostal, 785},           
                {BarcodeType.Aztec, 817},           
                {BarcodeType.CompositeC, 833},     
                {BarcodeType.CompositeAB, 834},             
                {BarcodeType.Imei, 835},
                {BarcodeType.HanXin, 865},
            };
        }
        #endregion
    }
}
