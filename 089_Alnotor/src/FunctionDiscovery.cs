using System;

namespace Alnotor
{
    public class FunctionDiscovery
    {
        /// <summary>
        /// Interface GUID of IFunctionDiscovery, kept as text for use in interop attributes.
        /// </summary>
        public const string IFunctionDiscoveryGuid = "c72be2ec-8e90-452c-b29a-ab8ff1c071fc";

        /// <summary>
        /// Category for network devices over Web Services for Devices (WSD)
        /// </summary> 
        public const string FCTN_CATEGORY_WSDISCOVERY = @"Provider\Microsoft.Networking.WSD";

        /// <summary>
        /// Provider type query key
        /// </summary> 
        public const string PROVIDERWSD_QUERYCONSTRAINT_TYPE = "Type";
    }
}
