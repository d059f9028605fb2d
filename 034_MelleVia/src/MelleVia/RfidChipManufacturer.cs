using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia
{
    using System.Collections.Generic;

    /// <summary>
    ///   Отображает изготовленные фирмой микрочипы.
    /// </summary>
    /// <remarks>
    /// Не используйте новый RfidChipManufacturer();
    /// <seealso cref="RfidChipManufacturers"/> 
    /// </remarks>
    [ComVisible(true)]
    [Guid("374D8709-8CB3-46d9-952C-965950B8540D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelleVia.RfidChipManufacturer")]
    public class RfidChipManufacturer : MarshalByRefObject, IRfidChipManufacturer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RfidChipManufacturer"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="mdid">
        /// The mdid.
        /// </param>
        /// <param name="known">
        /// The known.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        internal RfidChipManufacturer(string name, uint mdid, bool known)
        {
            // A null name and an empty name both raise ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.Name = name;
            // Keeps only the low 11 bits. For example, 0x801 gives 1 and 0x1234 gives 0x234. The
            // XTID bit 0x800 is added back only by MDIDwithXTID.
            this.MDIDnoXTID = (int)mdid & 0x7FF;

            // Only the internal table entries pass true. Instances made through the public
            // constructor never enter the lookup, so Get cannot return them.
            if (known)
            {
                // Registration happens inside the static field initializers of
                // RfidChipManufacturers. Because the lookup uses Dictionary.Add, a second entry
                // with the same masked id throws ArgumentException and the type fails to
                // initialize.
                RfidChipManufacturers.Add(this);
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RfidChipManufacturer"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="mdid">
        /// The mdid.
        /// </param>
        public RfidChipManufacturer(string name, uint mdid)
            : this(name, mdid, false)
        {

        }
        /// <summary>
        ///   Название фирмы.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///   MDID фирмы, без флага XTID
        /// </summary>
        /// <seealso cref="MDIDwithXTID"/>
        public int MDIDnoXTID { get; private set; }

        /// <summary>
        ///   MDID фирмы, с флагом XTID
        /// </summary>
        public int MDIDwithXTID { get { return this.MDIDnoXTID | 0x800; } }
    }

    /// <summary>
    /// Статический класс известных фирм производителей микрочипов.
    /// </summary>
    public static class RfidChipManufacturers
    {

        /// <summary>
        /// This must stay above the manufacturer fields. Static initializers run in textual order,
        /// and each constructor below adds itself to this dictionary.
        /// </summary>
        static Dictionary<uint, RfidChipManufacturer> lookup =
            new Dictionary<uint, RfidChipManufacturer>();

        /// <summary>
        /// Registered under key 0x800, so Get(0) and Get(0x800) return this entry rather than null.
        /// </summary>
        static RfidChipManufacturer unknown = new RfidChipManufacturer("Unknown", 0, true);
        static RfidChipManufacturer impinj = new RfidChipManufacturer("Impinj", 1, true);
        static RfidChipManufacturer texasInstruments = new RfidChipManufacturer("Texas Instruments", 2, true);
        static RfidChipManufacturer alienTechnology = new RfidChipManufacturer("Alien Technology", 3, true);
        static RfidChipManufacturer intelleflex = new RfidChipManufacturer("Intelleflex", 4, true);
        static RfidChipManufacturer atmel = new RfidChipManufacturer("Atmel", 5, true);
        static RfidChipManufacturer nxp_Semiconductors = new RfidChipManufacturer("NXP Semiconductors", 6, true);
        static RfidChipManufacturer st_Microelectronics = new RfidChipManufacturer("ST Microelectronics", 7, true);
        static RfidChipManufacturer ep_Microelectronics = new RfidChipManufacturer("EP Microelectronics", 8, true);
        static RfidChipManufacturer motorola = new RfidChipManufacturer("Motorola", 9, true);
        static RfidChipManufacturer sentechSndBhd = new RfidChipManufacturer("Sentech Snd Bhd", 10, true);
        static RfidChipManufacturer em_Microelectronics = new RfidChipManufacturer("EM Microelectronics", 11, true);
        static RfidChipManufacturer renesasTechnologyCorp = new RfidChipManufacturer("Renesas Technology Corp.", 12, true);
        /// <summary>
        /// Each id must stay unique within 0 to 0x7FF after masking, or initialization throws.
        /// </summary>
        static RfidChipManufacturer mstar = new RfidChipManufacturer("Mstar", 13, true);

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="mdid">
        /// The mdid.
        /// </param>
        /// <returns>
        /// The <see cref="RfidChipManufacturer"/>.
        /// </returns>
        public static RfidChipManufacturer Get(uint mdid)
        {
            RfidChipManufacturer ret;

            // The argument is normalized the same way as the stored keys, with the low 11 bits
            // plus the XTID bit. For example, Get(1) and Get(0x801) both find Impinj at key 0x801.
            if (lookup.TryGetValue((mdid & 0x7FF) | 0x800, out ret))
            {
                return ret;
            }

            // An id with no entry gives null, not Unknown.
            return null;
        }

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="man">
        /// The man.
        /// </param>
        internal static void Add(RfidChipManufacturer man)
        {
            // The lock covers writes only. Get reads the dictionary without taking it.
            lock (typeof(RfidChipManufacturers))
            {
                // The key is the masked id with 0x800 set. This matches the normalization in Get.
                lookup.Add((uint)man.MDIDwithXTID, man);
            }
        }

        /// <summary>
        ///   Неизвестный изготовитель.
        /// </summary>
        /// <remarks>
        ///   Если видите эту запись то это вероятно виртуальный ридер.
        /// </remarks>
        public static RfidChipManufacturer Unknown { get { return unknown; } }

        #region Известные производители чипов

        /// <summary>
        ///   Фирма Impinj.
        /// </summary>
        public static RfidChipManufacturer Impinj { get { return impinj; } }

        /// <summary>
        ///   Texas Instruments - TI.
        /// </summary>
        public static RfidChipManufacturer TexasInstruments { get { return texasInstruments; } }

        /// <summary>
        ///   Фирма Alien Technology.
        /// </summary>
        public static RfidChipManufacturer AlienTechnology { get { return alienTechnology; } }

        /// <summary>
        ///   Фирма Intelleflex.
        /// </summary>
        public static RfidChipManufacturer Intelleflex { get { return intelleflex; } }

        /// <summary>
        ///   Фирма Atmel.
        /// </summary>
        public static RfidChipManufacturer Atmel { get { return atmel; } }

        /// <summary>
        ///   Фирма NXP Semiconductors.
        /// </summary>
        public static RfidChipManufacturer NXP_Semiconductors { get { return nxp_Semiconductors; } }

        /// <summary>
        ///   Компания ST Microelectronics.
        /// </summary>
        public static RfidChipManufacturer ST_Microelectronics { get { return st_Microelectronics; } }

        /// <summary>
        ///   Компания EP Microelectronics. 
        /// </summary>
        public static RfidChipManufacturer EP_Microelectronics { get { return ep_Microelectronics; } }

        /// <summary>
        ///   Компания Motorola 
        /// </summary>
        public static RfidChipManufacturer Motorola { get { return motorola; } }

        /// <summary>
        ///   Компания Sentech Snd Bhd 
        /// </summary>
        public static RfidChipManufacturer SentechSndBhd { get { return sentechSndBhd; } }

        /// <summary>
        ///   Компания EM Microelectronics 
        /// </summary>
        public static RfidChipManufacturer EM_Microelectronics { get { return em_Microelectronics; } }

        /// <summary>
        ///   Компания Renesas Technology Corp. 
        /// </summary>
        public static RfidChipManufacturer RenesasTechnologyCorp { get { return renesasTechnologyCorp; } }

        /// <summary>
        ///   Компания Mstar 
        /// </summary>
        public static RfidChipManufacturer Mstar { get { return mstar; } }

        #endregion
    }
}
