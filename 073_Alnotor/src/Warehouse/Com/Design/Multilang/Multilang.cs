/*
 * Exposes a run of localized text entries as static string properties on MultiLang, one property
 * per resource key. Each getter passes its key to ResourceManager.GetString together with
 * resourceCulture. The key is spelled with a hyphen where the property name has an underscore.
 * Nothing is cached, so each read is a new lookup and a change to resourceCulture between reads
 * affects later results. Entries follow the ordinal text order of their keys rather than numeric
 * order. They cover keys -719 through -925, with the shorter keys -72 to -79, -8, -80 to -89, -9
 * and -90 to -92 falling between them.
 */
namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        /// <summary>
        /// Sits first in the run because the keys are ordered as text. '719' precedes '72' since
        /// the second characters decide, and '1' is less than '2'.
        /// </summary>
        public static string _BLIKXw_719 {
            get {
                // The key uses a hyphen while the property name uses an underscore, since '-' is
                // not legal in a C# identifier. Renaming the property leaves the lookup intact,
                // but editing this literal makes the lookup miss, and the property then returns
                // null.
                return ResourceManager.GetString("_BLIKXw-719", resourceCulture);
            }
        }
        
        /// <summary>
        /// Placed between -719 and -720 because '72' is a prefix of '720', and the shorter string
        /// sorts first in ordinal comparison.
        /// </summary>
        public static string _BLIKXw_72 {
            get {
                // When resourceCulture is null, the standard ResourceManager falls back to the
                // calling thread's current UI culture, so the same property can yield different
                // text on different threads.
                return ResourceManager.GetString("_BLIKXw-72", resourceCulture);
            }
        }
        
        /// <summary>
        /// Under the same text ordering, a new key such as -7200 would land right after -720 and
        /// before -721, not after -925, because '0' is less than '1'.
        /// </summary>
        public static string _BLIKXw_720 {
            get {
                // The lookup walks from the requested culture to its parent cultures and finally
                // to the neutral resources. A key present only in the neutral resources therefore
                // still yields text for any regional culture.
                return ResourceManager.GetString("_BLIKXw-720", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property has only a getter, so callers cannot assign text through it. The value
        /// changes only if the resources themselves or resourceCulture change.
        /// </summary>
        public static string _BLIKXw_721 {
            get {
                // GetString matches names case-sensitively unless the manager's IgnoreCase flag is
                // set, so altering the letter case of the prefix in this literal would leave the
                // entry unresolved.
                return ResourceManager.GetString("_BLIKXw-721", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being static, the entry is read as MultiLang._BLIKXw_722 with no instance. Its only
        /// inputs are the literal key and the shared culture value.
        /// </summary>
        public static string _BLIKXw_722 {
            get {
                return ResourceManager.GetString("_BLIKXw-722", resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffix digits of the property name mirror the key digits, here 723 in both. That
        /// naming is the only link a reader has between the C# name and the resource entry.
        /// </summary>
        public static string _BLIKXw_723 {
            get {
                return ResourceManager.GetString("_BLIKXw-723", resourceCulture);
            }
        }
        
        public static string _BLIKXw_724 {
            get {
                // Reading this property twice performs two lookups, so a culture change between
                // the reads takes effect on the second one.
                return ResourceManager.GetString("_BLIKXw-724", resourceCulture);
            }
        }
        
        public static string _BLIKXw_725 {
            get {
                return ResourceManager.GetString("_BLIKXw-725", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null result is possible when the key is absent from every culture. Concatenation with
        /// + turns null into empty text, whereas calling Length on it throws
        /// NullReferenceException.
        /// </summary>
        public static string _BLIKXw_726 {
            get {
                return ResourceManager.GetString("_BLIKXw-726", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text is passed through untouched: this getter does no trimming, formatting
        /// or substitution.
        /// </summary>
        public static string _BLIKXw_727 {
            get {
                return ResourceManager.GetString("_BLIKXw-727", resourceCulture);
            }
        }
        
        public static string _BLIKXw_728 {
            get {
                return ResourceManager.GetString("_BLIKXw-728", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last of the three-digit 72x group. The next entry is the two-digit -73, because '729'
        /// and '73' first differ at the second character, where '2' is less than '3'.
        /// </summary>
        public static string _BLIKXw_729 {
            get {
                return ResourceManager.GetString("_BLIKXw-729", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same prefix rule as -72: '73' is a prefix of '730', so it sorts first, and the block
        /// continues with -730 through -739.
        /// </summary>
        public static string _BLIKXw_73 {
            get {
                // A missing translation for the active culture is not an error here. The manager
                // substitutes the parent or neutral text for -73 before it would ever return null.
                return ResourceManager.GetString("_BLIKXw-73", resourceCulture);
            }
        }
        
        public static string _BLIKXw_730 {
            get {
                return ResourceManager.GetString("_BLIKXw-730", resourceCulture);
            }
        }
        
        public static string _BLIKXw_731 {
            get {
                return ResourceManager.GetString("_BLIKXw-731", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text order only helps readers find entries; neither the compiler nor the lookup
        /// depends on where -732 sits among its neighbours.
        /// </summary>
        public static string _BLIKXw_732 {
            get {
                return ResourceManager.GetString("_BLIKXw-732", resourceCulture);
            }
        }
        
        public static string _BLIKXw_733 {
            get {
                return ResourceManager.GetString("_BLIKXw-733", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two members may not share a name, so a second accessor for key -734 would need a
        /// different identifier, even though the key literal itself could be repeated.
        /// </summary>
        public static string _BLIKXw_734 {
            get {
                return ResourceManager.GetString("_BLIKXw-734", resourceCulture);
            }
        }
        
        public static string _BLIKXw_735 {
            get {
                return ResourceManager.GetString("_BLIKXw-735", resourceCulture);
            }
        }
        
        /// <summary>
        /// For a culture such as fr-CA, the manager tries fr-CA, then fr, then the neutral
        /// resources for key -736, stopping at the first set that contains it.
        /// </summary>
        public static string _BLIKXw_736 {
            get {
                return ResourceManager.GetString("_BLIKXw-736", resourceCulture);
            }
        }
        
        public static string _BLIKXw_737 {
            get {
                return ResourceManager.GetString("_BLIKXw-737", resourceCulture);
            }
        }
        
        public static string _BLIKXw_738 {
            get {
                return ResourceManager.GetString("_BLIKXw-738", resourceCulture);
            }
        }
        
        /// <summary>
        /// -739 closes the 73x block, and -74 follows for the same reason that -73 followed -729.
        /// </summary>
        public static string _BLIKXw_739 {
            get {
                return ResourceManager.GetString("_BLIKXw-739", resourceCulture);
            }
        }
        
        /// <summary>
        /// '74' precedes '740' as a proper prefix, so the short key heads the 74x block just as -72
        /// and -73 headed theirs.
        /// </summary>
        public static string _BLIKXw_74 {
            get {
                // An empty string stored in the resources comes back as empty text. That is
                // distinct from the null returned when the key exists in no culture at all.
                return ResourceManager.GetString("_BLIKXw-74", resourceCulture);
            }
        }
        
        public static string _BLIKXw_740 {
            get {
                return ResourceManager.GetString("_BLIKXw-740", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the key is a plain literal, a typo such as a swapped digit compiles without
        /// complaint and shows up only as null text at run time.
        /// </summary>
        public static string _BLIKXw_741 {
            get {
                return ResourceManager.GetString("_BLIKXw-741", resourceCulture);
            }
        }
        
        public static string _BLIKXw_742 {
            get {
                return ResourceManager.GetString("_BLIKXw-742", resourceCulture);
            }
        }
        
        public static string _BLIKXw_743 {
            get {
                return ResourceManager.GetString("_BLIKXw-743", resourceCulture);
            }
        }
        
        public static string _BLIKXw_744 {
            get {
                return ResourceManager.GetString("_BLIKXw-744", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every getter in this run has the same shape. A new entry copies it, changes the suffix
        /// in both the identifier and the literal, and keeps the hyphen in the literal.
        /// </summary>
        public static string _BLIKXw_745 {
            get {
                return ResourceManager.GetString("_BLIKXw-745", resourceCulture);
            }
        }
        
        public static string _BLIKXw_746 {
            get {
                return ResourceManager.GetString("_BLIKXw-746", resourceCulture);
            }
        }
        
        public static string _BLIKXw_747 {
            get {
                return ResourceManager.GetString("_BLIKXw-747", resourceCulture);
            }
        }
        
        public static string _BLIKXw_748 {
            get {
                return ResourceManager.GetString("_BLIKXw-748", resourceCulture);
            }
        }
        
        /// <summary>
        /// End of the 74x block. Comparing '749' with '75', the second characters '4' and '5'
        /// decide, so -75 comes next.
        /// </summary>
        public static string _BLIKXw_749 {
            get {
                return ResourceManager.GetString("_BLIKXw-749", resourceCulture);
            }
        }
        
        /// <summary>
        /// -75 starts the next block and sorts ahead of -750 by the prefix rule.
        /// </summary>
        public static string _BLIKXw_75 {
            get {
                // The lookup cost is paid on each access, so a caller that reads -75 inside a
                // tight loop can hoist it into a local once the culture is settled.
                return ResourceManager.GetString("_BLIKXw-75", resourceCulture);
            }
        }
        
        public static string _BLIKXw_750 {
            get {
                return ResourceManager.GetString("_BLIKXw-750", resourceCulture);
            }
        }
        
        public static string _BLIKXw_751 {
            get {
                return ResourceManager.GetString("_BLIKXw-751", resourceCulture);
            }
        }
        
        public static string _BLIKXw_752 {
            get {
                return ResourceManager.GetString("_BLIKXw-752", resourceCulture);
            }
        }
        
        public static string _BLIKXw_753 {
            get {
                return ResourceManager.GetString("_BLIKXw-753", resourceCulture);
            }
        }
        
        public static string _BLIKXw_754 {
            get {
                return ResourceManager.GetString("_BLIKXw-754", resourceCulture);
            }
        }
        
        /// <summary>
        /// The identifier and the literal must be edited together. Changing only the identifier to
        /// _BLIKXw_756 would leave that property returning the -755 text.
        /// </summary>
        public static string _BLIKXw_755 {
            get {
                return ResourceManager.GetString("_BLIKXw-755", resourceCulture);
            }
        }
        
        public static string _BLIKXw_756 {
            get {
                return ResourceManager.GetString("_BLIKXw-756", resourceCulture);
            }
        }
        
        public static string _BLIKXw_757 {
            get {
                return ResourceManager.GetString("_BLIKXw-757", resourceCulture);
            }
        }
        
        public static string _BLIKXw_758 {
            get {
                return ResourceManager.GetString("_BLIKXw-758", resourceCulture);
            }
        }
        
        /// <summary>
        /// -759 ends the 75x group, and -76 follows it, decided at the second character.
        /// </summary>
        public static string _BLIKXw_759 {
            get {
                return ResourceManager.GetString("_BLIKXw-759", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text ordering again puts the short key -76 before -760.
        /// </summary>
        public static string _BLIKXw_76 {
            get {
                // Every getter here reads resourceCulture but none writes it, so reading entries
                // never changes which language later reads use.
                return ResourceManager.GetString("_BLIKXw-76", resourceCulture);
            }
        }
        
        public static string _BLIKXw_760 {
            get {
                return ResourceManager.GetString("_BLIKXw-760", resourceCulture);
            }
        }
        
        public static string _BLIKXw_761 {
            get {
                return ResourceManager.GetString("_BLIKXw-761", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned reference comes straight from GetString; this getter adds no fallback text
        /// of its own for a missing -762.
        /// </summary>
        public static string _BLIKXw_762 {
            get {
                return ResourceManager.GetString("_BLIKXw-762", resourceCulture);
            }
        }
        
        public static string _BLIKXw_763 {
            get {
                return ResourceManager.GetString("_BLIKXw-763", resourceCulture);
            }
        }
        
        public static string _BLIKXw_764 {
            get {
                return ResourceManager.GetString("_BLIKXw-764", resourceCulture);
            }
        }
        
        public static string _BLIKXw_765 {
            get {
                return ResourceManager.GetString("_BLIKXw-765", resourceCulture);
            }
        }
        
        public static string _BLIKXw_766 {
            get {
                return ResourceManager.GetString("_BLIKXw-766", resourceCulture);
            }
        }
        
        public static string _BLIKXw_767 {
            get {
                return ResourceManager.GetString("_BLIKXw-767", resourceCulture);
            }
        }
        
        public static string _BLIKXw_768 {
            get {
                return ResourceManager.GetString("_BLIKXw-768", resourceCulture);
            }
        }
        
        /// <summary>
        /// -769 closes the 76x block. Comparing '769' with '77', the second characters decide.
        /// </summary>
        public static string _BLIKXw_769 {
            get {
                return ResourceManager.GetString("_BLIKXw-769", resourceCulture);
            }
        }
        
        /// <summary>
        /// -77 leads the 77x block by the prefix rule, and -770 through -779 follow it.
        /// </summary>
        public static string _BLIKXw_77 {
            get {
                // Culture-specific resources for -77 are consulted first; when they lack the key,
                // the neutral value is returned.
                return ResourceManager.GetString("_BLIKXw-77", resourceCulture);
            }
        }
        
        public static string _BLIKXw_770 {
            get {
                return ResourceManager.GetString("_BLIKXw-770", resourceCulture);
            }
        }
        
        public static string _BLIKXw_771 {
            get {
                return ResourceManager.GetString("_BLIKXw-771", resourceCulture);
            }
        }
        
        public static string _BLIKXw_772 {
            get {
                return ResourceManager.GetString("_BLIKXw-772", resourceCulture);
            }
        }
        
        public static string _BLIKXw_773 {
            get {
                return ResourceManager.GetString("_BLIKXw-773", resourceCulture);
            }
        }
        
        public static string _BLIKXw_774 {
            get {
                return ResourceManager.GetString("_BLIKXw-774", resourceCulture);
            }
        }
        
        public static string _BLIKXw_775 {
            get {
                return ResourceManager.GetString("_BLIKXw-775", resourceCulture);
            }
        }
        
        /// <summary>
        /// Setting resourceCulture to another culture before reading -776 changes the text returned
        /// by the very next call, since the getter reads the field afresh.
        /// </summary>
        public static string _BLIKXw_776 {
            get {
                return ResourceManager.GetString("_BLIKXw-776", resourceCulture);
            }
        }
        
        public static string _BLIKXw_777 {
            get {
                return ResourceManager.GetString("_BLIKXw-777", resourceCulture);
            }
        }
        
        public static string _BLIKXw_778 {
            get {
                return ResourceManager.GetString("_BLIKXw-778", resourceCulture);
            }
        }
        
        /// <summary>
        /// -779 is last before -78. The following block runs -78, then -780 through -789.
        /// </summary>
        public static string _BLIKXw_779 {
            get {
                return ResourceManager.GetString("_BLIKXw-779", resourceCulture);
            }
        }
        
        /// <summary>
        /// '78' is a prefix of '780', which puts this entry at the head of its block.
        /// </summary>
        public static string _BLIKXw_78 {
            get {
                // With resourceCulture null, the calling thread's CultureInfo.CurrentUICulture
                // decides the language for -78.
                return ResourceManager.GetString("_BLIKXw-78", resourceCulture);
            }
        }
        
        public static string _BLIKXw_780 {
            get {
                return ResourceManager.GetString("_BLIKXw-780", resourceCulture);
            }
        }
        
        public static string _BLIKXw_781 {
            get {
                return ResourceManager.GetString("_BLIKXw-781", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the key differs from the neighbouring getters. Handling of a missing key, a null
        /// culture and culture fallback is the same for -782 as for -781.
        /// </summary>
        public static string _BLIKXw_782 {
            get {
                return ResourceManager.GetString("_BLIKXw-782", resourceCulture);
            }
        }
        
        public static string _BLIKXw_783 {
            get {
                return ResourceManager.GetString("_BLIKXw-783", resourceCulture);
            }
        }
        
        public static string _BLIKXw_784 {
            get {
                return ResourceManager.GetString("_BLIKXw-784", resourceCulture);
            }
        }
        
        public static string _BLIKXw_785 {
            get {
                return ResourceManager.GetString("_BLIKXw-785", resourceCulture);
            }
        }
        
        public static string _BLIKXw_786 {
            get {
                return ResourceManager.GetString("_BLIKXw-786", resourceCulture);
            }
        }
        
        public static string _BLIKXw_787 {
            get {
                return ResourceManager.GetString("_BLIKXw-787", resourceCulture);
            }
        }
        
        public static string _BLIKXw_788 {
            get {
                return ResourceManager.GetString("_BLIKXw-788", resourceCulture);
            }
        }
        
        /// <summary>
        /// -789 ends the 78x block, and -79 comes next.
        /// </summary>
        public static string _BLIKXw_789 {
            get {
                return ResourceManager.GetString("_BLIKXw-789", resourceCulture);
            }
        }
        
        /// <summary>
        /// '79' precedes '790' and '799', so -79 opens the last block whose keys start with 7.
        /// </summary>
        public static string _BLIKXw_79 {
            get {
                // The text for -79 may come from a parent culture when the exact culture lacks it,
                // so two cultures sharing that parent can show identical text.
                return ResourceManager.GetString("_BLIKXw-79", resourceCulture);
            }
        }
        
        public static string _BLIKXw_790 {
            get {
                return ResourceManager.GetString("_BLIKXw-790", resourceCulture);
            }
        }
        
        public static string _BLIKXw_791 {
            get {
                return ResourceManager.GetString("_BLIKXw-791", resourceCulture);
            }
        }
        
        public static string _BLIKXw_792 {
            get {
                return ResourceManager.GetString("_BLIKXw-792", resourceCulture);
            }
        }
        
        public static string _BLIKXw_793 {
            get {
                return ResourceManager.GetString("_BLIKXw-793", resourceCulture);
            }
        }
        
        public static string _BLIKXw_794 {
            get {
                return ResourceManager.GetString("_BLIKXw-794", resourceCulture);
            }
        }
        
        public static string _BLIKXw_795 {
            get {
                return ResourceManager.GetString("_BLIKXw-795", resourceCulture);
            }
        }
        
        public static string _BLIKXw_796 {
            get {
                return ResourceManager.GetString("_BLIKXw-796", resourceCulture);
            }
        }
        
        public static string _BLIKXw_797 {
            get {
                return ResourceManager.GetString("_BLIKXw-797", resourceCulture);
            }
        }
        
        public static string _BLIKXw_798 {
            get {
                return ResourceManager.GetString("_BLIKXw-798", resourceCulture);
            }
        }
        
        /// <summary>
        /// -799 is the highest key beginning with 7. The single-digit -8 comes next, since '7' is
        /// less than '8' at the first character.
        /// </summary>
        public static string _BLIKXw_799 {
            get {
                return ResourceManager.GetString("_BLIKXw-799", resourceCulture);
            }
        }
        
        /// <summary>
        /// The single-digit key -8 sorts after every 7xx key but before -80, because '8' is a
        /// prefix of '80'.
        /// </summary>
        public static string _BLIKXw_8 {
            get {
                // The key and the property suffix agree on the single digit 8. The
                // hyphen-for-underscore rule applies to short keys exactly as to long ones.
                return ResourceManager.GetString("_BLIKXw-8", resourceCulture);
            }
        }
        
        /// <summary>
        /// -80 follows -8 by the prefix rule and precedes -800, giving the sequence 8, 80, 800, 801
        /// seen here.
        /// </summary>
        public static string _BLIKXw_80 {
            get {
                return ResourceManager.GetString("_BLIKXw-80", resourceCulture);
            }
        }
        
        /// <summary>
        /// '800' and '801' differ only at the last character, so the three-digit keys within a
        /// block run in plain numeric order.
        /// </summary>
        public static string _BLIKXw_800 {
            get {
                return ResourceManager.GetString("_BLIKXw-800", resourceCulture);
            }
        }
        
        public static string _BLIKXw_801 {
            get {
                return ResourceManager.GetString("_BLIKXw-801", resourceCulture);
            }
        }
        
        public static string _BLIKXw_802 {
            get {
                return ResourceManager.GetString("_BLIKXw-802", resourceCulture);
            }
        }
        
        public static string _BLIKXw_803 {
            get {
                return ResourceManager.GetString("_BLIKXw-803", resourceCulture);
            }
        }
        
        public static string _BLIKXw_804 {
            get {
                return ResourceManager.GetString("_BLIKXw-804", resourceCulture);
            }
        }
        
        public static string _BLIKXw_805 {
            get {
                return ResourceManager.GetString("_BLIKXw-805", resourceCulture);
            }
        }
        
        public static string _BLIKXw_806 {
            get {
                return ResourceManager.GetString("_BLIKXw-806", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looking up -807 under a culture that has neither its own entry nor a neutral one yields
        /// null rather than an exception, provided the neutral resource set itself can be loaded.
        /// </summary>
        public static string _BLIKXw_807 {
            get {
                return ResourceManager.GetString("_BLIKXw-807", resourceCulture);
            }
        }
        
        public static string _BLIKXw_808 {
            get {
                return ResourceManager.GetString("_BLIKXw-808", resourceCulture);
            }
        }
        
        /// <summary>
        /// -809 ends the 80x block. -81 follows because '809' and '81' differ at the second
        /// character, '0' before '1'.
        /// </summary>
        public static string _BLIKXw_809 {
            get {
                return ResourceManager.GetString("_BLIKXw-809", resourceCulture);
            }
        }
        
        /// <summary>
        /// -81 opens its block ahead of -810 by the prefix rule.
        /// </summary>
        public static string _BLIKXw_81 {
            get {
                return ResourceManager.GetString("_BLIKXw-81", resourceCulture);
            }
        }
        
        public static string _BLIKXw_810 {
            get {
                return ResourceManager.GetString("_BLIKXw-810", resourceCulture);
            }
        }
        
        public static string _BLIKXw_811 {
            get {
                return ResourceManager.GetString("_BLIKXw-811", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming the identifier does not disturb the lookup, but it breaks every caller that
        /// reads MultiLang._BLIKXw_812 by name.
        /// </summary>
        public static string _BLIKXw_812 {
            get {
                return ResourceManager.GetString("_BLIKXw-812", resourceCulture);
            }
        }
        
        public static string _BLIKXw_813 {
            get {
                return ResourceManager.GetString("_BLIKXw-813", resourceCulture);
            }
        }
        
        public static string _BLIKXw_814 {
            get {
                return ResourceManager.GetString("_BLIKXw-814", resourceCulture);
            }
        }
        
        public static string _BLIKXw_815 {
            get {
                return ResourceManager.GetString("_BLIKXw-815", resourceCulture);
            }
        }
        
        public static string _BLIKXw_816 {
            get {
                return ResourceManager.GetString("_BLIKXw-816", resourceCulture);
            }
        }
        
        public static string _BLIKXw_817 {
            get {
                return ResourceManager.GetString("_BLIKXw-817", resourceCulture);
            }
        }
        
        public static string _BLIKXw_818 {
            get {
                return ResourceManager.GetString("_BLIKXw-818", resourceCulture);
            }
        }
        
        /// <summary>
        /// -819 closes the 81x block, and the two-digit -82 comes next.
        /// </summary>
        public static string _BLIKXw_819 {
            get {
                return ResourceManager.GetString("_BLIKXw-819", resourceCulture);
            }
        }
        
        /// <summary>
        /// '82' is a prefix of '820', which places it first in the 82x block.
        /// </summary>
        public static string _BLIKXw_82 {
            get {
                // Because -82 is looked up on each call, a culture changed at run time is picked
                // up without reloading anything in this class.
                return ResourceManager.GetString("_BLIKXw-82", resourceCulture);
            }
        }
        
        public static string _BLIKXw_820 {
            get {
                return ResourceManager.GetString("_BLIKXw-820", resourceCulture);
            }
        }
        
        public static string _BLIKXw_821 {
            get {
                return ResourceManager.GetString("_BLIKXw-821", resourceCulture);
            }
        }
        
        public static string _BLIKXw_822 {
            get {
                return ResourceManager.GetString("_BLIKXw-822", resourceCulture);
            }
        }
        
        public static string _BLIKXw_823 {
            get {
                return ResourceManager.GetString("_BLIKXw-823", resourceCulture);
            }
        }
        
        public static string _BLIKXw_824 {
            get {
                return ResourceManager.GetString("_BLIKXw-824", resourceCulture);
            }
        }
        
        public static string _BLIKXw_825 {
            get {
                return ResourceManager.GetString("_BLIKXw-825", resourceCulture);
            }
        }
        
        public static string _BLIKXw_826 {
            get {
                return ResourceManager.GetString("_BLIKXw-826", resourceCulture);
            }
        }
        
        public static string _BLIKXw_827 {
            get {
                return ResourceManager.GetString("_BLIKXw-827", resourceCulture);
            }
        }
        
        public static string _BLIKXw_828 {
            get {
                return ResourceManager.GetString("_BLIKXw-828", resourceCulture);
            }
        }
        
        /// <summary>
        /// -829 is last of the 82x block. -83 follows on the second character, '2' before '3'.
        /// </summary>
        public static string _BLIKXw_829 {
            get {
                return ResourceManager.GetString("_BLIKXw-829", resourceCulture);
            }
        }
        
        /// <summary>
        /// -83 leads the 83x block by the prefix rule.
        /// </summary>
        public static string _BLIKXw_83 {
            get {
                // If -83 existed only under one specific culture and not in the neutral resources,
                // reads under any unrelated culture would return null.
                return ResourceManager.GetString("_BLIKXw-83", resourceCulture);
            }
        }
        
        public static string _BLIKXw_830 {
            get {
                return ResourceManager.GetString("_BLIKXw-830", resourceCulture);
            }
        }
        
        public static string _BLIKXw_831 {
            get {
                return ResourceManager.GetString("_BLIKXw-831", resourceCulture);
            }
        }
        
        public static string _BLIKXw_832 {
            get {
                return ResourceManager.GetString("_BLIKXw-832", resourceCulture);
            }
        }
        
        public static string _BLIKXw_833 {
            get {
                return ResourceManager.GetString("_BLIKXw-833", resourceCulture);
            }
        }
        
        public static string _BLIKXw_834 {
            get {
                return ResourceManager.GetString("_BLIKXw-834", resourceCulture);
            }
        }
        
        public static string _BLIKXw_835 {
            get {
                return ResourceManager.GetString("_BLIKXw-835", resourceCulture);
            }
        }
        
        public static string _BLIKXw_836 {
            get {
                return ResourceManager.GetString("_BLIKXw-836", resourceCulture);
            }
        }
        
        public static string _BLIKXw_837 {
            get {
                return ResourceManager.GetString("_BLIKXw-837", resourceCulture);
            }
        }
        
        public static string _BLIKXw_838 {
            get {
                return ResourceManager.GetString("_BLIKXw-838", resourceCulture);
            }
        }
        
        /// <summary>
        /// -839 ends the 83x block ahead of -84.
        /// </summary>
        public static string _BLIKXw_839 {
            get {
                return ResourceManager.GetString("_BLIKXw-839", resourceCulture);
            }
        }
        
        /// <summary>
        /// -84 sorts before -840 because it is a prefix of it.
        /// </summary>
        public static string _BLIKXw_84 {
            get {
                // The culture is passed explicitly rather than left to the manager, so a non-null
                // resourceCulture overrides the thread's UI culture.
                return ResourceManager.GetString("_BLIKXw-84", resourceCulture);
            }
        }
        
        public static string _BLIKXw_840 {
            get {
                return ResourceManager.GetString("_BLIKXw-840", resourceCulture);
            }
        }
        
        public static string _BLIKXw_841 {
            get {
                return ResourceManager.GetString("_BLIKXw-841", resourceCulture);
            }
        }
        
        public static string _BLIKXw_842 {
            get {
                return ResourceManager.GetString("_BLIKXw-842", resourceCulture);
            }
        }
        
        public static string _BLIKXw_843 {
            get {
                return ResourceManager.GetString("_BLIKXw-843", resourceCulture);
            }
        }
        
        public static string _BLIKXw_844 {
            get {
                return ResourceManager.GetString("_BLIKXw-844", resourceCulture);
            }
        }
        
        public static string _BLIKXw_845 {
            get {
                return ResourceManager.GetString("_BLIKXw-845", resourceCulture);
            }
        }
        
        public static string _BLIKXw_846 {
            get {
                return ResourceManager.GetString("_BLIKXw-846", resourceCulture);
            }
        }
        
        public static string _BLIKXw_847 {
            get {
                return ResourceManager.GetString("_BLIKXw-847", resourceCulture);
            }
        }
        
        public static string _BLIKXw_848 {
            get {
                return ResourceManager.GetString("_BLIKXw-848", resourceCulture);
            }
        }
        
        /// <summary>
        /// -849 closes the 84x block before -85.
        /// </summary>
        public static string _BLIKXw_849 {
            get {
                return ResourceManager.GetString("_BLIKXw-849", resourceCulture);
            }
        }
        
        /// <summary>
        /// -85 heads the 85x block.
        /// </summary>
        public static string _BLIKXw_85 {
            get {
                return ResourceManager.GetString("_BLIKXw-85", resourceCulture);
            }
        }
        
        public static string _BLIKXw_850 {
            get {
                return ResourceManager.GetString("_BLIKXw-850", resourceCulture);
            }
        }
        
        public static string _BLIKXw_851 {
            get {
                return ResourceManager.GetString("_BLIKXw-851", resourceCulture);
            }
        }
        
        public static string _BLIKXw_852 {
            get {
                return ResourceManager.GetString("_BLIKXw-852", resourceCulture);
            }
        }
        
        /// <summary>
        /// A maintainer looking for -853 finds it by text order, after -852 and before -854. No
        /// short key sits between them because none is a prefix of either.
        /// </summary>
        public static string _BLIKXw_853 {
            get {
                return ResourceManager.GetString("_BLIKXw-853", resourceCulture);
            }
        }
        
        public static string _BLIKXw_854 {
            get {
                return ResourceManager.GetString("_BLIKXw-854", resourceCulture);
            }
        }
        
        public static string _BLIKXw_855 {
            get {
                return ResourceManager.GetString("_BLIKXw-855", resourceCulture);
            }
        }
        
        public static string _BLIKXw_856 {
            get {
                return ResourceManager.GetString("_BLIKXw-856", resourceCulture);
            }
        }
        
        public static string _BLIKXw_857 {
            get {
                return ResourceManager.GetString("_BLIKXw-857", resourceCulture);
            }
        }
        
        public static string _BLIKXw_858 {
            get {
                return ResourceManager.GetString("_BLIKXw-858", resourceCulture);
            }
        }
        
        /// <summary>
        /// -859 is followed by -86, since '5' is less than '6' at the second character.
        /// </summary>
        public static string _BLIKXw_859 {
            get {
                return ResourceManager.GetString("_BLIKXw-859", resourceCulture);
            }
        }
        
        /// <summary>
        /// '86' precedes '860' as its prefix.
        /// </summary>
        public static string _BLIKXw_86 {
            get {
                return ResourceManager.GetString("_BLIKXw-86", resourceCulture);
            }
        }
        
        public static string _BLIKXw_860 {
            get {
                return ResourceManager.GetString("_BLIKXw-860", resourceCulture);
            }
        }
        
        public static string _BLIKXw_861 {
            get {
                return ResourceManager.GetString("_BLIKXw-861", resourceCulture);
            }
        }
        
        public static string _BLIKXw_862 {
            get {
                return ResourceManager.GetString("_BLIKXw-862", resourceCulture);
            }
        }
        
        public static string _BLIKXw_863 {
            get {
                return ResourceManager.GetString("_BLIKXw-863", resourceCulture);
            }
        }
        
        public static string _BLIKXw_864 {
            get {
                return ResourceManager.GetString("_BLIKXw-864", resourceCulture);
            }
        }
        
        public static string _BLIKXw_865 {
            get {
                return ResourceManager.GetString("_BLIKXw-865", resourceCulture);
            }
        }
        
        public static string _BLIKXw_866 {
            get {
                return ResourceManager.GetString("_BLIKXw-866", resourceCulture);
            }
        }
        
        public static string _BLIKXw_867 {
            get {
                return ResourceManager.GetString("_BLIKXw-867", resourceCulture);
            }
        }
        
        public static string _BLIKXw_868 {
            get {
                return ResourceManager.GetString("_BLIKXw-868", resourceCulture);
            }
        }
        
        /// <summary>
        /// -869 ends the 86x block, and -87 comes next.
        /// </summary>
        public static string _BLIKXw_869 {
            get {
                return ResourceManager.GetString("_BLIKXw-869", resourceCulture);
            }
        }
        
        /// <summary>
        /// -87 leads the 87x block.
        /// </summary>
        public static string _BLIKXw_87 {
            get {
                // The result for -87 is decided entirely inside GetString. This getter has no
                // branching of its own, so missing-key and null-culture handling follow the
                // manager's rules.
                return ResourceManager.GetString("_BLIKXw-87", resourceCulture);
            }
        }
        
        public static string _BLIKXw_870 {
            get {
                return ResourceManager.GetString("_BLIKXw-870", resourceCulture);
            }
        }
        
        public static string _BLIKXw_871 {
            get {
                return ResourceManager.GetString("_BLIKXw-871", resourceCulture);
            }
        }
        
        public static string _BLIKXw_872 {
            get {
                return ResourceManager.GetString("_BLIKXw-872", resourceCulture);
            }
        }
        
        public static string _BLIKXw_873 {
            get {
                return ResourceManager.GetString("_BLIKXw-873", resourceCulture);
            }
        }
        
        public static string _BLIKXw_874 {
            get {
                return ResourceManager.GetString("_BLIKXw-874", resourceCulture);
            }
        }
        
        public static string _BLIKXw_875 {
            get {
                return ResourceManager.GetString("_BLIKXw-875", resourceCulture);
            }
        }
        
        public static string _BLIKXw_876 {
            get {
                return ResourceManager.GetString("_BLIKXw-876", resourceCulture);
            }
        }
        
        public static string _BLIKXw_877 {
            get {
                return ResourceManager.GetString("_BLIKXw-877", resourceCulture);
            }
        }
        
        public static string _BLIKXw_878 {
            get {
                return ResourceManager.GetString("_BLIKXw-878", resourceCulture);
            }
        }
        
        /// <summary>
        /// -879 precedes -88, decided at the second character.
        /// </summary>
        public static string _BLIKXw_879 {
            get {
                return ResourceManager.GetString("_BLIKXw-879", resourceCulture);
            }
        }
        
        /// <summary>
        /// -88 heads the 88x block as a prefix of -880.
        /// </summary>
        public static string _BLIKXw_88 {
            get {
                return ResourceManager.GetString("_BLIKXw-88", resourceCulture);
            }
        }
        
        public static string _BLIKXw_880 {
            get {
                return ResourceManager.GetString("_BLIKXw-880", resourceCulture);
            }
        }
        
        public static string _BLIKXw_881 {
            get {
                return ResourceManager.GetString("_BLIKXw-881", resourceCulture);
            }
        }
        
        public static string _BLIKXw_882 {
            get {
                return ResourceManager.GetString("_BLIKXw-882", resourceCulture);
            }
        }
        
        public static string _BLIKXw_883 {
            get {
                return ResourceManager.GetString("_BLIKXw-883", resourceCulture);
            }
        }
        
        /// <summary>
        /// Declaring _BLIKXw_884 again in another part of MultiLang would fail to compile as a
        /// duplicate member, since all partial parts form one class.
        /// </summary>
        public static string _BLIKXw_884 {
            get {
                return ResourceManager.GetString("_BLIKXw-884", resourceCulture);
            }
        }
        
        public static string _BLIKXw_885 {
            get {
                return ResourceManager.GetString("_BLIKXw-885", resourceCulture);
            }
        }
        
        public static string _BLIKXw_886 {
            get {
                return ResourceManager.GetString("_BLIKXw-886", resourceCulture);
            }
        }
        
        public static string _BLIKXw_887 {
            get {
                return ResourceManager.GetString("_BLIKXw-887", resourceCulture);
            }
        }
        
        public static string _BLIKXw_888 {
            get {
                return ResourceManager.GetString("_BLIKXw-888", resourceCulture);
            }
        }
        
        /// <summary>
        /// -889 is last in the 88x block before -89.
        /// </summary>
        public static string _BLIKXw_889 {
            get {
                return ResourceManager.GetString("_BLIKXw-889", resourceCulture);
            }
        }
        
        /// <summary>
        /// -89 starts the 89x block.
        /// </summary>
        public static string _BLIKXw_89 {
            get {
                return ResourceManager.GetString("_BLIKXw-89", resourceCulture);
            }
        }
        
        public static string _BLIKXw_890 {
            get {
                return ResourceManager.GetString("_BLIKXw-890", resourceCulture);
            }
        }
        
        public static string _BLIKXw_891 {
            get {
                return ResourceManager.GetString("_BLIKXw-891", resourceCulture);
            }
        }
        
        public static string _BLIKXw_892 {
            get {
                return ResourceManager.GetString("_BLIKXw-892", resourceCulture);
            }
        }
        
        public static string _BLIKXw_893 {
            get {
                return ResourceManager.GetString("_BLIKXw-893", resourceCulture);
            }
        }
        
        public static string _BLIKXw_894 {
            get {
                return ResourceManager.GetString("_BLIKXw-894", resourceCulture);
            }
        }
        
        public static string _BLIKXw_895 {
            get {
                return ResourceManager.GetString("_BLIKXw-895", resourceCulture);
            }
        }
        
        public static string _BLIKXw_896 {
            get {
                return ResourceManager.GetString("_BLIKXw-896", resourceCulture);
            }
        }
        
        public static string _BLIKXw_897 {
            get {
                return ResourceManager.GetString("_BLIKXw-897", resourceCulture);
            }
        }
        
        public static string _BLIKXw_898 {
            get {
                return ResourceManager.GetString("_BLIKXw-898", resourceCulture);
            }
        }
        
        /// <summary>
        /// -899 is the highest key beginning with 8. The single-digit -9 comes next because '8' is
        /// less than '9'.
        /// </summary>
        public static string _BLIKXw_899 {
            get {
                return ResourceManager.GetString("_BLIKXw-899", resourceCulture);
            }
        }
        
        /// <summary>
        /// -9 sorts after all 8xx keys and before -90, mirroring where -8 sits between the 7xx keys
        /// and -80.
        /// </summary>
        public static string _BLIKXw_9 {
            get {
                // Short keys follow the same mapping: '_BLIKXw-9' maps to property _BLIKXw_9, with
                // the hyphen replaced in the identifier.
                return ResourceManager.GetString("_BLIKXw-9", resourceCulture);
            }
        }
        
        /// <summary>
        /// -90 follows -9 by the prefix rule and precedes -900.
        /// </summary>
        public static string _BLIKXw_90 {
            get {
                return ResourceManager.GetString("_BLIKXw-90", resourceCulture);
            }
        }
        
        /// <summary>
        /// Within the 90x block the three-digit keys again run in numeric order, -900 through -909.
        /// </summary>
        public static string _BLIKXw_900 {
            get {
                return ResourceManager.GetString("_BLIKXw-900", resourceCulture);
            }
        }
        
        public static string _BLIKXw_901 {
            get {
                return ResourceManager.GetString("_BLIKXw-901", resourceCulture);
            }
        }
        
        public static string _BLIKXw_902 {
            get {
                return ResourceManager.GetString("_BLIKXw-902", resourceCulture);
            }
        }
        
        public static string _BLIKXw_903 {
            get {
                return ResourceManager.GetString("_BLIKXw-903", resourceCulture);
            }
        }
        
        public static string _BLIKXw_904 {
            get {
                return ResourceManager.GetString("_BLIKXw-904", resourceCulture);
            }
        }
        
        public static string _BLIKXw_905 {
            get {
                return ResourceManager.GetString("_BLIKXw-905", resourceCulture);
            }
        }
        
        public static string _BLIKXw_906 {
            get {
                return ResourceManager.GetString("_BLIKXw-906", resourceCulture);
            }
        }
        
        public static string _BLIKXw_907 {
            get {
                return ResourceManager.GetString("_BLIKXw-907", resourceCulture);
            }
        }
        
        public static string _BLIKXw_908 {
            get {
                return ResourceManager.GetString("_BLIKXw-908", resourceCulture);
            }
        }
        
        /// <summary>
        /// -909 ends the 90x block before -91.
        /// </summary>
        public static string _BLIKXw_909 {
            get {
                return ResourceManager.GetString("_BLIKXw-909", resourceCulture);
            }
        }
        
        /// <summary>
        /// -91 leads the 91x block ahead of -910.
        /// </summary>
        public static string _BLIKXw_91 {
            get {
                return ResourceManager.GetString("_BLIKXw-91", resourceCulture);
            }
        }
        
        public static string _BLIKXw_910 {
            get {
                return ResourceManager.GetString("_BLIKXw-910", resourceCulture);
            }
        }
        
        public static string _BLIKXw_911 {
            get {
                return ResourceManager.GetString("_BLIKXw-911", resourceCulture);
            }
        }
        
        public static string _BLIKXw_912 {
            get {
                return ResourceManager.GetString("_BLIKXw-912", resourceCulture);
            }
        }
        
        public static string _BLIKXw_913 {
            get {
                return ResourceManager.GetString("_BLIKXw-913", resourceCulture);
            }
        }
        
        public static string _BLIKXw_914 {
            get {
                return ResourceManager.GetString("_BLIKXw-914", resourceCulture);
            }
        }
        
        public static string _BLIKXw_915 {
            get {
                return ResourceManager.GetString("_BLIKXw-915", resourceCulture);
            }
        }
        
        public static string _BLIKXw_916 {
            get {
                return ResourceManager.GetString("_BLIKXw-916", resourceCulture);
            }
        }
        
        public static string _BLIKXw_917 {
            get {
                return ResourceManager.GetString("_BLIKXw-917", resourceCulture);
            }
        }
        
        public static string _BLIKXw_918 {
            get {
                return ResourceManager.GetString("_BLIKXw-918", resourceCulture);
            }
        }
        
        /// <summary>
        /// -919 precedes -92, decided at the second character.
        /// </summary>
        public static string _BLIKXw_919 {
            get {
                return ResourceManager.GetString("_BLIKXw-919", resourceCulture);
            }
        }
        
        /// <summary>
        /// -92 is the last short key in this run. It heads the 92x block, which ends at -925.
        /// </summary>
        public static string _BLIKXw_92 {
            get {
                return ResourceManager.GetString("_BLIKXw-92", resourceCulture);
            }
        }
        
        /// <summary>
        /// After -92, the entries -920 to -925 run in numeric order with no further two-digit keys.
        /// </summary>
        public static string _BLIKXw_920 {
            get {
                return ResourceManager.GetString("_BLIKXw-920", resourceCulture);
            }
        }
        
        public static string _BLIKXw_921 {
            get {
                return ResourceManager.GetString("_BLIKXw-921", resourceCulture);
            }
        }
        
        public static string _BLIKXw_922 {
            get {
                return ResourceManager.GetString("_BLIKXw-922", resourceCulture);
            }
        }
        
        public static string _BLIKXw_923 {
            get {
                return ResourceManager.GetString("_BLIKXw-923", resourceCulture);
            }
        }
        
        public static string _BLIKXw_924 {
            get {
                return ResourceManager.GetString("_BLIKXw-924", resourceCulture);
            }
        }
        
        /// <summary>
        /// -925 is the final entry here. A new key -926 would go directly after it, and -93 after
        /// that, because '926' precedes '93' as text.
        /// </summary>
        public static string _BLIKXw_925 {
            get {
                // Like every getter above, this returns null when -925 exists in no culture
                // reachable from resourceCulture, or from the UI culture when that field is null.
                return ResourceManager.GetString("_BLIKXw-925", resourceCulture);
            }
        }
    }
}
