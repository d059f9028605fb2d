/*
 * Stores the compiled form of one barcode template: the anchored regular expression for the whole
 * template together with its field-to-pattern maps. For EAN128 templates it also holds one regex
 * node per application identifier and the combined field names of those nodes. TemplateParser
 * fills it once, caches it, and reads it while parsing. IsEan128 depends only on whether any AI
 * node was added.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// An auxiliary class, the description of the template.
    /// </summary>
    [ComVisible( false )]
    public class TemplateDescription
    {
        #region variables
        private Regex regEx;
        /// <summary>
        /// Matching abbreviations: Fields
        /// </summary>
        public NameValueCollection KeyToInfo = null;
        /// <summary>
        /// Matching abbreviations: original patterns.
        /// </summary>
        public NameValueCollection OrigKeyToInfo = null;

        /// <summary>
        /// Matches abbreviations: field names for EAN128 templates
        /// </summary>
        public NameValueCollection KeyToInfo128 = null;

        private string regularExpression = "";
        /// <summary>
        /// Keyed by the numeric AI, for example 17 for the segment "(17)". A repeated AI overwrites
        /// the earlier entry.
        /// </summary>
        private Dictionary<int, TemplateDescriptionRegExNode> _ean128RegExp = new Dictionary<int, TemplateDescriptionRegExNode>();
        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public TemplateDescription()
        {
        }

        /// <summary>
        /// Regular expression.
        /// </summary>
        public string RegularExpression
        {
            get { return regularExpression; }
            set
            {
                regularExpression = value;
                // The pattern is compiled at assignment, so an invalid pattern throws
                // ArgumentException here. Regex stays null until this setter has run.
                regEx = new Regex( regularExpression );
            }
        }

        /// <summary>
        /// Regular expression object.
        /// </summary>
        public Regex Regex
        {
            get { return regEx; }
        }

        /// <summary>
        /// Is the template EAN128.
        /// </summary>
        public bool IsEan128
        {
            get { return Ean128RegExp.Count > 0; }
        }

        /// <summary>
        /// EAN128 regular expressions of the template.
        /// For each AI, allowed regular expression for the data value.
        /// The key is the number AI, value - expression for the data value corresponding to AI.
        /// </summary>
        public Dictionary<int, TemplateDescriptionRegExNode> Ean128RegExp
        {
            get { return _ean128RegExp; }
        }
    }
}
