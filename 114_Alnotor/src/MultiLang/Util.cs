/*
 * Attribute subclasses pass their text through TR.Translate with a string id, so that display
 * names and categories appear translated.
 */
using System.ComponentModel;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Description;
using Alnotor.Parsing;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace MultiLang
{
    class ml_DisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Translation happens once, when the attribute instance is constructed, and the base
        /// attribute holds the translated text.
        /// </summary>
        public ml_DisplayNameAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
    }

    class ml_CategoryAttribute : CategoryAttribute
    {
        public ml_CategoryAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
    }
}
