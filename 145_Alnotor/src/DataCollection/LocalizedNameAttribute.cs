using System;
using System.Globalization;

namespace Alnotor.DataCollection {

    /// <summary>
    /// Support local property localization naming for common IL used in device and desktop application.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LocalizedNameAttribute : Attribute {
        private string localizedName;
        private CultureInfo culture;

        /// <summary>
        /// Initializes a new instance of the <c>LocalizedNameAttribute</c> class.
        /// </summary>
        /// <param name="localizedName">The name of the localized.</param>
        /// <param name="cultureName">Name of the culture.</param>
        public LocalizedNameAttribute(string localizedName, string cultureName) {
            this.localizedName = localizedName;
            // Creating the culture here means an unknown culture name fails when the attribute is
            // read through reflection.
            this.culture = new CultureInfo(cultureName);
        }

        /// <summary>
        /// Languages the Alnotor.Warehouse model names its classes in; Neutral is the invariant culture.
        /// </summary>
        public enum LanguageCodes { Neutral, Russian, English }

        /// <summary>
        /// A name in the invariant culture (the form the Alnotor.Warehouse model uses).
        /// </summary>
        public LocalizedNameAttribute(string localizedName)
            : this(localizedName, "") {
        }

        public LocalizedNameAttribute(string localizedName, LanguageCodes language)
            : this(localizedName, language == LanguageCodes.Russian ? "ru" : language == LanguageCodes.English ? "en" : "") {
        }

        /// <summary>
        /// A display text given beside the name (the Alnotor.Warehouse model sets it).
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// To Get List Name of Localized.
        /// </summary>
        public string LocalizedName {
            get { return this.localizedName; }
        }

        /// <summary>
        /// To Get Culture.
        /// </summary>
        public CultureInfo Culture {
            get { return this.culture; }
        }
    }
}
