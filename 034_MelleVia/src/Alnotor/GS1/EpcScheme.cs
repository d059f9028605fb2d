using System;

namespace Alnotor.GS1
{
    /// <summary>
    /// Identification Schemes:
    /// </summary>
    public enum EpcScheme
    {
        /// <summary>
        /// Not identified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Serial Global Trade Identification Number.
        /// </summary>
        SGTIN,

        /// <summary>
        /// Serial Shipping Container Code.
        /// </summary>
        SSCC,

        /// <summary>
        /// Global Location Number.
        /// </summary>
        SGLN,

        /// <summary>
        /// Global Returnable Asset Identifier.
        /// </summary>
        GRAI,

        /// <summary>
        /// Global Individual Asset Identifier.
        /// </summary>
        GIAI,

        /// <summary>
        /// Global Service Relation Number.
        /// </summary>
        GSRN,

        /// <summary>
        /// Global Document Type Identifier.
        /// </summary>
        GDTI,

        /// <summary>
        /// General Identifier.
        /// </summary>
        GID,

        /// <summary>
        /// US DOD Identifier.
        /// </summary>
        USDOD,
    }
}
