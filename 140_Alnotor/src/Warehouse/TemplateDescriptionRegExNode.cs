/*
 * Keeps a regex pattern and compiles it lazily. The Regex getter builds the object on first read,
 * and assigning different text discards it so the next read compiles the new pattern.
 */
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// An auxiliary class, the description of the regular expression.
    /// </summary>
    [ComVisible( false )]
    public class TemplateDescriptionRegExNode
    {
        #region variables
        private Regex _regex;
        private string _regularExpression;
        #endregion
        /// <summary>
        /// Regular expression object.
        /// </summary>
        public Regex Regex
        {
            get
            {
                if( _regex == null )
                {
                    // RegularExpression must first be set to a valid pattern, because the Regex
                    // constructor throws for a null or malformed one.
                    _regex = new Regex( _regularExpression );
                }
                return _regex;
            }
        }

        /// <summary>
        /// Regular expression.
        /// </summary>
        public string RegularExpression
        {
            get { return _regularExpression; }
            set
            {
                // Assigning the same text keeps the already compiled object.
                if( _regularExpression != value )
                {
                    _regex = null;
                    _regularExpression = value;
                }
            }
        }
    }
}
