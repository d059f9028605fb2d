/*
 * Turns a value into display output under a template TextBlock that may be split into sections by
 * ";" text blocks, much like numeric format sections. The constructor splits the template's inner
 * blocks into those sections once. Refresh then chooses a route by the value's type: empty values,
 * TextBlock values, conversion without a template, lists repeated through the whole template, or
 * bools and numbers sent to one section and finished by RefreshPrimitive. Each route fills a
 * RefreshResult in which FormattedBlock or FormattedString carries the output and Refreshed
 * reports a change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Parsing;
using System.Text;
using Alnotor.DataCollection;

namespace Alnotor.CompactForms
{
	public class ComplexFormat
	{
	/// <summary>
	/// Built with a null template, so it has no sections and no sys block, and Refresh sends its
	/// non-empty, non-TextBlock values down the path that needs no template.
	/// </summary>
	public static readonly ComplexFormat DefaultFormat=new ComplexFormat(null);


		/// <summary>
		/// Outcome of Refresh: one of FormattedBlock and FormattedString holds the output, and the
		/// other is null or empty; Refreshed reports whether something changed.
		/// </summary>
		public struct RefreshResult
		{
			public bool Refreshed { get; set; }
			public string FormattedString { get; set; }
			public TextBlock FormattedBlock { get; set; }
		}

		private TextBlock format;
        /// <summary>
        /// One HtmlTextBlock for each ';'-separated section of the template, in template order;
        /// empty when the template is null.
        /// </summary>
        private List<TextBlock> formats = new List<TextBlock>();
		/// <summary>
		/// First top-level SysFormatTextBlock of the template, or null; Refresh stores the value
		/// into it before any section is formatted.
		/// </summary>
		private SysFormatTextBlock sysFormat;

		public ComplexFormat(TextBlock format)
		{
            if (format == null)
            {
                return;
            }
		    // The first section always exists, so a template with no ';' gives exactly one
		    // section; inner blocks a ; b ; c give three sections holding a, b and c, and the
		    // separators themselves are dropped.
		    var htmlTB = new HtmlTextBlock();
		    formats.Add(htmlTB);
            foreach (TextBlock tb in  format.EnumerateInnerBlocks())
            {
                var ttb = tb as TextTextBlock;
                if ((ttb != null) && (ttb.DisplayedText == ";"))
                {
                    htmlTB = new HtmlTextBlock();
                    formats.Add(htmlTB);
                }
                else
                {
                    htmlTB.TextBlocks.Add(tb);
                }
            }

			this.format = format;
            // The section blocks are held only in formats; InternalSetParent links each one to the
            // template.
            foreach (var f in formats)
            {
                f.InternalSetParent(format);
            }
			sysFormat = format.FindFirstShallow(tb => tb is SysFormatTextBlock) as SysFormatTextBlock;
		}

		public string TemplatedText
		{
			get { return format.TemplatedText; }
		}
		
		
        /// <summary>
        /// Renders the whole template once per item, with the local variables Item and # set to the
        /// item and its zero-based index, and concatenates the results. The finally block puts both
        /// variables back to their earlier values, even if a refresh throws.
        /// </summary>
        private void RefreshFormatList(ref RefreshResult result, object source, IList value, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            object oldItem = localScope.GetVariableValue("Item");
            object oldIndex = localScope.GetVariableValue("#");
            StringBuilder sb = new StringBuilder();
            try
            {
                int index = 0;
                foreach (object item in value)
                {
                    localScope.SetVariableValue("Item", item);
                    localScope.SetVariableValue("#", index++);
                    format.Refresh(source, localScope, globalScope);
                    format.ToFormattedString(sb);
                }
            }
            finally
            {
                localScope.SetVariableValue("Item", oldItem);
                localScope.SetVariableValue("#", oldIndex);
            }
            // If the joined text parses to a plain TextTextBlock, or fails to parse, it is
            // returned as a string instead of a block; either way Refreshed is true.
            string text = sb.ToString();
			try
			{
                result.FormattedString = string.Empty;
				result.FormattedBlock = TextBlock.Parse(text, true, true);
				result.FormattedBlock.Refresh(source, localScope, globalScope, math);
				if (result.FormattedBlock is TextTextBlock)
				{
					result.FormattedBlock = null;
					result.FormattedString = text;
				}
				
				result.Refreshed = true;
			}
			catch (ParsingException)
			{
				result.Refreshed = true;
				result.FormattedBlock = null;
				result.FormattedString = text;
			}
		}

	    /// <summary>
	    /// The order of the type tests matters, since empty values and TextBlocks are handled
	    /// before the template-less path. Any exception from a route is caught below and yields the
	    /// unrefreshed template.
	    /// </summary>
	    public RefreshResult Refresh(object source, object value, ILocalScope localScope, IGlobalScope globalScope, IMath math)
		{
			RefreshResult result=new RefreshResult();
			try
			{
				// Null, the empty string and DateTime.MinValue all render as an empty string.
				if (value == null || string.Empty.Equals(value as string) || value is DateTime && (DateTime)value == DateTime.MinValue)
				{
					result.Refreshed = true;
					result.FormattedBlock = null;
					result.FormattedString = string.Empty;
                    
				}
				else if (value is TextBlock)
				{
					// With a sys block, the TextBlock value is stored in it and the whole template
					// is returned; Refreshed is true when a different object was stored (compared
					// by reference) or the sys block reports a change.
					if (sysFormat != null)
					{
						result.Refreshed = sysFormat.Value != value;
						sysFormat.Value = value;
						result.Refreshed |= sysFormat.Refresh(source, localScope);
						result.FormattedBlock = format;
						result.FormattedString = string.Empty;
                        
					}
					else
					{
						result.Refreshed = true;
						result.FormattedBlock = value as TextBlock;
						result.FormattedString = string.Empty;
                        
					}
				}
				else if (format == null)
				{
					// Without a template the value is shown by its own ToString, except that whole
					// decimals drop trailing zeros: 3.00m gives "3", while 2.50m keeps its default
					// text.
					string text="";
					if (value is decimal)
					{
						decimal decimalValue = (decimal)value;
						if (decimalValue == decimal.Truncate(decimalValue))
						{
							text=decimalValue.ToString("0");
						}
						else
						{
							text=decimalValue.ToString();
						}
					}
				    else
				    {
				        text = value.ToString();
				    }
					// Text containing any parser-significant character is tried as markup; if it
					// does not parse, it is returned verbatim.
					if (text.IndexOfAny(TextBlockParser.ImportantChars) != -1)
					{
						try
						{
                            result.FormattedBlock = TextBlock.Parse(text, true, true);
                            result.Refreshed=result.FormattedBlock.Refresh(source, localScope, globalScope, math);
                            result.Refreshed = true;
                            result.FormattedString = string.Empty;
							return result;
						}
						catch (ParsingException)
						{
                            result.Refreshed = true;
                            result.FormattedBlock = null;
                            result.FormattedString = text;
							return result;
						}
					}
					result.Refreshed = true;
					result.FormattedBlock = null;
					result.FormattedString = text;
				}
				else
				{
                    if (sysFormat != null)
                    {
                        sysFormat.Value = value;
                    }
                    
					// Lists are repeated through the whole template rather than through one
					// section.
					if (value is IList)
					{
						RefreshFormatList(ref result, source, value as IList,  localScope, globalScope, math);
					}
					else if (value is bool)
					{
                        // A bool picks the first section when true and the second when false; with
                        // a single section the whole template is used.
                        if (formats.Count < 2)
                        {
                            result = RefreshPrimitive(value, "", format, source, localScope, globalScope, math);
                        }
                        else
                        {
                            if (Convert.ToBoolean(value))
                            {
                                result = RefreshPrimitive(value, "", formats[0], source, localScope, globalScope, math);
                            }
                            else
                            {
                                result = RefreshPrimitive(value, "", formats[1], source, localScope, globalScope, math);
                            }
                        }
					}
					else if (value is decimal || value.GetType().IsPrimitive && !value.GetType().IsEnum)
					{
						if (formats.Count < 2)
						{
							result = RefreshPrimitive(value, "", format, source, localScope, globalScope, math);
						}
						else
						{
							if (Convertion.ToDouble(value)>0)
							{
								result = RefreshPrimitive(value, "", formats[0],  source, localScope, globalScope, math);
							}
							else if (Convertion.ToDouble(value) < 0)
							{
								result = RefreshPrimitive(value, ";",formats[1],  source, localScope, globalScope, math);
							}
							else
							{
								if (formats.Count < 3)
								{
									result = RefreshPrimitive(value, "", formats[0],  source, localScope, globalScope, math);
								}
								else
								{
									result = RefreshPrimitive(value, ";;", formats[2],  source, localScope, globalScope, math);
								}
							}
						}
					}
					else
					{
						// Other values, such as enums, strings and DateTimes, are formatted by the
						// whole template.
						result = RefreshPrimitive(value, "", format,  source, localScope, globalScope, math);
					}
				}
				
			}
			catch
			{
				result.Refreshed = false;
				result.FormattedBlock = format;
				result.FormattedString = string.Empty;
			}
			return result;
		}

        /// <summary>
        /// Formats value with one section or with the whole template. After the refresh, the
        /// top-level text blocks decide the route: with none the section is returned as is, exactly
        /// one is used as a format pattern, and two or more make the section flatten into a single
        /// pattern string. formatPrefix is prepended to every pattern passed to Formatter.Format.
        /// </summary>
        private RefreshResult RefreshPrimitive(object value, string formatPrefix, TextBlock format, object source, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            RefreshResult result = new RefreshResult();
            result.Refreshed = format.Refresh(source, localScope, globalScope, math);
            // A section with a top-level SysFormatTextBlock is returned unchanged.
            if (format.FindFirstShallow(t=>t is SysFormatTextBlock)!=null)
            {
                result.FormattedBlock = format;
                result.FormattedString = string.Empty;
            }
            else
            {
                bool isPurtText=true;
                bool isSimpleText = false;
                TextTextBlock stb = null;
                // Counts TextTextBlocks found under the second filter, which rejects
                // ExpressionTextBlock nodes: the first match is kept in stb, and a second one
                // clears both flags and stops the loop.
                foreach (TextBlock tb in format.FindAll(p => p is TextTextBlock,t=>(!(t is ExpressionTextBlock))))
                {
                    if (isSimpleText)
                    {
                        isSimpleText = false;
                        stb = null;
                        break;
                    }
                    else
                    {
                        isPurtText = false;
                        isSimpleText = true;
                        stb = tb as TextTextBlock;
                    }
                }

                if (isPurtText)
                {
                    result.FormattedString = string.Empty;
                    result.FormattedBlock = format;
                }
                else if (isSimpleText)
                {
                    // The single text block's original text is the pattern; its displayed text is
                    // replaced only when the formatted value differs, which is what marks
                    // Refreshed on this path.
                    string text = stb.OriginalText;
                    string formattedValue = Formatter.Format(source, formatPrefix + text, value);
                    result.FormattedBlock = format;
                    result.FormattedString = string.Empty;
                    if (stb.DisplayedText!=formattedValue)
                    {
                       stb.ChangeDisplayText(formattedValue);
                        result.Refreshed = true;
                    }
                }
                else
                {
                    // With several text blocks, the section's current rendered text becomes one
                    // pattern. If that pattern has no parser-significant character the formatted
                    // result is a plain string; otherwise the result is parsed as markup and
                    // parented to the whole template.
                    if (value is IFormattable)
                    {
                        string constantText = format.ToFormattedString();
                        if (constantText.IndexOfAny(TextBlockParser.ImportantChars) == -1)
                        {
                            result.FormattedString = Formatter.Format(source, formatPrefix + constantText, value);
                            result.FormattedBlock = null;
                        }
                        else
                        {
                            result.FormattedString = string.Empty;
                            result.FormattedBlock = TextBlock.Parse(Formatter.Format(source, formatPrefix + constantText, value));
                            result.FormattedBlock.InternalSetParent(this.format);
                        }
                        result.Refreshed=true;
                    }
                    else
                    {
                        result.FormattedString = string.Empty;
                        result.FormattedBlock = format;
                        result.Refreshed = true;
                    }
                }
            }
            return result;
        }

	}
}
