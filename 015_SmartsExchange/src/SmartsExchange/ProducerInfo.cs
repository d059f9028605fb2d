using Alnotor.Egais;

namespace SmartsExchange
{
    /// <summary>
    /// Reads the producer's legal entity (UL) from EGAIS organisation info; null when it is absent.
    /// </summary>
    public static class ProducerInfo
    {
        static ULType ul(object item)
        {
            return item as ULType;
        }

        public static string producerName(OrgInfo_v2 producer)
        {
            return ul(producer?.Item)?.FullName;
        }

        public static string producerINN(OrgInfo_v2 producer)
        {
            return ul(producer?.Item)?.INN;
        }

        public static string producerKPP(OrgInfo_v2 producer)
        {
            return ul(producer?.Item)?.KPP;
        }

        /// <summary>
        /// The UL type carries only the full name, which serves as the short one.
        /// </summary>
        public static string producerShortName(object item)
        {
            return ul(item)?.FullName;
        }
    }
}
