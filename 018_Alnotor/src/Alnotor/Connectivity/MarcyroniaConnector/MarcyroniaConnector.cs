/*
 * Holds a connector's configuration as a set of properties meant for a property grid. Each
 * property carries category, display name and description attributes, most of them through
 * MultiLang.TR, so labels are looked up in resources and fall back to the English text. Several
 * values get defaults from backing fields: emulator mode on, token type JWT, and auto-emission
 * limits of 7 days and 100 orders. TokenType is exposed as a string but stored as the TokenTypes
 * enum, and the designer edits it through the editor and converter named in its attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;

namespace Alnotor.Connectivity.MarcyroniaConnector
{
    /// <summary>
    /// The type name is translated when the attribute is constructed, and the English text is used
    /// when the resource has no entry for key "_BNK2og-1".
    /// </summary>
    [MultiLang.TR.ml_DisplayTypeName("BNK2og-1", "To work with GIS MT services (marking and traceability of products)")]
    public class MarcyroniaConnector : IConnector, IConnectivityBase
    {
        /// <summary>
        /// Browsable(false) hides this from the property grid, so it can only be set from code.
        /// </summary>
        [Browsable(false)]
        public bool Enabled { get; set; }

        [MultiLang.TR.ml_Description("BNK2pA-2", "ID")]
        public string Id { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-4", "Response waiting time in milliseconds, 0 - not used")]
        public int Timeout { get; set; }

        /// <summary>
        /// Defaults to true, so a new connector starts in emulator mode until the property is
        /// cleared.
        /// </summary>
        private bool _emulator = true;
        [MultiLang.TR.ml_Description("BNK2qA-5", "Emulator Mode")]
        public bool Emulator { get=> _emulator; set=> _emulator = value; }

        /// <summary>
        /// Backing field for ISMPConnectionUrl, which is declared further down; it starts with the
        /// same default host as the CDN URL.
        /// </summary>
        private string _ismpConnectionUrl = "https://marcyronia.sandbox.crptech.ru" ;
        
#region CDN - certificte
        private string _cdnServiceUrl = "https://marcyronia.sandbox.crptech.ru";
        [MultiLang.TR.ml_Category("BNK2qA-8811", "CDN service")]
        [MultiLang.TR.ml_DisplayName("BNK2qA-88111", "CDN")]
        [MultiLang.TR.ml_Description("BNK2qA-881", "Connection string to CDN service")]
        public string CdnServiceUrl { get=> _cdnServiceUrl; set=> _cdnServiceUrl = value; }
        
        [MultiLang.TR.ml_Category("BNK2qA-8811", "CDN service")]
        [MultiLang.TR.ml_DisplayName("BNK2qA-88112", "API KEY")]
        [MultiLang.TR.ml_Description("BNK2qA-882", "API KEY")]
        public string CdnKeyAPI { get; set; }

        [MultiLang.TR.ml_Category("BNK2qA-8811", "CDN service")]
        public string CdnProxy { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-6", "Fingerprint of the UKEP certificate for access to GIS MT")]
        public string ISMPCertificateThumb { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-7", "URI of the document signing service")]
        public string UriSignService { get; set; }
#endregion
        /// <summary>
        /// Plain DisplayName and Description are used here instead of the TR attributes, so these
        /// labels are not translated. The editor and converter are named by assembly-qualified
        /// strings, so the designer resolves them by name at run time rather than by compile-time
        /// type.
        /// </summary>
        [DisplayName("Token type")]
        [Description("Token type for authorization")]
        [Editor("Alnotor.Connectivity.MarcyroniaConnector.TokenTypesEditor, Alnotor.Connectivity.MarcyroniaConnector.Panel", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Connectivity.MarcyroniaConnector.TokenTypesConverter, Alnotor.Connectivity.MarcyroniaConnector.Panel")]
        public string TokenType { 
            // Returns the enum member name, for example "JWT" before any value has been set.
            get => tokenType.ToString(); 
            // Parsing ignores case, so "uuid" sets TokenTypes.UUID. A name that is not a member
            // throws ArgumentException and null throws ArgumentNullException; in both cases the
            // stored value is left unchanged.
            set => tokenType=(TokenTypes)Enum.Parse(typeof(TokenTypes), value, true); 
        }

        [MultiLang.TR.ml_Description("BNK2qA-8", "Connection string to GIS MT")]
        public string ISMPConnectionUrl { get=> _ismpConnectionUrl; set=> _ismpConnectionUrl = value; }

        
        #region Rederect - Proxy server
        /// <summary>
        /// The category and labels in this region are literal strings and are not passed through
        /// TR.
        /// </summary>
        [Category("Rederect")]
        [DisplayName("Service")]
        [Description("Connection string to rederect service")]
        public string ServerRederectUrl { get; set; }

        [Category("Rederect")]
        [DisplayName("User")]
        [Description("User name")]
        public string ServerRederectUser { get; set; }

        [Category("Rederect")]                
        [DisplayName("Password")]
        [Description("User password")]
        public string ServerRederectPassword { get; set; }        
        #endregion

        
        #region SUZ
        [MultiLang.TR.ml_Category("BNK2qA-12", "Authorization with a dynamic token")]
        [MultiLang.TR.ml_Description("BNK2qA-14", "ID of the connection for authorization of the CPS")]
        public string SUZConnectionId { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-10", "Connection string to the SUZ")]
        public string SUZConnectionUrl { get; set; }

        [MultiLang.TR.ml_Category("BNK2qA-12", "Authorization with a dynamic token")]
        [MultiLang.TR.ml_Description("BNK2qA-13", "The connection string to the SUZ authorization server")]
        public string SUZAuthConnectionUrl { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-15", "The OmsId identifier for the SUZ")]
        public string SUZOmsId { get; set; }
        #endregion
        
        #region Auto orderding CIS
        [MultiLang.TR.ml_Description("BNK2qA-20", "Contract number with the operator")]
        public string ContractNumber { get; set; } 

        [MultiLang.TR.ml_Description("BNK2qA-21", "Date of the contract with the operator")]
        public DateTime? ContractDate { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-22", "Contact person")]
        public string ContactPerson { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-23", "Participant's TIN")]
        public string INN { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-24", "ID of the issue registrar")]
        public string EmissionRegistrarId { get; set; }

        [MultiLang.TR.ml_Description("BNK2qA-26", "Shipping address")]
        public string DeliveryAddress { get; set; }

        /// <summary>
        /// Default age limit of 7 days for auto-emission orders; the setter has no range check, so
        /// zero or negative values are stored as given.
        /// </summary>
        private int _CISAutoEmissionDayCount = 7;
        [MultiLang.TR.ml_Description("BNK2qA-27", "The statute of limitations for auto-emission orders (days)")]
        public int CISAutoEmissionDayCount { get=> _CISAutoEmissionDayCount; set=> _CISAutoEmissionDayCount = value; }

        /// <summary>
        /// Default of 100 orders per auto-emission run; as with the day count, any integer is
        /// accepted.
        /// </summary>
        private int _CISAutoEmissionDocCount = 100;
        [MultiLang.TR.ml_Description("BNK2qA-28", "Maximum number of orders for an auto issue at a time")]
        public int CISAutoEmissionDocCount { get=> _CISAutoEmissionDocCount; set=> _CISAutoEmissionDocCount = value; }
        
        [MultiLang.TR.ml_Description("BNK2qA-29", "Issue only the marking codes ordered by the database")]
        public bool EmitOnlyRequestedCIS { get; set; }
        #endregion
        
        /// <summary>
        /// Backs the explicitly implemented IConnector.TimeoutBehavaior, which can be reached only
        /// through an IConnector reference and is not a public member of the class.
        /// </summary>
        private string _timeoutBehavior;
        string IConnector.TimeoutBehavaior { get => _timeoutBehavior; set => _timeoutBehavior = value; }

        /// <summary>
        /// Storage behind the string TokenType property; its JWT default is what TokenType returns
        /// until a value is set.
        /// </summary>
        private TokenTypes tokenType = TokenTypes.JWT;


        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            return "";
        }

        public Type GetResultType(InvokeMethodAction action)
        {
            return null;
        }

    }

    /// <summary>
    /// These member names are the strings TokenType reads and writes, so renaming a member changes
    /// the stored values and breaks parsing of old ones.
    /// </summary>
    internal enum TokenTypes { UUID, JWT }

    /// <summary>
    /// Passes TokenTypes to the base editor so the grid offers the enum's members for TokenType.
    /// </summary>
    internal class TokenTypesEditor : EnumTypeEditor
    {
        public TokenTypesEditor() : base(typeof (TokenTypes))
        {
        }
    }

    /// <summary>
    /// Passes TokenTypes to the base converter so TokenType converts between strings and this
    /// enum's members.
    /// </summary>
    internal class TokenTypesConverter : StringEnumConverter
    {
        public TokenTypesConverter() : base(typeof (TokenTypes))
        {
        }
    }
}
