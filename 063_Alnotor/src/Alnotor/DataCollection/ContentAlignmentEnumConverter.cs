/*
 * Reads ContentAlignment values from strings, renaming every Middle and Bottom name to the Top
 * name in the same column before the standard enum parsing runs, so such values end up as their
 * Top counterparts. A combined value separated by '|' or ',' is split, each part renamed, and the
 * parts are rejoined with '|'.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Fixes back compatibility issues with the ContentAlignment serialization.
	/// </summary>
	public class ContentAlignmentEnumConverter : EnumConverter
	{
		/// <summary>
		/// Contruct new converter.
		/// </summary>
		public ContentAlignmentEnumConverter()
			: base(typeof(ContentAlignment))
		{
		}

		/// <summary>
		/// Converts the specified values.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return base.ConvertFrom(context, culture, FixValues(value as string));
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts old values to new values
		/// </summary>
		public string FixValues(string value)
		{
			string result = value;
			
			if (value != null)
			{
				if (value.IndexOf('|') == -1 && value.IndexOf(',') == -1)
				{
					result = FixName(value);
				}
				else
				{
					string[] values;
					// '|' wins when both separators appear; for example "BottomLeft,MiddleRight"
					// has no '|', so it splits on ',' and becomes "TopLeft|TopRight".
					if (value.IndexOf('|') != -1)
						values = value.Split('|');
					else
						values = value.Split(',');

					result = "";
					foreach (string s in values)
					{
						result += "|" + FixName(s);
					}
					
					// Removes the leading '|' that the loop put before the first part.
					if (result.Length > 0) result = result.Substring(1);
				}
			}

			return result;
		}

		private string FixName(string value)
		{
			if (value != null)
			{
				// Matching ignores case but not spaces, so a part like " MiddleRight" and any
				// unlisted name pass through unchanged.
				switch(value.ToLower())
				{
					case "middleleft":
					case "bottomleft":
						return "TopLeft";
					case "middlecenter":
					case "bottomcenter":
						return "TopCenter";
					case "middleright":
					case "bottomright":
						return "TopRight";
				}
			}
			return value;
		}
	}
}
