/*
 * Barcode wraps a Java object of class rs.core.hw.Barcode, which it loads in Initialize. Its two
 * properties read field values through GetField: the type comes from a Java enum ordinal and the
 * data from a Java String.
 */
using Android.Runtime;
using Java.Lang;
using System.Runtime.CompilerServices;

namespace SytaTo
{
    /// <summary>
    /// Wrapper for <c>Barcode</c> class.
    /// </summary>
    internal class Barcode : JavaClassWrapper
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objBarcode"><c>Barcode</c> class instance.</param>
        public Barcode(Object objBarcode)
            : base(objBarcode)
        {
        }

        protected override void Initialize()
        {
            // The class name must match the Java class exactly, or loading fails.
            this._class = JavaClassWrapper.LoadClass("rs.core.hw.Barcode");
        }

        /// <summary>
        /// Barcode type.
        /// </summary>
        public BarcodeTypes type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The ordinal is cast straight to BarcodeTypes, so the C# members must follow the
                // Java constants' order. For example, the third Java constant has ordinal 2 and
                // maps to the BarcodeTypes value 2.
                return (BarcodeTypes)GetField().JavaCast<Enum>().Ordinal();
            }
        }

        /// <summary>
        /// Barcode data.
        /// </summary>
        public string value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // JavaCast<String> targets Java.Lang.String, and ToString converts it to a .NET
                // string.
                return GetField().JavaCast<String>().ToString();
            }
        }
    }
}
