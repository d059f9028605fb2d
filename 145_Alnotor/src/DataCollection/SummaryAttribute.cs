using System;
using System.Globalization;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// SummaryAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class SummaryAttribute : System.Attribute
	{
		private CultureInfo culture;
		private string summaryText;

		public SummaryAttribute(string summaryText, string cultureName)
		{
			this.summaryText = summaryText;
			// The CultureInfo constructor throws for an unknown culture name, so an invalid name
			// fails when the attribute is read via reflection.
			culture = new CultureInfo(cultureName);
		}

		/// <summary>
		/// A summary in the invariant culture (the form the Alnotor.Warehouse model uses).
		/// </summary>
		public SummaryAttribute(string summaryText)
			: this(summaryText, "")
		{
		}

		/// <summary>
		/// Returns the parameter.
		/// </summary>
		public CultureInfo Culture
		{
			get
			{
				return culture; 
			}
		}

		/// <summary>
		/// Returns the value of the summary text.
		/// </summary>
		public string SummaryText
		{
			get
			{
				// A null summary is reported as an empty string, so callers never receive null.
				if(summaryText == null)
					return string.Empty;
				else
					return summaryText;
			}
		}
	}
}
