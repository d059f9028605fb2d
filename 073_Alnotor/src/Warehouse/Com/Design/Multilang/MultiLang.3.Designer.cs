namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        public static string _BLIKfQ_1637 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1637", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1638 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1638", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1639 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1639", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1640 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1640", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1641 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1641", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1642 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1642", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1643 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1643", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1644 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1644", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1645 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1645", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1648 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1648", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1649 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1649", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1650 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1650", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1651 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1651", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1652 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1652", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1653 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1653", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1654 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1654", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1655 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1655", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1656 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1656", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1657 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1657", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1658 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1658", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1659 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1659", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1660 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1660", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1661 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1661", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1662 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1662", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1663 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1663", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1664 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1664", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1665 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1665", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1666 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1666", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1667 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1667", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1668 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1668", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1669 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1669", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1670 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1670", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1671 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1671", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1672 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1672", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1673 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1673", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1674 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1674", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1675 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1675", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1676 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1676", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1677 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1677", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1678 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1678", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1679 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1679", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1680 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1680", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1681 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1681", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1682 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1682", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1683 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1683", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1685 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1685", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1686 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1686", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1687 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1687", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1688 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1688", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1689 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1689", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1690 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1690", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1691 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1691", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1692 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1692", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1693 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1693", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1694 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1694", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1695 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1695", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1696 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1696", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1697 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1697", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1711 {
            get {
                return ResourceManager.GetString("_BLIKfw-1711", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1712 {
            get {
                return ResourceManager.GetString("_BLIKfw-1712", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1713 {
            get {
                return ResourceManager.GetString("_BLIKfw-1713", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1715 {
            get {
                return ResourceManager.GetString("_BLIKfw-1715", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1716 {
            get {
                return ResourceManager.GetString("_BLIKfw-1716", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1717 {
            get {
                return ResourceManager.GetString("_BLIKfw-1717", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1718 {
            get {
                return ResourceManager.GetString("_BLIKfw-1718", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1719 {
            get {
                return ResourceManager.GetString("_BLIKfw-1719", resourceCulture);
            }
        }
        
        public static string _BLIKfw_1721 {
            get {
                return ResourceManager.GetString("_BLIKfw-1721", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1 {
            get {
                return ResourceManager.GetString("_BLIKXw-1", resourceCulture);
            }
        }
        
        public static string _BLIKXw_10 {
            get {
                return ResourceManager.GetString("_BLIKXw-10", resourceCulture);
            }
        }
        
        public static string _BLIKXw_100 {
            get {
                return ResourceManager.GetString("_BLIKXw-100", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1000 {
            get {
                return ResourceManager.GetString("_BLIKXw-1000", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1001 {
            get {
                return ResourceManager.GetString("_BLIKXw-1001", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1002 {
            get {
                return ResourceManager.GetString("_BLIKXw-1002", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1003 {
            get {
                return ResourceManager.GetString("_BLIKXw-1003", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1004 {
            get {
                return ResourceManager.GetString("_BLIKXw-1004", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1005 {
            get {
                return ResourceManager.GetString("_BLIKXw-1005", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1006 {
            get {
                return ResourceManager.GetString("_BLIKXw-1006", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1007 {
            get {
                return ResourceManager.GetString("_BLIKXw-1007", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1008 {
            get {
                return ResourceManager.GetString("_BLIKXw-1008", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1009 {
            get {
                return ResourceManager.GetString("_BLIKXw-1009", resourceCulture);
            }
        }
        
        public static string _BLIKXw_101 {
            get {
                return ResourceManager.GetString("_BLIKXw-101", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1010 {
            get {
                return ResourceManager.GetString("_BLIKXw-1010", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1011 {
            get {
                return ResourceManager.GetString("_BLIKXw-1011", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1012 {
            get {
                return ResourceManager.GetString("_BLIKXw-1012", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1013 {
            get {
                return ResourceManager.GetString("_BLIKXw-1013", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1014 {
            get {
                return ResourceManager.GetString("_BLIKXw-1014", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1015 {
            get {
                return ResourceManager.GetString("_BLIKXw-1015", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1016 {
            get {
                return ResourceManager.GetString("_BLIKXw-1016", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1017 {
            get {
                return ResourceManager.GetString("_BLIKXw-1017", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1018 {
            get {
                return ResourceManager.GetString("_BLIKXw-1018", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1019 {
            get {
                return ResourceManager.GetString("_BLIKXw-1019", resourceCulture);
            }
        }
        
        public static string _BLIKXw_102 {
            get {
                return ResourceManager.GetString("_BLIKXw-102", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1020 {
            get {
                return ResourceManager.GetString("_BLIKXw-1020", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1021 {
            get {
                return ResourceManager.GetString("_BLIKXw-1021", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1022 {
            get {
                return ResourceManager.GetString("_BLIKXw-1022", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1023 {
            get {
                return ResourceManager.GetString("_BLIKXw-1023", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1024 {
            get {
                return ResourceManager.GetString("_BLIKXw-1024", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1025 {
            get {
                return ResourceManager.GetString("_BLIKXw-1025", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1026 {
            get {
                return ResourceManager.GetString("_BLIKXw-1026", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1027 {
            get {
                return ResourceManager.GetString("_BLIKXw-1027", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1028 {
            get {
                return ResourceManager.GetString("_BLIKXw-1028", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1029 {
            get {
                return ResourceManager.GetString("_BLIKXw-1029", resourceCulture);
            }
        }
        
        public static string _BLIKXw_103 {
            get {
                return ResourceManager.GetString("_BLIKXw-103", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1030 {
            get {
                return ResourceManager.GetString("_BLIKXw-1030", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1031 {
            get {
                return ResourceManager.GetString("_BLIKXw-1031", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1032 {
            get {
                return ResourceManager.GetString("_BLIKXw-1032", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1033 {
            get {
                return ResourceManager.GetString("_BLIKXw-1033", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1034 {
            get {
                return ResourceManager.GetString("_BLIKXw-1034", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1035 {
            get {
                return ResourceManager.GetString("_BLIKXw-1035", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1036 {
            get {
                return ResourceManager.GetString("_BLIKXw-1036", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1037 {
            get {
                return ResourceManager.GetString("_BLIKXw-1037", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1038 {
            get {
                return ResourceManager.GetString("_BLIKXw-1038", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1039 {
            get {
                return ResourceManager.GetString("_BLIKXw-1039", resourceCulture);
            }
        }
        
        public static string _BLIKXw_104 {
            get {
                return ResourceManager.GetString("_BLIKXw-104", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1040 {
            get {
                return ResourceManager.GetString("_BLIKXw-1040", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1041 {
            get {
                return ResourceManager.GetString("_BLIKXw-1041", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1042 {
            get {
                return ResourceManager.GetString("_BLIKXw-1042", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1043 {
            get {
                return ResourceManager.GetString("_BLIKXw-1043", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1044 {
            get {
                return ResourceManager.GetString("_BLIKXw-1044", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1045 {
            get {
                return ResourceManager.GetString("_BLIKXw-1045", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1046 {
            get {
                return ResourceManager.GetString("_BLIKXw-1046", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1047 {
            get {
                return ResourceManager.GetString("_BLIKXw-1047", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1048 {
            get {
                return ResourceManager.GetString("_BLIKXw-1048", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1049 {
            get {
                return ResourceManager.GetString("_BLIKXw-1049", resourceCulture);
            }
        }
        
        public static string _BLIKXw_105 {
            get {
                return ResourceManager.GetString("_BLIKXw-105", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1050 {
            get {
                return ResourceManager.GetString("_BLIKXw-1050", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1051 {
            get {
                return ResourceManager.GetString("_BLIKXw-1051", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1052 {
            get {
                return ResourceManager.GetString("_BLIKXw-1052", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1053 {
            get {
                return ResourceManager.GetString("_BLIKXw-1053", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1054 {
            get {
                return ResourceManager.GetString("_BLIKXw-1054", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1055 {
            get {
                return ResourceManager.GetString("_BLIKXw-1055", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1056 {
            get {
                return ResourceManager.GetString("_BLIKXw-1056", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1057 {
            get {
                return ResourceManager.GetString("_BLIKXw-1057", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1058 {
            get {
                return ResourceManager.GetString("_BLIKXw-1058", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1059 {
            get {
                return ResourceManager.GetString("_BLIKXw-1059", resourceCulture);
            }
        }
        
        public static string _BLIKXw_106 {
            get {
                return ResourceManager.GetString("_BLIKXw-106", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1060 {
            get {
                return ResourceManager.GetString("_BLIKXw-1060", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1061 {
            get {
                return ResourceManager.GetString("_BLIKXw-1061", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1062 {
            get {
                return ResourceManager.GetString("_BLIKXw-1062", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1063 {
            get {
                return ResourceManager.GetString("_BLIKXw-1063", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1064 {
            get {
                return ResourceManager.GetString("_BLIKXw-1064", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1065 {
            get {
                return ResourceManager.GetString("_BLIKXw-1065", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1066 {
            get {
                return ResourceManager.GetString("_BLIKXw-1066", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1067 {
            get {
                return ResourceManager.GetString("_BLIKXw-1067", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1068 {
            get {
                return ResourceManager.GetString("_BLIKXw-1068", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1069 {
            get {
                return ResourceManager.GetString("_BLIKXw-1069", resourceCulture);
            }
        }
        
        public static string _BLIKXw_107 {
            get {
                return ResourceManager.GetString("_BLIKXw-107", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1070 {
            get {
                return ResourceManager.GetString("_BLIKXw-1070", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1071 {
            get {
                return ResourceManager.GetString("_BLIKXw-1071", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1072 {
            get {
                return ResourceManager.GetString("_BLIKXw-1072", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1073 {
            get {
                return ResourceManager.GetString("_BLIKXw-1073", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1074 {
            get {
                return ResourceManager.GetString("_BLIKXw-1074", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1075 {
            get {
                return ResourceManager.GetString("_BLIKXw-1075", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1076 {
            get {
                return ResourceManager.GetString("_BLIKXw-1076", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1077 {
            get {
                return ResourceManager.GetString("_BLIKXw-1077", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1078 {
            get {
                return ResourceManager.GetString("_BLIKXw-1078", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1079 {
            get {
                return ResourceManager.GetString("_BLIKXw-1079", resourceCulture);
            }
        }
        
        public static string _BLIKXw_108 {
            get {
                return ResourceManager.GetString("_BLIKXw-108", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1080 {
            get {
                return ResourceManager.GetString("_BLIKXw-1080", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1081 {
            get {
                return ResourceManager.GetString("_BLIKXw-1081", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1082 {
            get {
                return ResourceManager.GetString("_BLIKXw-1082", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1083 {
            get {
                return ResourceManager.GetString("_BLIKXw-1083", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1084 {
            get {
                return ResourceManager.GetString("_BLIKXw-1084", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1085 {
            get {
                return ResourceManager.GetString("_BLIKXw-1085", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1086 {
            get {
                return ResourceManager.GetString("_BLIKXw-1086", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1087 {
            get {
                return ResourceManager.GetString("_BLIKXw-1087", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1088 {
            get {
                return ResourceManager.GetString("_BLIKXw-1088", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1089 {
            get {
                return ResourceManager.GetString("_BLIKXw-1089", resourceCulture);
            }
        }
        
        public static string _BLIKXw_109 {
            get {
                return ResourceManager.GetString("_BLIKXw-109", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1090 {
            get {
                return ResourceManager.GetString("_BLIKXw-1090", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1091 {
            get {
                return ResourceManager.GetString("_BLIKXw-1091", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1092 {
            get {
                return ResourceManager.GetString("_BLIKXw-1092", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1093 {
            get {
                return ResourceManager.GetString("_BLIKXw-1093", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1094 {
            get {
                return ResourceManager.GetString("_BLIKXw-1094", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1095 {
            get {
                return ResourceManager.GetString("_BLIKXw-1095", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1096 {
            get {
                return ResourceManager.GetString("_BLIKXw-1096", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1097 {
            get {
                return ResourceManager.GetString("_BLIKXw-1097", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1098 {
            get {
                return ResourceManager.GetString("_BLIKXw-1098", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1099 {
            get {
                return ResourceManager.GetString("_BLIKXw-1099", resourceCulture);
            }
        }
        
        public static string _BLIKXw_11 {
            get {
                return ResourceManager.GetString("_BLIKXw-11", resourceCulture);
            }
        }
        
        public static string _BLIKXw_110 {
            get {
                return ResourceManager.GetString("_BLIKXw-110", resourceCulture);
            }
        }

        public static string _BLIKXw_1100 {
            get {
                return ResourceManager.GetString("_BLIKXw-1100", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1101 {
            get {
                return ResourceManager.GetString("_BLIKXw-1101", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1102 {
            get {
                return ResourceManager.GetString("_BLIKXw-1102", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1103 {
            get {
                return ResourceManager.GetString("_BLIKXw-1103", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1104 {
            get {
                return ResourceManager.GetString("_BLIKXw-1104", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1105 {
            get {
                return ResourceManager.GetString("_BLIKXw-1105", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1106 {
            get {
                return ResourceManager.GetString("_BLIKXw-1106", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1107 {
            get {
                return ResourceManager.GetString("_BLIKXw-1107", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1108 {
            get {
                return ResourceManager.GetString("_BLIKXw-1108", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1109 {
            get {
                return ResourceManager.GetString("_BLIKXw-1109", resourceCulture);
            }
        }
        
        public static string _BLIKXw_111 {
            get {
                return ResourceManager.GetString("_BLIKXw-111", resourceCulture);
            }
        }

        public static string _BLIKXw_1110 {
            get {
                return ResourceManager.GetString("_BLIKXw-1110", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1111 {
            get {
                return ResourceManager.GetString("_BLIKXw-1111", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1112 {
            get {
                return ResourceManager.GetString("_BLIKXw-1112", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1113 {
            get {
                return ResourceManager.GetString("_BLIKXw-1113", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1114 {
            get {
                return ResourceManager.GetString("_BLIKXw-1114", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1115 {
            get {
                return ResourceManager.GetString("_BLIKXw-1115", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1116 {
            get {
                return ResourceManager.GetString("_BLIKXw-1116", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1117 {
            get {
                return ResourceManager.GetString("_BLIKXw-1117", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1118 {
            get {
                return ResourceManager.GetString("_BLIKXw-1118", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1119 {
            get {
                return ResourceManager.GetString("_BLIKXw-1119", resourceCulture);
            }
        }
        
        public static string _BLIKXw_112 {
            get {
                return ResourceManager.GetString("_BLIKXw-112", resourceCulture);
            }
        }

        public static string _BLIKXw_1120 {
            get {
                return ResourceManager.GetString("_BLIKXw-1120", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1121 {
            get {
                return ResourceManager.GetString("_BLIKXw-1121", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1122 {
            get {
                return ResourceManager.GetString("_BLIKXw-1122", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1123 {
            get {
                return ResourceManager.GetString("_BLIKXw-1123", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1124 {
            get {
                return ResourceManager.GetString("_BLIKXw-1124", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1125 {
            get {
                return ResourceManager.GetString("_BLIKXw-1125", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1126 {
            get {
                return ResourceManager.GetString("_BLIKXw-1126", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1127 {
            get {
                return ResourceManager.GetString("_BLIKXw-1127", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1128 {
            get {
                return ResourceManager.GetString("_BLIKXw-1128", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1129 {
            get {
                return ResourceManager.GetString("_BLIKXw-1129", resourceCulture);
            }
        }
        
        public static string _BLIKXw_113 {
            get {
                return ResourceManager.GetString("_BLIKXw-113", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1130 {
            get {
                return ResourceManager.GetString("_BLIKXw-1130", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1131 {
            get {
                return ResourceManager.GetString("_BLIKXw-1131", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1132 {
            get {
                return ResourceManager.GetString("_BLIKXw-1132", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1133 {
            get {
                return ResourceManager.GetString("_BLIKXw-1133", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1134 {
            get {
                return ResourceManager.GetString("_BLIKXw-1134", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1135 {
            get {
                return ResourceManager.GetString("_BLIKXw-1135", resourceCulture);
            }
        }

        public static string _BLIKXw_1136 {
            get {
                return ResourceManager.GetString("_BLIKXw-1136", resourceCulture);
            }
        }
    }
}
