namespace Alnotor.Warehouse.Com.Design.Multilang {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class MultiLang {

        /// <summary>
        ///   Ищет локализованную строку, похожую на Period start date
        ///   .
        /// </summary>
        public static string _BLIKXw_926 {
            get {
                return ResourceManager.GetString("_BLIKXw-926", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parameter value of last operation
        ///   .
        /// </summary>
        public static string _BLIKXw_927 {
            get {
                return ResourceManager.GetString("_BLIKXw-927", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name
        ///   .
        /// </summary>
        public static string _BLIKXw_928 {
            get {
                return ResourceManager.GetString("_BLIKXw-928", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fact
        ///   .
        /// </summary>
        public static string _BLIKXw_929 {
            get {
                return ResourceManager.GetString("_BLIKXw-929", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на datagrid
        ///   .
        /// </summary>
        public static string _BLIKXw_93 {
            get {
                return ResourceManager.GetString("_BLIKXw-93", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Qty
        ///   .
        /// </summary>
        public static string _BLIKXw_930 {
            get {
                return ResourceManager.GetString("_BLIKXw-930", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Plan
        ///   .
        /// </summary>
        public static string _BLIKXw_931 {
            get {
                return ResourceManager.GetString("_BLIKXw-931", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Filters
        ///   .
        /// </summary>
        public static string _BLIKXw_932 {
            get {
                return ResourceManager.GetString("_BLIKXw-932", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stats
        ///   .
        /// </summary>
        public static string _BLIKXw_933 {
            get {
                return ResourceManager.GetString("_BLIKXw-933", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Total
        ///   .
        /// </summary>
        public static string _BLIKXw_934 {
            get {
                return ResourceManager.GetString("_BLIKXw-934", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator
        ///   .
        /// </summary>
        public static string _BLIKXw_935 {
            get {
                return ResourceManager.GetString("_BLIKXw-935", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Down
        ///   .
        /// </summary>
        public static string _BLIKXw_936 {
            get {
                return ResourceManager.GetString("_BLIKXw-936", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Medium
        ///   .
        /// </summary>
        public static string _BLIKXw_937 {
            get {
                return ResourceManager.GetString("_BLIKXw-937", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source
        ///   .
        /// </summary>
        public static string _BLIKXw_938 {
            get {
                return ResourceManager.GetString("_BLIKXw-938", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Export
        ///   .
        /// </summary>
        public static string _BLIKXw_939 {
            get {
                return ResourceManager.GetString("_BLIKXw-939", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name*
        ///   .
        /// </summary>
        public static string _BLIKXw_94 {
            get {
                return ResourceManager.GetString("_BLIKXw-94", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Position
        ///   .
        /// </summary>
        public static string _BLIKXw_940 {
            get {
                return ResourceManager.GetString("_BLIKXw-940", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start
        ///   .
        /// </summary>
        public static string _BLIKXw_941 {
            get {
                return ResourceManager.GetString("_BLIKXw-941", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на stop operations
        ///   .
        /// </summary>
        public static string _BLIKXw_942 {
            get {
                return ResourceManager.GetString("_BLIKXw-942", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Image
        ///   .
        /// </summary>
        public static string _BLIKXw_943 {
            get {
                return ResourceManager.GetString("_BLIKXw-943", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start Time
        ///   .
        /// </summary>
        public static string _BLIKXw_944 {
            get {
                return ResourceManager.GetString("_BLIKXw-944", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на History
        ///   .
        /// </summary>
        public static string _BLIKXw_945 {
            get {
                return ResourceManager.GetString("_BLIKXw-945", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reset
        ///   .
        /// </summary>
        public static string _BLIKXw_946 {
            get {
                return ResourceManager.GetString("_BLIKXw-946", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Address
        ///   .
        /// </summary>
        public static string _BLIKXw_947 {
            get {
                return ResourceManager.GetString("_BLIKXw-947", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main
        ///   .
        /// </summary>
        public static string _BLIKXw_948 {
            get {
                return ResourceManager.GetString("_BLIKXw-948", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inside
        ///   .
        /// </summary>
        public static string _BLIKXw_949 {
            get {
                return ResourceManager.GetString("_BLIKXw-949", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на View
        ///   .
        /// </summary>
        public static string _BLIKXw_95 {
            get {
                return ResourceManager.GetString("_BLIKXw-95", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на resource
        ///   .
        /// </summary>
        public static string _BLIKXw_950 {
            get {
                return ResourceManager.GetString("_BLIKXw-950", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Turn On
        ///   .
        /// </summary>
        public static string _BLIKXw_951 {
            get {
                return ResourceManager.GetString("_BLIKXw-951", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Response time 
        ///   .
        /// </summary>
        public static string _BLIKXw_952 {
            get {
                return ResourceManager.GetString("_BLIKXw-952", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Select Person for Authorization
        ///   .
        /// </summary>
        public static string _BLIKXw_953 {
            get {
                return ResourceManager.GetString("_BLIKXw-953", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password
        ///   .
        /// </summary>
        public static string _BLIKXw_954 {
            get {
                return ResourceManager.GetString("_BLIKXw-954", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Select
        ///   .
        /// </summary>
        public static string _BLIKXw_955 {
            get {
                return ResourceManager.GetString("_BLIKXw-955", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Code
        ///   .
        /// </summary>
        public static string _BLIKXw_956 {
            get {
                return ResourceManager.GetString("_BLIKXw-956", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Identification code of a device
        ///   .
        /// </summary>
        public static string _BLIKXw_957 {
            get {
                return ResourceManager.GetString("_BLIKXw-957", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selected Rights
        ///   .
        /// </summary>
        public static string _BLIKXw_958 {
            get {
                return ResourceManager.GetString("_BLIKXw-958", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Devices
        ///   .
        /// </summary>
        public static string _BLIKXw_959 {
            get {
                return ResourceManager.GetString("_BLIKXw-959", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Shift*
        ///   .
        /// </summary>
        public static string _BLIKXw_96 {
            get {
                return ResourceManager.GetString("_BLIKXw-96", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connected Device*
        ///   .
        /// </summary>
        public static string _BLIKXw_960 {
            get {
                return ResourceManager.GetString("_BLIKXw-960", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type
        ///   .
        /// </summary>
        public static string _BLIKXw_961 {
            get {
                return ResourceManager.GetString("_BLIKXw-961", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Width
        ///   .
        /// </summary>
        public static string _BLIKXw_962 {
            get {
                return ResourceManager.GetString("_BLIKXw-962", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Height
        ///   .
        /// </summary>
        public static string _BLIKXw_963 {
            get {
                return ResourceManager.GetString("_BLIKXw-963", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Preview
        ///   .
        /// </summary>
        public static string _BLIKXw_964 {
            get {
                return ResourceManager.GetString("_BLIKXw-964", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Photo
        ///   .
        /// </summary>
        public static string _BLIKXw_965 {
            get {
                return ResourceManager.GetString("_BLIKXw-965", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Status
        ///   .
        /// </summary>
        public static string _BLIKXw_966 {
            get {
                return ResourceManager.GetString("_BLIKXw-966", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Volume
        ///   .
        /// </summary>
        public static string _BLIKXw_967 {
            get {
                return ResourceManager.GetString("_BLIKXw-967", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Brightness
        ///   .
        /// </summary>
        public static string _BLIKXw_968 {
            get {
                return ResourceManager.GetString("_BLIKXw-968", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Storage Space
        ///   .
        /// </summary>
        public static string _BLIKXw_969 {
            get {
                return ResourceManager.GetString("_BLIKXw-969", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last connection
        ///   .
        /// </summary>
        public static string _BLIKXw_97 {
            get {
                return ResourceManager.GetString("_BLIKXw-97", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Temperature
        ///   .
        /// </summary>
        public static string _BLIKXw_970 {
            get {
                return ResourceManager.GetString("_BLIKXw-970", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal Memory
        ///   .
        /// </summary>
        public static string _BLIKXw_971 {
            get {
                return ResourceManager.GetString("_BLIKXw-971", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Status Effects
        ///   .
        /// </summary>
        public static string _BLIKXw_972 {
            get {
                return ResourceManager.GetString("_BLIKXw-972", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на activity
        ///   .
        /// </summary>
        public static string _BLIKXw_973 {
            get {
                return ResourceManager.GetString("_BLIKXw-973", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Charging Status
        ///   .
        /// </summary>
        public static string _BLIKXw_974 {
            get {
                return ResourceManager.GetString("_BLIKXw-974", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на All
        ///   .
        /// </summary>
        public static string _BLIKXw_975 {
            get {
                return ResourceManager.GetString("_BLIKXw-975", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discharging
        ///   .
        /// </summary>
        public static string _BLIKXw_976 {
            get {
                return ResourceManager.GetString("_BLIKXw-976", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error
        ///   .
        /// </summary>
        public static string _BLIKXw_977 {
            get {
                return ResourceManager.GetString("_BLIKXw-977", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Hanged
        ///   .
        /// </summary>
        public static string _BLIKXw_978 {
            get {
                return ResourceManager.GetString("_BLIKXw-978", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на collection tasks
        ///   .
        /// </summary>
        public static string _BLIKXw_979 {
            get {
                return ResourceManager.GetString("_BLIKXw-979", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Devices Connected via RDP
        ///   .
        /// </summary>
        public static string _BLIKXw_98 {
            get {
                return ResourceManager.GetString("_BLIKXw-98", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operation
        ///   .
        /// </summary>
        public static string _BLIKXw_980 {
            get {
                return ResourceManager.GetString("_BLIKXw-980", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на progress
        ///   .
        /// </summary>
        public static string _BLIKXw_981 {
            get {
                return ResourceManager.GetString("_BLIKXw-981", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing speed
        ///   .
        /// </summary>
        public static string _BLIKXw_982 {
            get {
                return ResourceManager.GetString("_BLIKXw-982", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not Activated
        ///   .
        /// </summary>
        public static string _BLIKXw_983 {
            get {
                return ResourceManager.GetString("_BLIKXw-983", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Empty
        ///   .
        /// </summary>
        public static string _BLIKXw_984 {
            get {
                return ResourceManager.GetString("_BLIKXw-984", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Full
        ///   .
        /// </summary>
        public static string _BLIKXw_985 {
            get {
                return ResourceManager.GetString("_BLIKXw-985", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Receipt Order
        ///   .
        /// </summary>
        public static string _BLIKXw_986 {
            get {
                return ResourceManager.GetString("_BLIKXw-986", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Outgoing order
        ///   .
        /// </summary>
        public static string _BLIKXw_987 {
            get {
                return ResourceManager.GetString("_BLIKXw-987", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Nuance
        ///   .
        /// </summary>
        public static string _BLIKXw_988 {
            get {
                return ResourceManager.GetString("_BLIKXw-988", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal error
        ///   .
        /// </summary>
        public static string _BLIKXw_989 {
            get {
                return ResourceManager.GetString("_BLIKXw-989", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Driver
        ///   .
        /// </summary>
        public static string _BLIKXw_99 {
            get {
                return ResourceManager.GetString("_BLIKXw-99", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Data from Scanner*
        ///   .
        /// </summary>
        public static string _BLIKXw_990 {
            get {
                return ResourceManager.GetString("_BLIKXw-990", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Default order
        ///   .
        /// </summary>
        public static string _BLIKXw_991 {
            get {
                return ResourceManager.GetString("_BLIKXw-991", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit
        ///   .
        /// </summary>
        public static string _BLIKXw_992 {
            get {
                return ResourceManager.GetString("_BLIKXw-992", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Quantity
        ///   .
        /// </summary>
        public static string _BLIKXw_993 {
            get {
                return ResourceManager.GetString("_BLIKXw-993", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remains
        ///   .
        /// </summary>
        public static string _BLIKXw_994 {
            get {
                return ResourceManager.GetString("_BLIKXw-994", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scanned Code
        ///   .
        /// </summary>
        public static string _BLIKXw_995 {
            get {
                return ResourceManager.GetString("_BLIKXw-995", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parameters
        ///   .
        /// </summary>
        public static string _BLIKXw_996 {
            get {
                return ResourceManager.GetString("_BLIKXw-996", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Price
        ///   .
        /// </summary>
        public static string _BLIKXw_997 {
            get {
                return ResourceManager.GetString("_BLIKXw-997", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Company Code
        ///   .
        /// </summary>
        public static string _BLIKXw_998 {
            get {
                return ResourceManager.GetString("_BLIKXw-998", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Company Name
        ///   .
        /// </summary>
        public static string _BLIKXw_999 {
            get {
                return ResourceManager.GetString("_BLIKXw-999", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open Task
        ///   .
        /// </summary>
        public static string _BLIKYA_1156 {
            get {
                return ResourceManager.GetString("_BLIKYA-1156", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Synchronization Failed: Error (({0}), Try again.
        ///   .
        /// </summary>
        public static string _BLIKYA_1157 {
            get {
                return ResourceManager.GetString("_BLIKYA-1157", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Synchronization error: {0}.
        ///   .
        /// </summary>
        public static string _BLIKYA_1158 {
            get {
                return ResourceManager.GetString("_BLIKYA-1158", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error when working with the configuration.
        ///   .
        /// </summary>
        public static string _BLIKYA_1159 {
            get {
                return ResourceManager.GetString("_BLIKYA-1159", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wait for operation on the list sessions.
        ///   .
        /// </summary>
        public static string _BLIKYA_1160 {
            get {
                return ResourceManager.GetString("_BLIKYA-1160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There is no running exchange. Please stop and re-start device's Connector application.
        ///   .
        /// </summary>
        public static string _BLIKYA_1161 {
            get {
                return ResourceManager.GetString("_BLIKYA-1161", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Web Server Update
        ///   .
        /// </summary>
        public static string _BLIKYA_1162 {
            get {
                return ResourceManager.GetString("_BLIKYA-1162", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Rights
        ///   .
        /// </summary>
        public static string _BLIKYA_1163 {
            get {
                return ResourceManager.GetString("_BLIKYA-1163", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Rights changes were received
        ///   .
        /// </summary>
        public static string _BLIKYA_1164 {
            get {
                return ResourceManager.GetString("_BLIKYA-1164", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You do not have sufficient rights to work with the {0}
        ///   .
        /// </summary>
        public static string _BLIKYA_1165 {
            get {
                return ResourceManager.GetString("_BLIKYA-1165", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Has changed the access Rights, you are now available:
        ///   .
        /// </summary>
        public static string _BLIKYA_1166 {
            get {
                return ResourceManager.GetString("_BLIKYA-1166", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Apps
        ///   .
        /// </summary>
        public static string _BLIKYA_1167 {
            get {
                return ResourceManager.GetString("_BLIKYA-1167", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No data
        ///   .
        /// </summary>
        public static string _BLIKYA_1168 {
            get {
                return ResourceManager.GetString("_BLIKYA-1168", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device Set
        ///   .
        /// </summary>
        public static string _BLIKYA_1169 {
            get {
                return ResourceManager.GetString("_BLIKYA-1169", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pass*
        ///   .
        /// </summary>
        public static string _BLIKYA_1170 {
            get {
                return ResourceManager.GetString("_BLIKYA-1170", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pass
        ///   .
        /// </summary>
        public static string _BLIKYA_1171 {
            get {
                return ResourceManager.GetString("_BLIKYA-1171", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Date of birth
        ///   .
        /// </summary>
        public static string _BLIKYA_1172 {
            get {
                return ResourceManager.GetString("_BLIKYA-1172", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration code
        ///   .
        /// </summary>
        public static string _BLIKYA_1173 {
            get {
                return ResourceManager.GetString("_BLIKYA-1173", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid date
        ///   .
        /// </summary>
        public static string _BLIKYA_1174 {
            get {
                return ResourceManager.GetString("_BLIKYA-1174", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OS Version
        ///   .
        /// </summary>
        public static string _BLIKYA_1175 {
            get {
                return ResourceManager.GetString("_BLIKYA-1175", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Serial Number Fields
        ///   .
        /// </summary>
        public static string _BLIKYA_1176 {
            get {
                return ResourceManager.GetString("_BLIKYA-1176", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to generate key: {0}
        ///   .
        /// </summary>
        public static string _BLIKYA_1177 {
            get {
                return ResourceManager.GetString("_BLIKYA-1177", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error retrieving system device information {0}.
        ///   .
        /// </summary>
        public static string _BLIKYA_1178 {
            get {
                return ResourceManager.GetString("_BLIKYA-1178", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stop
        ///   .
        /// </summary>
        public static string _BLIKYA_1179 {
            get {
                return ResourceManager.GetString("_BLIKYA-1179", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open
        ///   .
        /// </summary>
        public static string _BLIKYA_1180 {
            get {
                return ResourceManager.GetString("_BLIKYA-1180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connecting...
        ///   .
        /// </summary>
        public static string _BLIKYA_1181 {
            get {
                return ResourceManager.GetString("_BLIKYA-1181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Continue adding
        ///   .
        /// </summary>
        public static string _BLIKYA_1182 {
            get {
                return ResourceManager.GetString("_BLIKYA-1182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device freeze
        ///   .
        /// </summary>
        public static string _BLIKYA_1183 {
            get {
                return ResourceManager.GetString("_BLIKYA-1183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Application crash
        ///   .
        /// </summary>
        public static string _BLIKYA_1184 {
            get {
                return ResourceManager.GetString("_BLIKYA-1184", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Whether to use the crash handler?
        ///   .
        /// </summary>
        public static string _BLIKYA_1185 {
            get {
                return ResourceManager.GetString("_BLIKYA-1185", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning freeze
        ///   .
        /// </summary>
        public static string _BLIKYA_1186 {
            get {
                return ResourceManager.GetString("_BLIKYA-1186", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Close Application?
        ///   .
        /// </summary>
        public static string _BLIKYA_1187 {
            get {
                return ResourceManager.GetString("_BLIKYA-1187", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Waiting for a response from the server
        ///   .
        /// </summary>
        public static string _BLIKYA_1188 {
            get {
                return ResourceManager.GetString("_BLIKYA-1188", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Waiting for the scanner
        ///   .
        /// </summary>
        public static string _BLIKYA_1189 {
            get {
                return ResourceManager.GetString("_BLIKYA-1189", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Interface Shows the Response Time
        ///   .
        /// </summary>
        public static string _BLIKYA_1190 {
            get {
                return ResourceManager.GetString("_BLIKYA-1190", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на If the user interface freezes for more than 1 second
        ///   .
        /// </summary>
        public static string _BLIKYA_1191 {
            get {
                return ResourceManager.GetString("_BLIKYA-1191", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No data exchange has been completed yet
        ///   .
        /// </summary>
        public static string _BLIKYA_1192 {
            get {
                return ResourceManager.GetString("_BLIKYA-1192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Establishing a connection
        ///   .
        /// </summary>
        public static string _BLIKYA_1193 {
            get {
                return ResourceManager.GetString("_BLIKYA-1193", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Waiting for scanner...
        ///   .
        /// </summary>
        public static string _BLIKYA_1194 {
            get {
                return ResourceManager.GetString("_BLIKYA-1194", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Waiting for acknowledgment
        ///   .
        /// </summary>
        public static string _BLIKYA_1195 {
            get {
                return ResourceManager.GetString("_BLIKYA-1195", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occurred in the program
        ///   .
        /// </summary>
        public static string _BLIKYA_1196 {
            get {
                return ResourceManager.GetString("_BLIKYA-1196", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Message
        ///   .
        /// </summary>
        public static string _BLIKYA_1197 {
            get {
                return ResourceManager.GetString("_BLIKYA-1197", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I attempt to change this value. Are you sure?
        ///   .
        /// </summary>
        public static string _BLIKYA_1198 {
            get {
                return ResourceManager.GetString("_BLIKYA-1198", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device settings update
        ///   .
        /// </summary>
        public static string _BLIKYA_1199 {
            get {
                return ResourceManager.GetString("_BLIKYA-1199", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Activation
        ///   .
        /// </summary>
        public static string _BLIKYA_1200 {
            get {
                return ResourceManager.GetString("_BLIKYA-1200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please wait for the operation update application flag on devices
        ///   .
        /// </summary>
        public static string _BLIKYA_1201 {
            get {
                return ResourceManager.GetString("_BLIKYA-1201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Infrastructure
        ///   .
        /// </summary>
        public static string _BLIKYA_1202 {
            get {
                return ResourceManager.GetString("_BLIKYA-1202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Locate
        ///   .
        /// </summary>
        public static string _BLIKYA_1203 {
            get {
                return ResourceManager.GetString("_BLIKYA-1203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User Interface
        ///   .
        /// </summary>
        public static string _BLIKYA_1204 {
            get {
                return ResourceManager.GetString("_BLIKYA-1204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Editable
        ///   .
        /// </summary>
        public static string _BLIKYA_1205 {
            get {
                return ResourceManager.GetString("_BLIKYA-1205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not set by the server
        ///   .
        /// </summary>
        public static string _BLIKYA_1206 {
            get {
                return ResourceManager.GetString("_BLIKYA-1206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Personal Device
        ///   .
        /// </summary>
        public static string _BLIKYA_1207 {
            get {
                return ResourceManager.GetString("_BLIKYA-1207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Flashlight
        ///   .
        /// </summary>
        public static string _BLIKYA_1208 {
            get {
                return ResourceManager.GetString("_BLIKYA-1208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not Specified
        ///   .
        /// </summary>
        public static string _BLIKYA_1209 {
            get {
                return ResourceManager.GetString("_BLIKYA-1209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Clock Type
        ///   .
        /// </summary>
        public static string _BLIKYA_1210 {
            get {
                return ResourceManager.GetString("_BLIKYA-1210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Battery
        ///   .
        /// </summary>
        public static string _BLIKYA_1211 {
            get {
                return ResourceManager.GetString("_BLIKYA-1211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Client Tasks
        ///   .
        /// </summary>
        public static string _BLIKYA_1212 {
            get {
                return ResourceManager.GetString("_BLIKYA-1212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The task is in the queue in ZalvaVik
        ///   .
        /// </summary>
        public static string _BLIKYA_1213 {
            get {
                return ResourceManager.GetString("_BLIKYA-1213", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ...
        ///   .
        /// </summary>
        public static string _BLIKYA_1214 {
            get {
                return ResourceManager.GetString("_BLIKYA-1214", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fragmentation
        ///   .
        /// </summary>
        public static string _BLIKYA_1215 {
            get {
                return ResourceManager.GetString("_BLIKYA-1215", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Decode
        ///   .
        /// </summary>
        public static string _BLIKYA_1216 {
            get {
                return ResourceManager.GetString("_BLIKYA-1216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} {1} Access Denied
        ///   .
        /// </summary>
        public static string _BLIKYA_1217 {
            get {
                return ResourceManager.GetString("_BLIKYA-1217", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Web Servers Update
        ///   .
        /// </summary>
        public static string _BLIKYA_1218 {
            get {
                return ResourceManager.GetString("_BLIKYA-1218", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your Web Server list will change:
        ///   .
        /// </summary>
        public static string _BLIKYA_1219 {
            get {
                return ResourceManager.GetString("_BLIKYA-1219", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Old Address
        ///   .
        /// </summary>
        public static string _BLIKYA_1220 {
            get {
                return ResourceManager.GetString("_BLIKYA-1220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New address
        ///   .
        /// </summary>
        public static string _BLIKYA_1221 {
            get {
                return ResourceManager.GetString("_BLIKYA-1221", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tasks
        ///   .
        /// </summary>
        public static string _BLIKYA_1222 {
            get {
                return ResourceManager.GetString("_BLIKYA-1222", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The task appeared 
        ///   .
        /// </summary>
        public static string _BLIKYA_1223 {
            get {
                return ResourceManager.GetString("_BLIKYA-1223", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Task on the tasks list
        ///   .
        /// </summary>
        public static string _BLIKYA_1224 {
            get {
                return ResourceManager.GetString("_BLIKYA-1224", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You was thrown to the login screen.
        ///   .
        /// </summary>
        public static string _BLIKYA_1225 {
            get {
                return ResourceManager.GetString("_BLIKYA-1225", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For a number of reasons, the authorization is now must be reproduced.
        ///   .
        /// </summary>
        public static string _BLIKYA_1226 {
            get {
                return ResourceManager.GetString("_BLIKYA-1226", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Authorization Error
        ///   .
        /// </summary>
        public static string _BLIKYA_1227 {
            get {
                return ResourceManager.GetString("_BLIKYA-1227", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Access Denied: In the system already registered an administrator
        ///   .
        /// </summary>
        public static string _BLIKYA_1228 {
            get {
                return ResourceManager.GetString("_BLIKYA-1228", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Activation Error
        ///   .
        /// </summary>
        public static string _BLIKYA_1229 {
            get {
                return ResourceManager.GetString("_BLIKYA-1229", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Create an administrator
        ///   .
        /// </summary>
        public static string _BLIKYA_1230 {
            get {
                return ResourceManager.GetString("_BLIKYA-1230", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Storing rights on the device
        ///   .
        /// </summary>
        public static string _BLIKYA_1231 {
            get {
                return ResourceManager.GetString("_BLIKYA-1231", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Windows Management Service.
        ///   .
        /// </summary>
        public static string _BLIKYA_1232 {
            get {
                return ResourceManager.GetString("_BLIKYA-1232", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You do not have access to this screen ({0}). This application will be closed.
        ///   .
        /// </summary>
        public static string _BLIKYA_1233 {
            get {
                return ResourceManager.GetString("_BLIKYA-1233", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Windows Customization Application
        ///   .
        /// </summary>
        public static string _BLIKYA_1234 {
            get {
                return ResourceManager.GetString("_BLIKYA-1234", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Windows Customization Error
        ///   .
        /// </summary>
        public static string _BLIKYA_1235 {
            get {
                return ResourceManager.GetString("_BLIKYA-1235", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Get Log
        ///   .
        /// </summary>
        public static string _BLIKYA_1236 {
            get {
                return ResourceManager.GetString("_BLIKYA-1236", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на View WEB UI
        ///   .
        /// </summary>
        public static string _BLIKYA_1237 {
            get {
                return ResourceManager.GetString("_BLIKYA-1237", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not Connected
        ///   .
        /// </summary>
        public static string _BLIKYA_1238 {
            get {
                return ResourceManager.GetString("_BLIKYA-1238", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device Name:
        ///   .
        /// </summary>
        public static string _BLIKYA_1239 {
            get {
                return ResourceManager.GetString("_BLIKYA-1239", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System Information:
        ///   .
        /// </summary>
        public static string _BLIKYA_1240 {
            get {
                return ResourceManager.GetString("_BLIKYA-1240", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configuration initialization was completed successfully
        ///   .
        /// </summary>
        public static string _BLIKYA_1241 {
            get {
                return ResourceManager.GetString("_BLIKYA-1241", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to initialize the device name. Check that you have applied device settings.
        ///   .
        /// </summary>
        public static string _BLIKYA_1242 {
            get {
                return ResourceManager.GetString("_BLIKYA-1242", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning
        ///   .
        /// </summary>
        public static string _BLIKYA_1243 {
            get {
                return ResourceManager.GetString("_BLIKYA-1243", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Bluetooth
        ///   .
        /// </summary>
        public static string _BLIKYA_1244 {
            get {
                return ResourceManager.GetString("_BLIKYA-1244", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (does not match any device)
        ///   .
        /// </summary>
        public static string _BLIKYA_1245 {
            get {
                return ResourceManager.GetString("_BLIKYA-1245", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Account
        ///   .
        /// </summary>
        public static string _BLIKYA_1246 {
            get {
                return ResourceManager.GetString("_BLIKYA-1246", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Permission
        ///   .
        /// </summary>
        public static string _BLIKYA_1247 {
            get {
                return ResourceManager.GetString("_BLIKYA-1247", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You do not have permission to view the product list
        ///   .
        /// </summary>
        public static string _BLIKYA_1248 {
            get {
                return ResourceManager.GetString("_BLIKYA-1248", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Created
        ///   .
        /// </summary>
        public static string _BLIKYA_1249 {
            get {
                return ResourceManager.GetString("_BLIKYA-1249", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Received
        ///   .
        /// </summary>
        public static string _BLIKYA_1250 {
            get {
                return ResourceManager.GetString("_BLIKYA-1250", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Packing error: {0}
        ///   .
        /// </summary>
        public static string _BLIKYA_1251 {
            get {
                return ResourceManager.GetString("_BLIKYA-1251", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Shipment error: {0}
        ///   .
        /// </summary>
        public static string _BLIKYA_1252 {
            get {
                return ResourceManager.GetString("_BLIKYA-1252", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal Error
        ///   .
        /// </summary>
        public static string _BLIKYA_1253 {
            get {
                return ResourceManager.GetString("_BLIKYA-1253", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cargo Packing
        ///   .
        /// </summary>
        public static string _BLIKYA_1254 {
            get {
                return ResourceManager.GetString("_BLIKYA-1254", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table Name
        ///   .
        /// </summary>
        public static string _BLIKYA_1255 {
            get {
                return ResourceManager.GetString("_BLIKYA-1255", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fields Properties
        ///   .
        /// </summary>
        public static string _BLIKYA_1256 {
            get {
                return ResourceManager.GetString("_BLIKYA-1256", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove
        ///   .
        /// </summary>
        public static string _BLIKYA_1257 {
            get {
                return ResourceManager.GetString("_BLIKYA-1257", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove selected field?
        ///   .
        /// </summary>
        public static string _BLIKYA_1258 {
            get {
                return ResourceManager.GetString("_BLIKYA-1258", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load
        ///   .
        /// </summary>
        public static string _BLIKYA_1259 {
            get {
                return ResourceManager.GetString("_BLIKYA-1259", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML 1c
        ///   .
        /// </summary>
        public static string _BLIKYA_1260 {
            get {
                return ResourceManager.GetString("_BLIKYA-1260", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error XML of 1c
        ///   .
        /// </summary>
        public static string _BLIKYA_1261 {
            get {
                return ResourceManager.GetString("_BLIKYA-1261", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Numbering sample
        ///   .
        /// </summary>
        public static string _BLIKYA_1262 {
            get {
                return ResourceManager.GetString("_BLIKYA-1262", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Directory
        ///   .
        /// </summary>
        public static string _BLIKYA_1263 {
            get {
                return ResourceManager.GetString("_BLIKYA-1263", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open...
        ///   .
        /// </summary>
        public static string _BLIKYA_1264 {
            get {
                return ResourceManager.GetString("_BLIKYA-1264", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Store
        ///   .
        /// </summary>
        public static string _BLIKYA_1265 {
            get {
                return ResourceManager.GetString("_BLIKYA-1265", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Path to the file with the selection function
        ///   .
        /// </summary>
        public static string _BLIKYA_1266 {
            get {
                return ResourceManager.GetString("_BLIKYA-1266", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local Database
        ///   .
        /// </summary>
        public static string _BLIKYA_1267 {
            get {
                return ResourceManager.GetString("_BLIKYA-1267", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Button
        ///   .
        /// </summary>
        public static string _BLIKYA_1268 {
            get {
                return ResourceManager.GetString("_BLIKYA-1268", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connected Workstation
        ///   .
        /// </summary>
        public static string _BLIKYA_1269 {
            get {
                return ResourceManager.GetString("_BLIKYA-1269", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Column Name
        ///   .
        /// </summary>
        public static string _BLIKYA_1270 {
            get {
                return ResourceManager.GetString("_BLIKYA-1270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please select another file
        ///   .
        /// </summary>
        public static string _BLIKYA_1271 {
            get {
                return ResourceManager.GetString("_BLIKYA-1271", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Changes in the template
        ///   .
        /// </summary>
        public static string _BLIKYA_1272 {
            get {
                return ResourceManager.GetString("_BLIKYA-1272", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Update found. Do you want to load?
        ///   .
        /// </summary>
        public static string _BLIKYA_1273 {
            get {
                return ResourceManager.GetString("_BLIKYA-1273", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to complete the process. Please check server connection.
        ///   .
        /// </summary>
        public static string _BLIKYA_1274 {
            get {
                return ResourceManager.GetString("_BLIKYA-1274", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fixed header
        ///   .
        /// </summary>
        public static string _BLIKYA_1275 {
            get {
                return ResourceManager.GetString("_BLIKYA-1275", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на List
        ///   .
        /// </summary>
        public static string _BLIKYA_1276 {
            get {
                return ResourceManager.GetString("_BLIKYA-1276", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scanner
        ///   .
        /// </summary>
        public static string _BLIKYA_1277 {
            get {
                return ResourceManager.GetString("_BLIKYA-1277", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Field Settings
        ///   .
        /// </summary>
        public static string _BLIKYA_1278 {
            get {
                return ResourceManager.GetString("_BLIKYA-1278", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vendors
        ///   .
        /// </summary>
        public static string _BLIKYA_1279 {
            get {
                return ResourceManager.GetString("_BLIKYA-1279", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Common
        ///   .
        /// </summary>
        public static string _BLIKYA_1280 {
            get {
                return ResourceManager.GetString("_BLIKYA-1280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selected Devices: {0}/{1}
        ///   .
        /// </summary>
        public static string _BLIKYA_1281 {
            get {
                return ResourceManager.GetString("_BLIKYA-1281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на How do you want to synchronize?
        ///   .
        /// </summary>
        public static string _BLIKYA_1282 {
            get {
                return ResourceManager.GetString("_BLIKYA-1282", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на One company
        ///   .
        /// </summary>
        public static string _BLIKYA_1283 {
            get {
                return ResourceManager.GetString("_BLIKYA-1283", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Range of companies ({0}, ...)
        ///   .
        /// </summary>
        public static string _BLIKYA_1284 {
            get {
                return ResourceManager.GetString("_BLIKYA-1284", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Clear Local Database
        ///   .
        /// </summary>
        public static string _BLIKYA_1285 {
            get {
                return ResourceManager.GetString("_BLIKYA-1285", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на choose settings
        ///   .
        /// </summary>
        public static string _BLIKYA_1286 {
            get {
                return ResourceManager.GetString("_BLIKYA-1286", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key is saved
        ///   .
        /// </summary>
        public static string _BLIKYA_1287 {
            get {
                return ResourceManager.GetString("_BLIKYA-1287", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For Vendors
        ///   .
        /// </summary>
        public static string _BLIKYA_1288 {
            get {
                return ResourceManager.GetString("_BLIKYA-1288", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Server Address
        ///   .
        /// </summary>
        public static string _BLIKYA_1289 {
            get {
                return ResourceManager.GetString("_BLIKYA-1289", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Before updating the python module databases will need to be synchronized!
        ///С
        ///Continue update python module?
        ///   .
        /// </summary>
        public static string _BLIKYA_1290 {
            get {
                return ResourceManager.GetString("_BLIKYA-1290", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Python module"&gt;{0}"&lt; successfully updated!
        ///С
        ///Restart the device application for apply changes.
        ///   .
        /// </summary>
        public static string _BLIKYA_1291 {
            get {
                return ResourceManager.GetString("_BLIKYA-1291", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to update the python module "{0}". Contact your administrator.
        ///   .
        /// </summary>
        public static string _BLIKYA_1292 {
            get {
                return ResourceManager.GetString("_BLIKYA-1292", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Python module scripts updated
        ///Need to restart the application for apply changes?
        ///С
        ///Note:
        ///Please save all the data before restarting the application
        ///   .
        /// </summary>
        public static string _BLIKYA_1293 {
            get {
                return ResourceManager.GetString("_BLIKYA-1293", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error loading library "{0}". Use Once the application will automatically load the library ({1}), "{2}", "{3}" and "Dixel XML.
        ///   .
        /// </summary>
        public static string _BLIKYA_1294 {
            get {
                return ResourceManager.GetString("_BLIKYA-1294", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SM2000 printer have not installed in the system
        ///   .
        /// </summary>
        public static string _BLIKYA_1295 {
            get {
                return ResourceManager.GetString("_BLIKYA-1295", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Installing SM2000 printer
        ///С
        ///After installation of SM2000, may need a restart of the device and ZalvaVik (if something went wrong during the installation of SM2000)
        ///   .
        /// </summary>
        public static string _BLIKYA_1296 {
            get {
                return ResourceManager.GetString("_BLIKYA-1296", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SM2000 is installed
        ///   .
        /// </summary>
        public static string _BLIKYA_1297 {
            get {
                return ResourceManager.GetString("_BLIKYA-1297", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SM2000 driver installation failed
        ///   .
        /// </summary>
        public static string _BLIKYA_1298 {
            get {
                return ResourceManager.GetString("_BLIKYA-1298", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mobile printer "&quot;{0}&quot;" server deleted. Local mobile print server "&quot;{1}&quot" set as the default printer.
        ///   .
        /// </summary>
        public static string _BLIKYA_1299 {
            get {
                return ResourceManager.GetString("_BLIKYA-1299", resourceCulture);
            }
        }
    }
}
