namespace Alnotor {
    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <commentfrom cref="GetEnvironmentUpdateInfoCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="586" endline="604"/>
        public event GetEnvironmentUpdateInfoCompletedEventHandler GetEnvironmentUpdateInfoCompleted;
        
        /// <commentfrom cref="SetWarehousesCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="627" endline="645"/>
        public event SetWarehousesCompletedEventHandler SetWarehousesCompleted;
        
        /// <commentfrom cref="SetUsersCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="665" endline="683"/>
        public event SetUsersCompletedEventHandler SetUsersCompleted;
        
        /// <commentfrom cref="SetUsersAndGroupsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="703" endline="721"/>
        public event SetUsersAndGroupsCompletedEventHandler SetUsersAndGroupsCompleted;
        
        /// <commentfrom cref="GetProductsBookCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="792" endline="810"/>
        public event GetProductsBookCompletedEventHandler GetProductsBookCompleted;
        
        /// <commentfrom cref="GetProductsVersionCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="830" endline="848"/>
        public event GetProductsVersionCompletedEventHandler GetProductsVersionCompleted;
        
        /// <commentfrom cref="GetProductsUpdateCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="867" endline="885"/>
        public event GetProductsUpdateCompletedEventHandler GetProductsUpdateCompleted;
        
        /// <commentfrom cref="GetProductsUpdateCompressedCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="905" endline="923"/>
        public event GetProductsUpdateCompressedCompletedEventHandler GetProductsUpdateCompressedCompleted;
        
        /// <commentfrom cref="SetProductsBookCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="944" endline="962"/>
        public event SetProductsBookCompletedEventHandler SetProductsBookCompleted;
        
        /// <commentfrom cref="GetUnitsBookCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="981" endline="999"/>
        public event GetUnitsBookCompletedEventHandler GetUnitsBookCompleted;
        
        /// <commentfrom cref="SetUnitsBookCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1019" endline="1037"/>
        public event SetUnitsBookCompletedEventHandler SetUnitsBookCompleted;
        
        /// <commentfrom cref="SetProductCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1058" endline="1076"/>
        public event SetProductCompletedEventHandler SetProductCompleted;
        
        /// <commentfrom cref="SetProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1096" endline="1114"/>
        public event SetProductsCompletedEventHandler SetProductsCompleted;
        
        /// <commentfrom cref="RemoveProductCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1138" endline="1156"/>
        public event RemoveProductCompletedEventHandler RemoveProductCompleted;
        
        /// <commentfrom cref="RemoveProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1175" endline="1193"/>
        public event RemoveProductsCompletedEventHandler RemoveProductsCompleted;
        
        /// <commentfrom cref="SetProductSchemaCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1216" endline="1234"/>
        public event SetProductSchemaCompletedEventHandler SetProductSchemaCompleted;
        
        /// <commentfrom cref="GetProductsCountCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1255" endline="1273"/>
        public event GetProductsCountCompletedEventHandler GetProductsCountCompleted;
        
        /// <commentfrom cref="GetProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1293" endline="1311"/>
        public event GetProductsCompletedEventHandler GetProductsCompleted;
        
        /// <commentfrom cref="GetProductByIndexCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1334" endline="1352"/>
        public event GetProductByIndexCompletedEventHandler GetProductByIndexCompleted;
        
        /// <commentfrom cref="GetProductIndexByIdCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1374" endline="1392"/>
        public event GetProductIndexByIdCompletedEventHandler GetProductIndexByIdCompleted;
        
        /// <commentfrom cref="GetProductsByBarcodeCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1414" endline="1454"/>
        public event GetProductsByBarcodeCompletedEventHandler GetProductsByBarcodeCompleted;
        
        /// <commentfrom cref="GetProductsByPackingBarcodeCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1474" endline="1514"/>
        public event GetProductsByPackingBarcodeCompletedEventHandler GetProductsByPackingBarcodeCompleted;
        
        /// <commentfrom cref="GetProductByIdCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1535" endline="1553"/>
        public event GetProductByIdCompletedEventHandler GetProductByIdCompleted;
        
        /// <commentfrom cref="GetProductFindByMarkingAndIdCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1574" endline="1592"/>
        public event GetProductFindByMarkingAndIdCompletedEventHandler GetProductFindByMarkingAndIdCompleted;
        
        /// <commentfrom cref="SetUserProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1613" endline="1631"/>
        public event SetUserProductsCompletedEventHandler SetUserProductsCompleted;
        
        /// <commentfrom cref="GetUserProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1651" endline="1669"/>
        public event GetUserProductsCompletedEventHandler GetUserProductsCompleted;
        
        /// <commentfrom cref="GetIdReplacementsForUserAddedProductsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1692" endline="1714"/>
        public event GetIdReplacementsForUserAddedProductsCompletedEventHandler GetIdReplacementsForUserAddedProductsCompleted;
        
        /// <commentfrom cref="SetReplacementIdsCompleted" file="Developer Kit/Sources/Connector/ServiceReferences/Connector.cs" startline="1736" endline="1754"/>
        public event SetReplacementIdsCompletedEventHandler SetReplacementIdsCompleted;
    }
}
