/*
 * Holds a parsed barcode template: key-to-description maps, one regular expression for the whole
 * template, and per-index expressions for EAN-128 templates. Setting RegularExpression compiles
 * its Regex at once. Each TemplateDescriptionRegExNode instead compiles on first read and drops
 * its cached Regex when its pattern changes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Template description for parsing
    /// </summary>
    [ComVisible(false)]
    public class TemplateDescription
    {
        /// <summary>
        /// Map of the parameter key letter compliance with the full parameter description
        /// </summary>
        public NameValueCollection KeyToInfo;

        /// <summary>
        /// Map of the parameter key letter compliance with the full parameter description in the original document
        /// </summary>
        public NameValueCollection OrigKeyToInfo;

        public NameValueCollection KeyToInfo128;
        private string regularExpression = "";
        /// <summary>
        /// Stays null until RegularExpression is set, so the Regex property returns null before
        /// that.
        /// </summary>
        private Regex regEx = null;
        private Dictionary<int, TemplateDescriptionRegExNode> _ean128RegExp = new Dictionary<int,TemplateDescriptionRegExNode>();

        /// <summary>
        /// Template regular expression
        /// </summary>
        public string RegularExpression
        {
            get
            { 
                return regularExpression;
            }
            set
            {
                regularExpression = value;
                // A null or invalid pattern makes the Regex constructor throw, after
                // regularExpression has already been stored.
                regEx = new Regex(regularExpression);
            }
        }


        public Regex Regex
        {
            get
            {
                return regEx;
            }
        }


        public TemplateDescription()
        {
        }

        /// <summary>
        /// True once any entry is added to Ean128RegExp. The dictionary starts empty and has no
        /// setter, so callers fill it in place.
        /// </summary>
        public bool IsEan128
        {
            get
            {
                return this.Ean128RegExp.Count > 0;
            }
        }

        public Dictionary<int, TemplateDescriptionRegExNode> Ean128RegExp
        {
            get
            {
                return _ean128RegExp;
            }
        }
    }
    [ComVisible(false)]
    public class TemplateDescriptionRegExNode
    {
        private Regex _regex;
        private string _regularExpression;

        public Regex Regex
        {
            get
            {
                // Built on first read from the current pattern, so RegularExpression must be set
                // before Regex is first read.
                if (_regex == null) _regex = new Regex(_regularExpression);
                return _regex;
            }
        }

        public string RegularExpression { get { return _regularExpression; } 
            // Setting the same pattern keeps the cached Regex; a different one clears it so the
            // next read recompiles.
            set { if (_regularExpression != value)
                {
                    _regex = null;
                    _regularExpression = value;
                } } }
    }
}
