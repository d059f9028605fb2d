/*
 * Attaches a format pattern and a format kind to a struct. Its getters never return null for the
 * pattern and fall back to RegExp when the stored kind is not a defined enum value.
 */
using System;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// SimpleTypeFormatAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Struct)]
	public class SimpleTypeFormatAttribute : System.Attribute
	{
		private string formatPattern;
        private SimpleTypeFormatType formatType;

		public SimpleTypeFormatAttribute(string formatPattern, SimpleTypeFormatType formatType)
		{
			this.formatPattern = formatPattern;
            this.formatType = formatType;
		}

		/// <summary>
		/// Returns the value of the pattern.
		/// </summary>
		public string FormatPattern
		{
			get
			{
				if(formatPattern == null)
					return string.Empty;
				else
					return formatPattern;
			}
		}

        /// <summary>
        /// Returns the value of the type.
        /// </summary>
        public SimpleTypeFormatType FormatType
        {
            get
            {
                // A kind cast from an integer outside the enum, for example
                // (SimpleTypeFormatType)99, fails this check and is reported as RegExp.
                if (Enum.IsDefined(typeof(SimpleTypeFormatType), formatType) == true)
                {
                    return formatType;
                }
                else
                {
                    return SimpleTypeFormatType.RegExp;
                }
            }
        }
	}
}
