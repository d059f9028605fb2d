/*
 * Exposes localized text as static read-only string properties of the partial class MultiLang.
 * Each getter passes a fixed key literal and resourceCulture to ResourceManager.GetString and
 * returns the result unchanged. Both ResourceManager and resourceCulture are read again on every
 * access, so all these properties share one lookup source and one culture setting. Nothing is
 * cached or transformed here, and each read is a fresh lookup. Every key is the property name with
 * the underscore before the numeric suffix turned into a hyphen, except the key for _BLIY_A_1851.
 */
namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        /// <summary>
        /// Returns whatever GetString yields for the key "_BLIKYA-1300" under the current
        /// resourceCulture. Worked key mapping: the leading underscore and the letters BLIKYA stay
        /// as written, and only the underscore before 1300 becomes a hyphen. The key is a separate
        /// literal, not derived from the name at run time. Renaming the property leaves the lookup
        /// unchanged, but editing the literal points it at another entry.
        /// </summary>
        public static string _BLIKYA_1300 {
            get {
                // resourceCulture is read at the moment of the call, not when the class loads. The
                // same property can return different text before and after resourceCulture is
                // changed, because no result is kept between calls.
                return ResourceManager.GetString("_BLIKYA-1300", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _BLIKYA run continues up to _BLIKYA_1341 with an identical body in each getter. Only
        /// the numeric suffix tells the names and keys apart, and it has to stay unique because C#
        /// rejects two members with the same name anywhere in a partial class.
        /// </summary>
        public static string _BLIKYA_1301 {
            get {
                return ResourceManager.GetString("_BLIKYA-1301", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1302 {
            get {
                return ResourceManager.GetString("_BLIKYA-1302", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1303 {
            get {
                return ResourceManager.GetString("_BLIKYA-1303", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1304 {
            get {
                return ResourceManager.GetString("_BLIKYA-1304", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1305 {
            get {
                return ResourceManager.GetString("_BLIKYA-1305", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1306 {
            get {
                return ResourceManager.GetString("_BLIKYA-1306", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1307 {
            get {
                return ResourceManager.GetString("_BLIKYA-1307", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1308 {
            get {
                return ResourceManager.GetString("_BLIKYA-1308", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1309 {
            get {
                return ResourceManager.GetString("_BLIKYA-1309", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1310 {
            get {
                return ResourceManager.GetString("_BLIKYA-1310", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1311 {
            get {
                return ResourceManager.GetString("_BLIKYA-1311", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1312 {
            get {
                return ResourceManager.GetString("_BLIKYA-1312", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1313 {
            get {
                return ResourceManager.GetString("_BLIKYA-1313", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1314 {
            get {
                return ResourceManager.GetString("_BLIKYA-1314", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1315 {
            get {
                return ResourceManager.GetString("_BLIKYA-1315", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1316 {
            get {
                return ResourceManager.GetString("_BLIKYA-1316", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1317 {
            get {
                return ResourceManager.GetString("_BLIKYA-1317", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1318 {
            get {
                return ResourceManager.GetString("_BLIKYA-1318", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1319 {
            get {
                return ResourceManager.GetString("_BLIKYA-1319", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1320 {
            get {
                return ResourceManager.GetString("_BLIKYA-1320", resourceCulture);
            }
        }
        
        /// <summary>
        /// Follows the same pattern as its neighbours. The key literal carries the same suffix as
        /// the property name, 1322, so searching for a number finds both the property and its key.
        /// </summary>
        public static string _BLIKYA_1322 {
            get {
                return ResourceManager.GetString("_BLIKYA-1322", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1323 {
            get {
                return ResourceManager.GetString("_BLIKYA-1323", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1324 {
            get {
                return ResourceManager.GetString("_BLIKYA-1324", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1325 {
            get {
                return ResourceManager.GetString("_BLIKYA-1325", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1326 {
            get {
                return ResourceManager.GetString("_BLIKYA-1326", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1327 {
            get {
                return ResourceManager.GetString("_BLIKYA-1327", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1328 {
            get {
                return ResourceManager.GetString("_BLIKYA-1328", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1329 {
            get {
                return ResourceManager.GetString("_BLIKYA-1329", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1330 {
            get {
                return ResourceManager.GetString("_BLIKYA-1330", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1331 {
            get {
                return ResourceManager.GetString("_BLIKYA-1331", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1332 {
            get {
                return ResourceManager.GetString("_BLIKYA-1332", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1333 {
            get {
                return ResourceManager.GetString("_BLIKYA-1333", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1334 {
            get {
                return ResourceManager.GetString("_BLIKYA-1334", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1335 {
            get {
                return ResourceManager.GetString("_BLIKYA-1335", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1336 {
            get {
                return ResourceManager.GetString("_BLIKYA-1336", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1337 {
            get {
                return ResourceManager.GetString("_BLIKYA-1337", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1338 {
            get {
                return ResourceManager.GetString("_BLIKYA-1338", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1339 {
            get {
                return ResourceManager.GetString("_BLIKYA-1339", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1340 {
            get {
                return ResourceManager.GetString("_BLIKYA-1340", resourceCulture);
            }
        }
        
        public static string _BLIKYA_1341 {
            get {
                return ResourceManager.GetString("_BLIKYA-1341", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here the letter after _BLIKY is w instead of A while the numbers keep rising. The
        /// key literal copies that letter exactly, so a reference to this entry must match both the
        /// letters and the number as written.
        /// </summary>
        public static string _BLIKYw_1342 {
            get {
                return ResourceManager.GetString("_BLIKYw-1342", resourceCulture);
            }
        }
        
        public static string _BLIKYw_1343 {
            get {
                return ResourceManager.GetString("_BLIKYw-1343", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _BLIKZA group moves the fifth letter from Y to Z. The keys keep the same
        /// letters-then-hyphen-then-number layout, with "_BLIKZA-1344" as the first of them.
        /// </summary>
        public static string _BLIKZA_1344 {
            get {
                return ResourceManager.GetString("_BLIKZA-1344", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1345 {
            get {
                return ResourceManager.GetString("_BLIKZA-1345", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1346 {
            get {
                return ResourceManager.GetString("_BLIKZA-1346", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1347 {
            get {
                return ResourceManager.GetString("_BLIKZA-1347", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1349 {
            get {
                return ResourceManager.GetString("_BLIKZA-1349", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1350 {
            get {
                return ResourceManager.GetString("_BLIKZA-1350", resourceCulture);
            }
        }
        
        public static string _BLIKZA_1354 {
            get {
                return ResourceManager.GetString("_BLIKZA-1354", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _BLIKZg group starts here and runs to _BLIKZg_1372. Each of its getters differs from
        /// the others only in the suffix inside the name and the key.
        /// </summary>
        public static string _BLIKZg_1357 {
            get {
                return ResourceManager.GetString("_BLIKZg-1357", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1358 {
            get {
                return ResourceManager.GetString("_BLIKZg-1358", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1359 {
            get {
                return ResourceManager.GetString("_BLIKZg-1359", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1360 {
            get {
                return ResourceManager.GetString("_BLIKZg-1360", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1361 {
            get {
                return ResourceManager.GetString("_BLIKZg-1361", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1362 {
            get {
                return ResourceManager.GetString("_BLIKZg-1362", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1363 {
            get {
                return ResourceManager.GetString("_BLIKZg-1363", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1364 {
            get {
                return ResourceManager.GetString("_BLIKZg-1364", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1365 {
            get {
                return ResourceManager.GetString("_BLIKZg-1365", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1366 {
            get {
                return ResourceManager.GetString("_BLIKZg-1366", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1367 {
            get {
                return ResourceManager.GetString("_BLIKZg-1367", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1368 {
            get {
                return ResourceManager.GetString("_BLIKZg-1368", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1369 {
            get {
                return ResourceManager.GetString("_BLIKZg-1369", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1370 {
            get {
                return ResourceManager.GetString("_BLIKZg-1370", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1371 {
            get {
                return ResourceManager.GetString("_BLIKZg-1371", resourceCulture);
            }
        }
        
        public static string _BLIKZg_1372 {
            get {
                return ResourceManager.GetString("_BLIKZg-1372", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _BLIKZw group starts here and runs to _BLIKZw_1377. Its getters follow the same
        /// single-call pattern as every other property in this class.
        /// </summary>
        public static string _BLIKZw_1373 {
            get {
                return ResourceManager.GetString("_BLIKZw-1373", resourceCulture);
            }
        }
        
        public static string _BLIKZw_1374 {
            get {
                return ResourceManager.GetString("_BLIKZw-1374", resourceCulture);
            }
        }
        
        public static string _BLIKZw_1375 {
            get {
                return ResourceManager.GetString("_BLIKZw-1375", resourceCulture);
            }
        }
        
        public static string _BLIKZw_1376 {
            get {
                return ResourceManager.GetString("_BLIKZw-1376", resourceCulture);
            }
        }
        
        public static string _BLIKZw_1377 {
            get {
                return ResourceManager.GetString("_BLIKZw-1377", resourceCulture);
            }
        }

        /// <summary>
        /// The numbering jumps to 1722 at this point. Placement in this part goes by name, with
        /// _BLILrA sorting after _BLIKZw, and not by number.
        /// </summary>
        public static string _BLILrA_1722 {
            get {
                return ResourceManager.GetString("_BLILrA-1722", resourceCulture);
            }
        }

        public static string _BLILwA_1723 {
            get {
                return ResourceManager.GetString("_BLILwA-1723", resourceCulture);
            }
        }

        public static string _BLILyA_1724 {
            get {
                return ResourceManager.GetString("_BLILyA-1724", resourceCulture);
            }
        }

        public static string _BLILyg_1725 {
            get {
                return ResourceManager.GetString("_BLILyg-1725", resourceCulture);
            }
        }

        public static string _BLILzw_1726 {
            get {
                return ResourceManager.GetString("_BLILzw-1726", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore inside the name, between V and A, is kept in the key "_BLIV_A-1757". Only
        /// the last underscore, the one before the number, becomes a hyphen. _BLIY_A_1851 below
        /// does not follow this mapping.
        /// </summary>
        public static string _BLIV_A_1757 {
            get {
                return ResourceManager.GetString("_BLIV_A-1757", resourceCulture);
            }
        }

        /// <summary>
        /// 1738 follows 1757 because the properties are in alphabetical order of name with letter
        /// case ignored. An underscore sorts ahead of letters, so _BLIV_A comes before _BLIVaw.
        /// </summary>
        public static string _BLIVaw_1738 {
            get {
                return ResourceManager.GetString("_BLIVaw-1738", resourceCulture);
            }
        }

        public static string _BLIVbQ_1739 {
            get {
                return ResourceManager.GetString("_BLIVbQ-1739", resourceCulture);
            }
        }

        public static string _BLIVcw_1740 {
            get {
                return ResourceManager.GetString("_BLIVcw-1740", resourceCulture);
            }
        }

        public static string _BLIVdQ_1741 {
            get {
                return ResourceManager.GetString("_BLIVdQ-1741", resourceCulture);
            }
        }

        public static string _BLIVeQ_1742 {
            get {
                return ResourceManager.GetString("_BLIVeQ-1742", resourceCulture);
            }
        }

        public static string _BLIVjg_1743 {
            get {
                return ResourceManager.GetString("_BLIVjg-1743", resourceCulture);
            }
        }

        /// <summary>
        /// Seven properties share the name part _BLIVkg and run from 1745 to 1751. Each reads its
        /// own key, and the suffix is the only thing that separates them in code and in the
        /// resource keys.
        /// </summary>
        public static string _BLIVkg_1745 {
            get {
                return ResourceManager.GetString("_BLIVkg-1745", resourceCulture);
            }
        }

        public static string _BLIVkg_1746 {
            get {
                return ResourceManager.GetString("_BLIVkg-1746", resourceCulture);
            }
        }

        public static string _BLIVkg_1747 {
            get {
                return ResourceManager.GetString("_BLIVkg-1747", resourceCulture);
            }
        }

        public static string _BLIVkg_1748 {
            get {
                return ResourceManager.GetString("_BLIVkg-1748", resourceCulture);
            }
        }

        public static string _BLIVkg_1749 {
            get {
                return ResourceManager.GetString("_BLIVkg-1749", resourceCulture);
            }
        }

        public static string _BLIVkg_1750 {
            get {
                return ResourceManager.GetString("_BLIVkg-1750", resourceCulture);
            }
        }

        public static string _BLIVkg_1751 {
            get {
                return ResourceManager.GetString("_BLIVkg-1751", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIVkQ_1744 sits after the _BLIVkg run even though its number is lower. With case
        /// ignored, g sorts before Q, which puts this entry after the whole run.
        /// </summary>
        public static string _BLIVkQ_1744 {
            get {
                return ResourceManager.GetString("_BLIVkQ-1744", resourceCulture);
            }
        }

        public static string _BLIVuw_1753 {
            get {
                return ResourceManager.GetString("_BLIVuw-1753", resourceCulture);
            }
        }

        public static string _BLIVwA_1754 {
            get {
                return ResourceManager.GetString("_BLIVwA-1754", resourceCulture);
            }
        }

        public static string _BLIVxQ_1755 {
            get {
                return ResourceManager.GetString("_BLIVxQ-1755", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIVXw_1727 comes after _BLIVxQ_1755 because the comparison ignores case, so x and X
        /// count as equal. The next letters then decide the order, and Q sorts before w.
        /// </summary>
        public static string _BLIVXw_1727 {
            get {
                return ResourceManager.GetString("_BLIVXw-1727", resourceCulture);
            }
        }

        public static string _BLIVZQ_1729 {
            get {
                return ResourceManager.GetString("_BLIVZQ-1729", resourceCulture);
            }
        }

        /// <summary>
        /// The _BLIVZw run goes from 1730 to 1737. Its keys share "_BLIVZw-" and differ only in the
        /// trailing number.
        /// </summary>
        public static string _BLIVZw_1730 {
            get {
                return ResourceManager.GetString("_BLIVZw-1730", resourceCulture);
            }
        }

        public static string _BLIVZw_1731 {
            get {
                return ResourceManager.GetString("_BLIVZw-1731", resourceCulture);
            }
        }

        public static string _BLIVZw_1732 {
            get {
                return ResourceManager.GetString("_BLIVZw-1732", resourceCulture);
            }
        }

        public static string _BLIVZw_1733 {
            get {
                return ResourceManager.GetString("_BLIVZw-1733", resourceCulture);
            }
        }

        public static string _BLIVZw_1734 {
            get {
                return ResourceManager.GetString("_BLIVZw-1734", resourceCulture);
            }
        }

        public static string _BLIVZw_1735 {
            get {
                return ResourceManager.GetString("_BLIVZw-1735", resourceCulture);
            }
        }

        public static string _BLIVZw_1736 {
            get {
                return ResourceManager.GetString("_BLIVZw-1736", resourceCulture);
            }
        }

        public static string _BLIVZw_1737 {
            get {
                return ResourceManager.GetString("_BLIVZw-1737", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIVzw differs from the _BLIVZw run only in the case of z and in its number. C#
        /// identifiers and string literals are both case-sensitive, so this is a separate property
        /// with a separate key literal.
        /// </summary>
        public static string _BLIVzw_1756 {
            get {
                return ResourceManager.GetString("_BLIVzw-1756", resourceCulture);
            }
        }

        /// <summary>
        /// Digits sort ahead of letters in this ordering, so the _BLIW2g, _BLIW4g, _BLIW5w and
        /// _BLIW8w entries come before _BLIWAA_1758.
        /// </summary>
        public static string _BLIW2g_1795 {
            get {
                return ResourceManager.GetString("_BLIW2g-1795", resourceCulture);
            }
        }

        public static string _BLIW4g_1796 {
            get {
                return ResourceManager.GetString("_BLIW4g-1796", resourceCulture);
            }
        }

        public static string _BLIW5w_1797 {
            get {
                return ResourceManager.GetString("_BLIW5w-1797", resourceCulture);
            }
        }

        public static string _BLIW8w_1798 {
            get {
                return ResourceManager.GetString("_BLIW8w-1798", resourceCulture);
            }
        }

        public static string _BLIWAA_1758 {
            get {
                return ResourceManager.GetString("_BLIWAA-1758", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIWaA_1782 and _BLIWAA_1758 differ only in the case of one letter and in the suffix.
        /// Both the property names and the key literals keep that case exactly, so the two must not
        /// be swapped when referenced.
        /// </summary>
        public static string _BLIWaA_1782 {
            get {
                return ResourceManager.GetString("_BLIWaA-1782", resourceCulture);
            }
        }

        public static string _BLIWaQ_1783 {
            get {
                return ResourceManager.GetString("_BLIWaQ-1783", resourceCulture);
            }
        }

        public static string _BLIWbg_1784 {
            get {
                return ResourceManager.GetString("_BLIWbg-1784", resourceCulture);
            }
        }

        /// <summary>
        /// The _BLIWbw run covers 1785 through 1793. Its nine getters share one body shape, and the
        /// key for each is "_BLIWbw-" plus the number from its name.
        /// </summary>
        public static string _BLIWbw_1785 {
            get {
                return ResourceManager.GetString("_BLIWbw-1785", resourceCulture);
            }
        }

        public static string _BLIWbw_1786 {
            get {
                return ResourceManager.GetString("_BLIWbw-1786", resourceCulture);
            }
        }

        public static string _BLIWbw_1787 {
            get {
                return ResourceManager.GetString("_BLIWbw-1787", resourceCulture);
            }
        }

        public static string _BLIWbw_1788 {
            get {
                return ResourceManager.GetString("_BLIWbw-1788", resourceCulture);
            }
        }

        public static string _BLIWbw_1789 {
            get {
                return ResourceManager.GetString("_BLIWbw-1789", resourceCulture);
            }
        }

        public static string _BLIWbw_1790 {
            get {
                return ResourceManager.GetString("_BLIWbw-1790", resourceCulture);
            }
        }

        public static string _BLIWbw_1791 {
            get {
                return ResourceManager.GetString("_BLIWbw-1791", resourceCulture);
            }
        }

        public static string _BLIWbw_1792 {
            get {
                return ResourceManager.GetString("_BLIWbw-1792", resourceCulture);
            }
        }

        public static string _BLIWbw_1793 {
            get {
                return ResourceManager.GetString("_BLIWbw-1793", resourceCulture);
            }
        }

        public static string _BLIWDA_1759 {
            get {
                return ResourceManager.GetString("_BLIWDA-1759", resourceCulture);
            }
        }

        public static string _BLIWEA_1760 {
            get {
                return ResourceManager.GetString("_BLIWEA-1760", resourceCulture);
            }
        }

        public static string _BLIWEw_1761 {
            get {
                return ResourceManager.GetString("_BLIWEw-1761", resourceCulture);
            }
        }

        public static string _BLIWFg_1762 {
            get {
                return ResourceManager.GetString("_BLIWFg-1762", resourceCulture);
            }
        }

        /// <summary>
        /// Names starting with a lowercase w after _BLI, numbered 1852 and up, are interleaved with
        /// the uppercase W names. Case-insensitive ordering places _BLIwfQ between _BLIWFg and
        /// _BLIWGg.
        /// </summary>
        public static string _BLIwfQ_1852 {
            get {
                return ResourceManager.GetString("_BLIwfQ-1852", resourceCulture);
            }
        }

        public static string _BLIWGg_1764 {
            get {
                return ResourceManager.GetString("_BLIWGg-1764", resourceCulture);
            }
        }

        public static string _BLIWGQ_1763 {
            get {
                return ResourceManager.GetString("_BLIWGQ-1763", resourceCulture);
            }
        }

        public static string _BLIWHg_1765 {
            get {
                return ResourceManager.GetString("_BLIWHg-1765", resourceCulture);
            }
        }

        /// <summary>
        /// The _BLIWHw run holds 1766 to 1769 with the usual key mapping.
        /// </summary>
        public static string _BLIWHw_1766 {
            get {
                return ResourceManager.GetString("_BLIWHw-1766", resourceCulture);
            }
        }

        public static string _BLIWHw_1767 {
            get {
                return ResourceManager.GetString("_BLIWHw-1767", resourceCulture);
            }
        }

        public static string _BLIWHw_1768 {
            get {
                return ResourceManager.GetString("_BLIWHw-1768", resourceCulture);
            }
        }

        public static string _BLIWHw_1769 {
            get {
                return ResourceManager.GetString("_BLIWHw-1769", resourceCulture);
            }
        }

        public static string _BLIWKw_1770 {
            get {
                return ResourceManager.GetString("_BLIWKw-1770", resourceCulture);
            }
        }

        public static string _BLIWLA_1771 {
            get {
                return ResourceManager.GetString("_BLIWLA-1771", resourceCulture);
            }
        }

        public static string _BLIwlA_1853 {
            get {
                return ResourceManager.GetString("_BLIwlA-1853", resourceCulture);
            }
        }

        /// <summary>
        /// The two _BLIWLQ properties, 1772 and 1773, share a prefix and differ only in the suffix.
        /// </summary>
        public static string _BLIWLQ_1772 {
            get {
                return ResourceManager.GetString("_BLIWLQ-1772", resourceCulture);
            }
        }

        public static string _BLIWLQ_1773 {
            get {
                return ResourceManager.GetString("_BLIWLQ-1773", resourceCulture);
            }
        }

        public static string _BLIWNw_1774 {
            get {
                return ResourceManager.GetString("_BLIWNw-1774", resourceCulture);
            }
        }

        public static string _BLIWPQ_1775 {
            get {
                return ResourceManager.GetString("_BLIWPQ-1775", resourceCulture);
            }
        }

        public static string _BLIwqw_1854 {
            get {
                return ResourceManager.GetString("_BLIwqw-1854", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIWrA_1794 and the next property, _BLIwrA_1855, differ only in the case of w and in
        /// the number. Each reads its own key literal with matching case.
        /// </summary>
        public static string _BLIWrA_1794 {
            get {
                return ResourceManager.GetString("_BLIWrA-1794", resourceCulture);
            }
        }

        public static string _BLIwrA_1855 {
            get {
                return ResourceManager.GetString("_BLIwrA-1855", resourceCulture);
            }
        }

        public static string _BLIWRQ_1776 {
            get {
                return ResourceManager.GetString("_BLIWRQ-1776", resourceCulture);
            }
        }

        public static string _BLIWSw_1777 {
            get {
                return ResourceManager.GetString("_BLIWSw-1777", resourceCulture);
            }
        }

        public static string _BLIWTA_1778 {
            get {
                return ResourceManager.GetString("_BLIWTA-1778", resourceCulture);
            }
        }

        public static string _BLIwtg_1856 {
            get {
                return ResourceManager.GetString("_BLIwtg-1856", resourceCulture);
            }
        }

        public static string _BLIWTQ_1779 {
            get {
                return ResourceManager.GetString("_BLIWTQ-1779", resourceCulture);
            }
        }

        public static string _BLIWWA_1780 {
            get {
                return ResourceManager.GetString("_BLIWWA-1780", resourceCulture);
            }
        }

        public static string _BLIwwA_1857 {
            get {
                return ResourceManager.GetString("_BLIwwA-1857", resourceCulture);
            }
        }

        public static string _BLIwyw_1858 {
            get {
                return ResourceManager.GetString("_BLIwyw-1858", resourceCulture);
            }
        }

        public static string _BLIWZw_1781 {
            get {
                return ResourceManager.GetString("_BLIWZw-1781", resourceCulture);
            }
        }

        /// <summary>
        /// Names with lowercase x after _BLI start here, and case-insensitive ordering again mixes
        /// them with the uppercase X names.
        /// </summary>
        public static string _BLIx0A_1862 {
            get {
                return ResourceManager.GetString("_BLIx0A-1862", resourceCulture);
            }
        }

        public static string _BLIx0w_1863 {
            get {
                return ResourceManager.GetString("_BLIx0w-1863", resourceCulture);
            }
        }

        public static string _BLIx1A_1864 {
            get {
                return ResourceManager.GetString("_BLIx1A-1864", resourceCulture);
            }
        }

        public static string _BLIXEg_1799 {
            get {
                return ResourceManager.GetString("_BLIXEg-1799", resourceCulture);
            }
        }

        public static string _BLIXFQ_1800 {
            get {
                return ResourceManager.GetString("_BLIXFQ-1800", resourceCulture);
            }
        }

        public static string _BLIxfQ_1859 {
            get {
                return ResourceManager.GetString("_BLIxfQ-1859", resourceCulture);
            }
        }

        public static string _BLIXGQ_1801 {
            get {
                return ResourceManager.GetString("_BLIXGQ-1801", resourceCulture);
            }
        }

        public static string _BLIxjA_1860 {
            get {
                return ResourceManager.GetString("_BLIxjA-1860", resourceCulture);
            }
        }

        public static string _BLIXLA_1802 {
            get {
                return ResourceManager.GetString("_BLIXLA-1802", resourceCulture);
            }
        }

        public static string _BLIXLg_1803 {
            get {
                return ResourceManager.GetString("_BLIXLg-1803", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIXlg_1805 and the next property, _BLIxlg_1861, differ only in the case of X and in
        /// the number. Their keys keep the same difference.
        /// </summary>
        public static string _BLIXlg_1805 {
            get {
                return ResourceManager.GetString("_BLIXlg-1805", resourceCulture);
            }
        }

        public static string _BLIxlg_1861 {
            get {
                return ResourceManager.GetString("_BLIxlg-1861", resourceCulture);
            }
        }

        public static string _BLIXlQ_1804 {
            get {
                return ResourceManager.GetString("_BLIXlQ-1804", resourceCulture);
            }
        }

        /// <summary>
        /// The two _BLIXlw properties, 1806 and 1807, both follow the plain mapping from name to
        /// key.
        /// </summary>
        public static string _BLIXlw_1806 {
            get {
                return ResourceManager.GetString("_BLIXlw-1806", resourceCulture);
            }
        }

        public static string _BLIXlw_1807 {
            get {
                return ResourceManager.GetString("_BLIXlw-1807", resourceCulture);
            }
        }

        public static string _BLIXsA_1808 {
            get {
                return ResourceManager.GetString("_BLIXsA-1808", resourceCulture);
            }
        }

        public static string _BLIXuA_1809 {
            get {
                return ResourceManager.GetString("_BLIXuA-1809", resourceCulture);
            }
        }

        public static string _BLIXyA_1810 {
            get {
                return ResourceManager.GetString("_BLIXyA-1810", resourceCulture);
            }
        }

        /// <summary>
        /// The key here is "_BLIY-A-1851", with a hyphen at both places where the name has an
        /// underscore. _BLIV_A_1757 above keeps its inner underscore instead. The lookup uses only
        /// the literal, so these keys cannot be produced by one mechanical rule applied to the
        /// names.
        /// </summary>
        public static string _BLIY_A_1851 {
            get {
                return ResourceManager.GetString("_BLIY-A-1851", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIy0g_1885 comes before _BLIY0w_1841 because case is ignored and g sorts before w.
        /// Numeric order plays no part in where a property sits.
        /// </summary>
        public static string _BLIy0g_1885 {
            get {
                return ResourceManager.GetString("_BLIy0g-1885", resourceCulture);
            }
        }

        public static string _BLIY0w_1841 {
            get {
                return ResourceManager.GetString("_BLIY0w-1841", resourceCulture);
            }
        }

        public static string _BLIY1A_1842 {
            get {
                return ResourceManager.GetString("_BLIY1A-1842", resourceCulture);
            }
        }

        public static string _BLIY2g_1843 {
            get {
                return ResourceManager.GetString("_BLIY2g-1843", resourceCulture);
            }
        }

        public static string _BLIY4g_1844 {
            get {
                return ResourceManager.GetString("_BLIY4g-1844", resourceCulture);
            }
        }

        public static string _BLIY4w_1845 {
            get {
                return ResourceManager.GetString("_BLIY4w-1845", resourceCulture);
            }
        }

        public static string _BLIY6A_1846 {
            get {
                return ResourceManager.GetString("_BLIY6A-1846", resourceCulture);
            }
        }

        public static string _BLIY6g_1847 {
            get {
                return ResourceManager.GetString("_BLIY6g-1847", resourceCulture);
            }
        }

        public static string _BLIY8A_1848 {
            get {
                return ResourceManager.GetString("_BLIY8A-1848", resourceCulture);
            }
        }

        public static string _BLIY8g_1849 {
            get {
                return ResourceManager.GetString("_BLIY8g-1849", resourceCulture);
            }
        }

        public static string _BLIY9A_1850 {
            get {
                return ResourceManager.GetString("_BLIY9A-1850", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIYAw_1811 and the later _BLIYaw_1835 differ only in the case of A and in the number.
        /// </summary>
        public static string _BLIYAw_1811 {
            get {
                return ResourceManager.GetString("_BLIYAw-1811", resourceCulture);
            }
        }

        public static string _BLIYaw_1835 {
            get {
                return ResourceManager.GetString("_BLIYaw-1835", resourceCulture);
            }
        }

        /// <summary>
        /// Lowercase-y names, numbered from 1865, are mixed into the uppercase-Y names by
        /// case-insensitive order. For example, _BLIyBA sits between _BLIYaw and _BLIYbQ.
        /// </summary>
        public static string _BLIyBA_1865 {
            get {
                return ResourceManager.GetString("_BLIyBA-1865", resourceCulture);
            }
        }

        public static string _BLIYbQ_1836 {
            get {
                return ResourceManager.GetString("_BLIYbQ-1836", resourceCulture);
            }
        }

        public static string _BLIYCA_1812 {
            get {
                return ResourceManager.GetString("_BLIYCA-1812", resourceCulture);
            }
        }

        public static string _BLIyCg_1866 {
            get {
                return ResourceManager.GetString("_BLIyCg-1866", resourceCulture);
            }
        }

        public static string _BLIYCw_1813 {
            get {
                return ResourceManager.GetString("_BLIYCw-1813", resourceCulture);
            }
        }

        public static string _BLIycw_1877 {
            get {
                return ResourceManager.GetString("_BLIycw-1877", resourceCulture);
            }
        }

        public static string _BLIYDA_1814 {
            get {
                return ResourceManager.GetString("_BLIYDA-1814", resourceCulture);
            }
        }

        public static string _BLIydQ_1879 {
            get {
                return ResourceManager.GetString("_BLIydQ-1879", resourceCulture);
            }
        }

        public static string _BLIyEA_1867 {
            get {
                return ResourceManager.GetString("_BLIyEA-1867", resourceCulture);
            }
        }

        public static string _BLIYEg_1815 {
            get {
                return ResourceManager.GetString("_BLIYEg-1815", resourceCulture);
            }
        }

        public static string _BLIYFA_1816 {
            get {
                return ResourceManager.GetString("_BLIYFA-1816", resourceCulture);
            }
        }

        public static string _BLIYFg_1817 {
            get {
                return ResourceManager.GetString("_BLIYFg-1817", resourceCulture);
            }
        }

        public static string _BLIYFw_1818 {
            get {
                return ResourceManager.GetString("_BLIYFw-1818", resourceCulture);
            }
        }

        public static string _BLIyGg_1868 {
            get {
                return ResourceManager.GetString("_BLIyGg-1868", resourceCulture);
            }
        }

        public static string _BLIyIA_1869 {
            get {
                return ResourceManager.GetString("_BLIyIA-1869", resourceCulture);
            }
        }

        /// <summary>
        /// _BLIyIg_1871 is placed ahead of _BLIyIQ_1870 because g sorts before Q, so adjacent
        /// properties here run against their numbers.
        /// </summary>
        public static string _BLIyIg_1871 {
            get {
                return ResourceManager.GetString("_BLIyIg-1871", resourceCulture);
            }
        }

        public static string _BLIyIQ_1870 {
            get {
                return ResourceManager.GetString("_BLIyIQ-1870", resourceCulture);
            }
        }

        public static string _BLIYIw_1819 {
            get {
                return ResourceManager.GetString("_BLIYIw-1819", resourceCulture);
            }
        }

        public static string _BLIYJA_1820 {
            get {
                return ResourceManager.GetString("_BLIYJA-1820", resourceCulture);
            }
        }

        public static string _BLIyJg_1872 {
            get {
                return ResourceManager.GetString("_BLIyJg-1872", resourceCulture);
            }
        }

        public static string _BLIYKA_1821 {
            get {
                return ResourceManager.GetString("_BLIYKA-1821", resourceCulture);
            }
        }

        public static string _BLIykA_1880 {
            get {
                return ResourceManager.GetString("_BLIykA-1880", resourceCulture);
            }
        }

        public static string _BLIYLg_1822 {
            get {
                return ResourceManager.GetString("_BLIYLg-1822", resourceCulture);
            }
        }

        public static string _BLIYMA_1823 {
            get {
                return ResourceManager.GetString("_BLIYMA-1823", resourceCulture);
            }
        }

        public static string _BLIYMg_1824 {
            get {
                return ResourceManager.GetString("_BLIYMg-1824", resourceCulture);
            }
        }

        public static string _BLIYMw_1825 {
            get {
                return ResourceManager.GetString("_BLIYMw-1825", resourceCulture);
            }
        }

        public static string _BLIYNg_1826 {
            get {
                return ResourceManager.GetString("_BLIYNg-1826", resourceCulture);
            }
        }

        public static string _BLIYOA_1827 {
            get {
                return ResourceManager.GetString("_BLIYOA-1827", resourceCulture);
            }
        }

        public static string _BLIYOQ_1828 {
            get {
                return ResourceManager.GetString("_BLIYOQ-1828", resourceCulture);
            }
        }

        public static string _BLIYPA_1829 {
            get {
                return ResourceManager.GetString("_BLIYPA-1829", resourceCulture);
            }
        }

        public static string _BLIYPQ_1830 {
            get {
                return ResourceManager.GetString("_BLIYPQ-1830", resourceCulture);
            }
        }

        /// <summary>
        /// Each getter here, as elsewhere, returns straight from GetString with no fallback or
        /// formatting. A caller that needs a default for an absent entry must supply it itself.
        /// </summary>
        public static string _BLIYRg_1831 {
            get {
                return ResourceManager.GetString("_BLIYRg-1831", resourceCulture);
            }
        }

        public static string _BLIyvA_1881 {
            get {
                return ResourceManager.GetString("_BLIyvA-1881", resourceCulture);
            }
        }

        public static string _BLIYVQ_1832 {
            get {
                return ResourceManager.GetString("_BLIYVQ-1832", resourceCulture);
            }
        }

        public static string _BLIYwg_1837 {
            get {
                return ResourceManager.GetString("_BLIYwg-1837", resourceCulture);
            }
        }

        public static string _BLIYXA_1833 {
            get {
                return ResourceManager.GetString("_BLIYXA-1833", resourceCulture);
            }
        }

        /// <summary>
        /// The last property follows the same pattern. It reads "_BLIYxg-1838" under the current
        /// resourceCulture each time it is accessed.
        /// </summary>
        public static string _BLIYxg_1838 {
            get {
                return ResourceManager.GetString("_BLIYxg-1838", resourceCulture);
            }
        }
    }
}
