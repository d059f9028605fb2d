using System;

namespace Alnotor.DataCollection {
    /// <summary>
    /// Provide <c>NULL</c> format feature for IL.
    /// </summary>
    public class NullFormat : IFormatProvider, ICustomFormatter {
        /// <summary>
        /// A single shared instance; it holds no state.
        /// </summary>
        private static NullFormat nullFormat = new NullFormat();

        ///<summary>
        /// Get Null Format
        ///</summary>
        ///<returns></returns>
        public static NullFormat Get() {
            return nullFormat;
        }

        ///<summary>
        /// Get Format
        ///</summary>
        ///<param name="service"></param>
        ///<returns></returns>
        public object GetFormat(Type service) {
            // Only ICustomFormatter is supplied, so string.Format routes every argument through
            // Format below.
            if (service == typeof(ICustomFormatter)) {
                return this;
            }
            return null;
        }

        ///<summary>
        ///</summary>
        ///<param name="format"></param>
        ///<param name="arg"></param>
        ///<param name="provider"></param>
        ///<returns></returns>
        public string Format(string format, object arg, IFormatProvider provider) {
            if (arg == null) {
                // Nulls print as the literal text "null" instead of an empty string.
                return "null";
            }
            IFormattable formattable = arg as IFormattable;
            if (formattable != null) {
                // The provider given is passed on, so culture formatting goes to this instance,
                // which supplies no NumberFormatInfo; the current culture applies.
                return formattable.ToString(format, provider);
            }
            return arg.ToString();
        }
    }
}
