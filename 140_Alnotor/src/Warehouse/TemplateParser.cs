/*
 * Turns barcode templates into regular expressions and matches barcodes against them. A template
 * mixes literal text with braced fields "{name:spec}", where spec is a length such as "5" or
 * "3,2", a date format such as "ddMMyy", or "@" followed by a raw regex; each field becomes a
 * named group. Templates that begin with a parenthesised AI, such as
 * "(01){gtin:14}(17){exp:yyMMdd}", also get one regex per AI. ProcessTemplate compiles and caches
 * a TemplateDescription per template string. Parse tries the EAN128 route first, then falls back
 * to matching the whole barcode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Alnotor;
using MultiLang;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Class responsible for parsing the barcode template.
    /// </summary>
    [ComVisible( false )]
    public static class TemplateParser
    {
        #region variables
        /// <summary>
        /// Matching templates and descriptions.
        /// </summary>
        private static Hashtable templateToDescr;
        /// <summary>
        /// Compliance with non-regex datetime template to regex
        /// </summary>
        private static List<KeyValuePair<string, string>> dateTimeTemplatePartToRegex;
        #endregion

        #region creational
        /// <summary>
        /// The date tokens are kept in a list because they are replaced in this order. "yyyy"
        /// precedes "yy", so a four-digit year becomes one four-digit group rather than two
        /// two-digit ones. string.Replace is case-sensitive, so "MM" (month) and "mm" (minute) are
        /// separate tokens.
        /// </summary>
        static TemplateParser()
        {
            templateToDescr = new Hashtable();
            dateTimeTemplatePartToRegex = new List<KeyValuePair<string, string>>();
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "dd", @"(0[1-9]|[12][0-9]|3[01])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "MM", @"(0[1-9]|1[0-2])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "yyyy", @"([0-9]{4})" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "yy", @"([0-9]{2})" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "HH", "([0-1][0-9]|2[0-3])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "hh", "(0[1-9]|1[012])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "mm", @"([0-5][0-9])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "s", @"([0-9]|[0-5][0-9])" ) );
            dateTimeTemplatePartToRegex.Add( new KeyValuePair<string, string>( "cc", @"([0-5][0-9])" ) );
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Process the barcode template and returns a description of template.
        /// </summary>
        /// <returns>Template description. Can be null in case of error.</returns>
        public static TemplateDescription ProcessTemplate( string template )
        {
            // Descriptions are cached by exact template string, so repeated calls return the same
            // instance. A template that fails is not cached and is compiled again on the next
            // call. A null template throws from the Hashtable lookup.
            TemplateDescription retTemplate = templateToDescr[template] as TemplateDescription;
            if( retTemplate != null )
                return retTemplate;

            retTemplate = new TemplateDescription();
            // For an EAN128 template the per-AI nodes are added first. The whole-template regex
            // below is still built as well, with the AI parentheses escaped as literal text.
            if( IsEan128TemplateString( template ) )
                ParseEan128Template( template, retTemplate );

            NameValueCollection keyToInfo = null;
            NameValueCollection origKeyToInfo = null;
            string regEx = CreateRegularExpression( template, ref keyToInfo, ref origKeyToInfo );
            // Null is returned when no usable braced field exists or the braces are unbalanced.
            if( String.IsNullOrEmpty( regEx ) )
                return null;

            retTemplate.RegularExpression = regEx;
            retTemplate.KeyToInfo = keyToInfo;
            retTemplate.OrigKeyToInfo = origKeyToInfo;

            templateToDescr[template] = retTemplate;
            return retTemplate;
        }

        /// <summary>
        /// Parses the barcode according to the specified template description.
        /// </summary>
        public static ParsingResult Parse( string barcode, TemplateDescription template )
        {
            // Null from the EAN128 route means either a non-EAN128 template or a barcode that
            // failed it; both cases fall through to the plain match.
            ParsingResult res = ParseEan128Internal( barcode, template );
            if( res != null )
                return res;

            res = new ParsingResult( true );
            // PatternInfos is the template's own KeyToInfo object. ParseInternalNonEan128 writes
            // date formats back into it, so those writes also appear in the cached description.
            res.PatternInfos = template.KeyToInfo;
            res.OrigPatternInfos = template.OrigKeyToInfo;

            // The whole barcode must match the anchored regex; otherwise null is returned.
            if( !ParseInternalNonEan128( template.Regex, barcode, res ) )
                return null;

            return res;
        }
        #endregion

        #region private
        /// <summary>
        /// Internal processing of the barcode according to the EAN128 template description.
        /// Returns null if the template is not EAN128 or the barcode does not match it.
        /// </summary>
        private static ParsingResult ParseEan128Internal( string barcode, TemplateDescription template )
        {
            ParsingResult res = new ParsingResult( true );

            if( !template.IsEan128 )
                return null;

            try
            {
                // A null result or any exception from Ean128.FormatAndParse makes this route
                // return null. Exceptions are logged at Debug level.
                res.Ean128 = Ean128.FormatAndParse( barcode );
                if ( res.Ean128 != null )
                {
                    // While AI values are matched, PatternInfos holds the field names from all AI
                    // sub-templates, so their captures are copied into Values.
                    res.PatternInfos = template.KeyToInfo128;
                    foreach ( KeyValuePair<int, TemplateDescriptionRegExNode> node in template.Ean128RegExp )
                {
                        // Every AI in the template must be present in the barcode, and its data
                        // value must match that AI's regex. The first failure returns null.
                        if ( !res.Ean128.Contains( node.Key ) )
                        return null;

                        if ( !ParseInternalNonEan128( node.Value.Regex, res.Ean128.GetValue( node.Key ), res ) )
                        {
                            return null;
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                Log.Write( String.Format( "Ean128 parse {0}", barcode ), ex, Log.LogType.Debug );
                return null;
            }

            if ( res.Ean128 == null )
                return null;

            // After success the maps are switched back to those of the whole template, which is
            // what callers receive.
            res.PatternInfos = template.KeyToInfo;
            res.OrigPatternInfos = template.OrigKeyToInfo;
            return res;
        }

        /// <summary>
        /// Does this template to an EAN128?
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private static bool IsEan128TemplateString( string template )
        {
            // This is true when the template starts with '(' and contains ')', as in
            // "(01){gtin:14}". A template such as "{a:5}(x)" is not treated as EAN128.
            return
                ( template.IndexOf( "(" ) == 0 ) &&
                ( template.IndexOf( ")" ) >= 0 );
        }

        /// <summary>
        /// Escapes the parentheses markup template.
        /// </summary>
        private static String EscapeRegex( String template )
        {
            // Example: "(01){gtin:14}" becomes "\(01\){gtin:14}". Only parentheses outside
            // top-level braces are escaped; other literal text passes on as regex syntax. Braced
            // fields are copied unchanged, so "@" regex fields keep their groups.
            int curPos = 0;
            String retString = "";

            while ( curPos < template.Length )
            {
                int start = -1;
                int finish = -1;
                try
                {
                    // Unbalanced braces throw from FindUpLevelBrackets. The error is logged and
                    // null is returned, which makes the template fail.
                    FindUpLevelBrackets( template, curPos, out start, out finish );
                }
                catch ( Exception ex )
                {
                    Log.Write( "ProcessTemplate", ex );
                    return null;
                }

                // start equals curPos when a field begins right here, so there is no literal text
                // to copy.
                if ( curPos != start )
                {
                    String subPiece = "";
                    if( start < 0 )
                        subPiece = template.Substring( curPos );
                    else
                        subPiece = template.Substring( curPos, start - curPos );

                    subPiece = subPiece.Replace( "(", "\\(" ).Replace( ")", "\\)" );
                    retString += subPiece;
                }

                if ( start >= 0 && finish >= 0 )
                {
                    retString += template.Substring( start, finish - start + 1 );
                    curPos = finish + 1;
                }
                else
                {
                    // No further braces remain and the remaining text was copied above, so the
                    // loop ends.
                    curPos = template.Length;
                }
            }

            return retString;
        }

        private static bool TryGetDateTimeRegex( string pattern, out string regex )
        {
            // Empty text, or text with none of the letters d, m, h, y, s, c, returns false. This
            // keeps lengths like "5" or "3,2" from being read as dates.
            regex = "";
            if( String.IsNullOrEmpty( pattern ) )
                return false;
            if ( !( pattern.ToLower().IndexOfAny( new char[] { 'd', 'm', 'h', 'y', 's', 'c' } ) >= 0 ) )
                return false;
            try
            {
                DateTime dt = DateTime.Now;
                // Formatting the current time with the pattern and parsing it back with the
                // invariant culture rejects text that DateTime cannot use as a format. Any
                // exception means the text is not a date.
                dt = DateTime.ParseExact( dt.ToString( pattern, CultureInfo.InvariantCulture ), pattern, CultureInfo.InvariantCulture );
            }
            catch
            {
                return false;
            }

            regex = pattern;
            // Example: "ddMMyy" becomes "(0[1-9]|[12][0-9]|3[01])(0[1-9]|1[0-2])([0-9]{2})".
            // Characters that are not tokens stay as regex text.
            foreach ( KeyValuePair<string, string> templatePart in dateTimeTemplatePartToRegex )
            {
                regex = regex.Replace( templatePart.Key, templatePart.Value );
            }
            return true;
        }

        /// <summary>
        /// Translates a string template in a regular expression (RegEx).
        /// </summary>
        /// <param name="template"></param>
        /// <param name="keyToInfo"></param>
        /// <param name="origPattern"></param>
        private static string CreateRegularExpression( String template, ref NameValueCollection keyToInfo, ref NameValueCollection origPattern )
        {
            template= EscapeRegex( template ); // trying to escape brackets due to the fact, they are going as a single part.
            // and would be a mess if there's is a parenthesis there
            if ( template == null )
                return null;

            int curPos = 0;
            String retString = template;
            // Positions are found in the escaped template while replacements go into retString, so
            // the offsets stay valid as retString changes length.
            while ( curPos < template.Length )
            {
                int start = -1;
                int finish = -1;
                try
                {
                    FindUpLevelBrackets( template, curPos, out start, out finish );
                }
                catch ( Exception ex )
                {
                    Log.Write( "ProcessTemplate", ex );
                    return null;
                }
                if ( start == -1 || finish == -1 )
                    break;

                // The key is the text between '{' and the first ':' after it; info is the text
                // between that ':' and '}'. For "{art:5}" at index 0, pos is 4, so i1 is 3 giving
                // "art", and i2 is 1 giving "5".
                int pos = template.IndexOf( ':', start );
                if ( pos == -1 )
                    break;

                int i1 = pos - start - 1;
                int i2 = finish - pos - 1;
                // An empty key, or a ':' found only beyond the closing brace, leaves that braced
                // text in the regex unchanged and moves on.
                if ( i1 <= 0 || i2 < 0 )
                {
                    curPos = finish + 1;
                    continue;
                }

                String key = template.Substring( start + 1, i1 );
                String info = template.Substring( pos + 1, i2 );
                String orig = "";

                int length = 0;
                bool regexInside = false;
                // A leading "@" marks info as a raw regex, which is used as is inside the named
                // group.
                if ( info.StartsWith( "@" ) )
                {
                    regexInside = true;
                    info = info.Substring( 1 );
                }
                else
                {
                    string tempInfo;
                    if ( TryGetDateTimeRegex( info, out tempInfo ) )
                    {
                        regexInside = true;
                        orig = info;
                        info = tempInfo;
                    }
                    else
                    {
                        try
                        {
                            // A length with a decimal separator adds both parts, so "3,2" or "3.2"
                            // gives 5 characters. A part that does not parse counts as 0, and when
                            // both are 0 the length of the info text is used instead.
                            string[] parts = info.Split( new char[]{ '.', ',' } );
                            if( parts.Length > 1 )
                            {
                                int l1 = 0;
                                int l2 = 0;
                                try
                                {
                                    l1 = Int32.Parse( parts[0] );
                                }
                                catch { }
                                try
                                {
                                    l2 = Int32.Parse( parts[1] );
                                }
                                catch { }
                                length = l1 + l2;
                                if( length == 0 )
                                    length = info.Length;
                            }
                            else
                            {
                                try
                                {
                                    // A single part that does not parse as an int, such as an
                                    // empty spec, leaves length at 0, which later becomes ".*".
                                    length = Int32.Parse( info );
                                }
                                catch { }
                            }
                        }
                        catch
                        {
                            length = info.Length;
                        }
                    }
                }

                String orgPatt = template.Substring( start, finish - start + 1 );

                String newPatt;
                // Examples: "{art:5}" becomes "(?<art>.{5})", "{note:}" becomes "(?<note>.*)", and
                // "{d:ddMMyy}" wraps the date regex in "(?<d>…)".
                if ( regexInside )
                    newPatt = "(?<" + key + ">" + info + ")";
                else if ( length > 0 )
                    newPatt = "(?<" + key + ">.{" + length.ToString() + "})";
                else
                    newPatt = "(?<" + key + ">.*)";

                // Every identical braced text is replaced at once, so a field repeated verbatim
                // becomes the same named group each time.
                retString = retString.Replace( orgPatt, newPatt );

                if ( keyToInfo == null )
                    keyToInfo = new NameValueCollection();

                // keyToInfo stores the regex or length text for each field. origPattern stores the
                // date format for date fields and an empty string otherwise.
                keyToInfo[key] = info;

                if ( origPattern == null )
                    origPattern = new NameValueCollection();

                origPattern[key] = orig;

                curPos = finish + 1;
            }

            // A template with no converted field yields null, which callers treat as failure.
            if ( keyToInfo == null || keyToInfo.Count == 0 )
                return null;

            // \A and \Z anchor the match to the whole input. "\A(?<art>.{5})(?<qty>.{3})\Z"
            // accepts "ABCDE012" but not a longer string, apart from a single trailing newline
            // that \Z allows.
            retString = @"\A" + retString + @"\Z";
            return retString;
        }

        /// <summary>
        /// Parses a string on the basis of a regular expression.
        /// </summary>
        /// <param name="regEx"></param>
        /// <param name="barcode"></param>
        /// <param name="result">The result.</param>
        private static bool ParseInternalNonEan128( Regex regEx, String barcode, ParsingResult result )
        {
            // A barcode that does not match returns false and leaves result untouched.
            Match m = regEx.Match( barcode );
            if ( !m.Success )
                return false;

            NameObjectCollectionBase.KeysCollection keys = result.PatternInfos.Keys;

            Dictionary<string, string> adds = new Dictionary<string, string>();

            foreach ( String keyName in keys )
            {
                // Only groups that captured are copied. A key with no participating group in this
                // regex adds nothing to Values.
                if ( m.Groups[keyName].Success )
                    result.Values[keyName] = m.Groups[keyName].Value;

                if ( result.OrigPatternInfos != null && !String.IsNullOrEmpty( result.OrigPatternInfos[keyName] ) )
                    adds[keyName] = result.OrigPatternInfos[keyName];
            }

            // Date formats are written after the loop so that PatternInfos is not changed while
            // its Keys are being enumerated. Afterwards PatternInfos maps, for example, "d" to
            // "ddMMyy" instead of the date regex.
            foreach ( KeyValuePair<string, string> addItem in adds )
                result.PatternInfos[addItem.Key] = addItem.Value;

            return true;
        }

        /// <summary>
        /// Parses the EAN128 template.
        /// </summary>
        private static bool ParseEan128Template( String template, TemplateDescription templateDescription )
        {
            int start = 0;
            int curOpenPos = 0;
            NameValueCollection keys = null;
            while ( curOpenPos < template.Length )
            {
                // Parentheses inside braces are skipped, so groups inside "@" regex fields are not
                // read as AI markers.
                int openPos = IndexOfOpenParenOutsideBraces( template, curOpenPos );
                if ( openPos < 0 )
                    break;

                int closePos = template.IndexOf( ")", openPos + 1 );
                if ( closePos < 0 )
                    break;

                // Each AI segment is flushed when the next '(' is found, covering the previous
                // "(AI)" span and the text up to the new '('. For "(01){gtin:14}(17){exp:yyMMdd}",
                // the '(' at 13 gives AI 01 the 9 characters "{gtin:14}" starting at index 4.
                if ( curOpenPos > 0 )
                    ParseEan128TemplateStringInterval( template, start, curOpenPos, openPos - curOpenPos - 1, templateDescription, ref keys );

                start = openPos;
                curOpenPos = closePos;
            }

            // The last AI takes all remaining text. In the example, AI 17 at 13..16 gets the 12
            // characters "{exp:yyMMdd}".
            if ( curOpenPos > 0 )
                ParseEan128TemplateStringInterval( template, start, curOpenPos, template.Length - curOpenPos - 1, templateDescription, ref keys );

            // keys is filled by ref across all intervals, so KeyToInfo128 lists the fields of
            // every AI.
            templateDescription.KeyToInfo128 = keys;
            return templateDescription.IsEan128;
        }

        private static void ParseEan128TemplateStringInterval( String template, int openPos, int closePos, int length, TemplateDescription templateDescription, ref NameValueCollection keys )
        {
            // The text between the parentheses must parse as an int, otherwise int.Parse throws
            // out of ProcessTemplate. For example, "(01)" gives AI 1.
            int ai = GetAiFromStringPart( template, openPos, closePos );
            String subTemplate = template.Substring( closePos + 1, length );

            NameValueCollection dummyCollection = null;
            // The original date formats of AI sub-templates are discarded. Each sub-template
            // becomes its own anchored regex.
            string regEx = CreateRegularExpression( subTemplate, ref keys, ref dummyCollection );
            templateDescription.Ean128RegExp[ai] = new TemplateDescriptionRegExNode() { RegularExpression = regEx };
        }

        private static int GetAiFromStringPart( String str, int openPos, int endPos )
        {
            return int.Parse( str.Substring( openPos + 1, endPos - openPos - 1 ) );
        }

        private static int IndexOfOpenParenOutsideBraces( String template, int fromPos )
        {
            // depth counts open braces. '(' counts only at depth 0, and a stray '}' cannot push
            // depth below zero.
            int depth = 0;
            for ( int i = fromPos; i < template.Length; i++ )
            {
                Char ch = template[i];
                if ( ch == '{' )
                    depth++;
                else if ( ch == '}' && depth > 0 )
                    depth--;
                else if ( ch == '(' && depth == 0 )
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Finds the outermost pair of curly braces starting from the given position.
        /// </summary>
        private static void FindUpLevelBrackets( String template, int fromPos, out int findStartPos, out int findFinishPos )
        {
            findStartPos = -1;
            findFinishPos = -1;

            // level is -1 outside any braces and 0 inside the outermost pair. Nested braces, as in
            // "{x:@\d{3}}", raise level so the inner '}' does not end the field.
            int level = -1;
            while ( fromPos < template.Length )
            {
                Char ch = template[fromPos];
                if ( ch == '{' )
                {
                    level++;
                    if ( level == 0 )
                        findStartPos = fromPos;
                }
                else if ( ch == '}' )
                {
                    if ( level == 0 )
                    {
                        findFinishPos = fromPos;
                        return ;
                    }
                    else if ( level > 0 )
                    {
                        level--;
                    }
                    else
                    {
                        // A '}' before any '{' throws here, and a '{' still open at the end throws
                        // below. EscapeRegex and CreateRegularExpression catch these and fail the
                        // template.
                        throw new Exception( TR.Translate( "AZA5XA-65", "Found a closing } without an opening {." ) );
                    }
                }
                fromPos++;
            }

            if ( level >= 0 )
                throw new Exception( TR.Translate( "AZA5Xw-66", "Found an opening { without a closing }." ) );

            // This is reached only when no top-level pair was found. Both outputs stay -1, which
            // tells callers to stop scanning.
            findStartPos = -1;
            findFinishPos = -1;
        }
        #endregion
    }
}
